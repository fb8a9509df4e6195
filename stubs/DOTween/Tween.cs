// Stand-in for DOTween's tweens (Tween, Tweener, Sequence): values run over game time, driven by DOTween's frame runner.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        OutQuad,
    }

    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal float duration;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal float elapsed;
        internal bool started, killed;

        internal bool TargetGone => target is not null && target == null;

        // Times within this of a mark count as reaching it, so sums of float frame times land on the marks.
        internal const float Epsilon = 1e-4f;

        // Moves the tween to local time t (clamped to its duration); true once it has reached the end.
        internal bool Goto(float t)
        {
            if (!started)
            {
                started = true;
                OnStart();
            }
            float from = elapsed;
            elapsed = t + Epsilon >= duration ? duration : Math.Max(t, 0f);
            Apply(from, elapsed);
            if (elapsed < duration) return false;
            onComplete?.Invoke();
            return true;
        }

        protected virtual void OnStart() { }
        protected abstract void Apply(float from, float to);
    }

    public class Tweener : Tween
    {
        readonly Func<Action<float>> startup;
        Action<float> setter;

        // startup reads the start value when the tween first runs and returns the setter for eased progress 0..1.
        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> startup)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
        }

        protected override void OnStart() => setter = startup();

        protected override void Apply(float from, float to)
        {
            if (TargetGone) return;
            float t = duration > 0f ? to / duration : 1f;
            setter(ease == Ease.OutQuad ? t * (2f - t) : t);
        }
    }

    public class Sequence : Tween
    {
        // Children and callbacks at their start times on the sequence's own timeline.
        readonly List<(float at, Tween tween, TweenCallback callback)> items = new List<(float, Tween, TweenCallback)>();
        bool applied;

        internal Sequence()
        {
        }

        public Sequence Append(Tween t)
        {
            DOTween.active.Remove(t);
            items.Add((duration, t, null));
            duration += t.duration;
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            items.Add((duration, null, callback));
            return this;
        }

        protected override void Apply(float from, float to)
        {
            bool first = !applied;
            applied = true;
            foreach (var (at, tween, callback) in items)
            {
                if (killed) return;
                if (callback != null)
                {
                    if (at <= to + Epsilon && (at > from + Epsilon || first)) callback();
                }
                else if (at <= to + Epsilon && !(tween.started && tween.elapsed >= tween.duration))
                {
                    tween.Goto(to - at);
                }
            }
        }
    }
}
