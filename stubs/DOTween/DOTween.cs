// Stand-in for DOTween's static entry point and its hidden runner that advances tweens each frame.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();
        static DOTweenComponent runner;

        public static Sequence Sequence() => Add(new Sequence());

        internal static T Add<T>(T t) where T : Tween
        {
            // The runner lives on a DontDestroyOnLoad object; if it is gone the world was torn down,
            // so tweens left from it are dropped.
            if (runner == null)
            {
                active.Clear();
                var go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<DOTweenComponent>();
            }
            active.Add(t);
            return t;
        }

        internal static int Kill(Object target)
        {
            int count = 0;
            foreach (var t in active)
            {
                if (ReferenceEquals(t.target, target) && !t.killed)
                {
                    t.killed = true;
                    count++;
                }
            }
            active.RemoveAll(t => t.killed);
            return count;
        }

        // One frame of game time for every running tween; those that end or lose their target leave.
        internal static void Step(float dt)
        {
            foreach (var t in active.ToArray())
            {
                if (t.killed) continue;
                // As DOTween's safe mode: an error in a tween's callback is logged and ends that tween only.
                try { if (t.TargetGone || t.Goto(t.elapsed + dt)) t.killed = true; }
                catch (System.Exception e) { t.killed = true; Debug.LogException(e); }
            }
            active.RemoveAll(t => t.killed);
        }
    }

    class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.Step(Time.deltaTime);
        }
    }
}
