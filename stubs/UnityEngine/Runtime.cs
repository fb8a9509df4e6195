// Stand-in for UnityEngine's player loop: lifecycle calls, coroutines, Invoke, Destroy, Time and Debug (engine not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now, unscaledNow;
        public static float timeScale = 1f;
        public static float time => (float)now;
        /// <summary>
        /// A fixed step scaled by timeScale; Unity measures the real time between frames and caps
        /// it at maximumDeltaTime.
        /// </summary>
        public static float deltaTime => EngineHost.FrameTime * timeScale;
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => EngineHost.Log?.Invoke(message?.ToString() ?? "Null");
        public static void LogError(object message)
        {
            EngineHost.Errors.Add(message?.ToString());
            Log("Error: " + message);
        }
        public static void LogException(Exception e) => LogError(e.ToString());
    }

    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int frame;
        internal double until;
        internal bool done;
    }

    internal class PendingInvoke
    {
        public MonoBehaviour owner;
        public string method;
        public double at;
        public float repeat;
    }

    internal static class Runtime
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
        static readonly List<Behaviour> pending = new List<Behaviour>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static int suspended;
        internal static bool inFrame;

        // One frame: Start, physics, host input, Update, Invoke, coroutines, LateUpdate, end of frame, Destroy, scene loads.
        internal static void Frame(Action input)
        {
            inFrame = true;
            try { RunFrame(input); }
            finally { inFrame = false; }
        }

        static void RunFrame(Action input)
        {
            Time.frameCount++;
            Time.unscaledNow += EngineHost.FrameTime;
            Time.now += Time.deltaTime;
            for (bool again = true; again;)
            {
                again = false;
                foreach (var b in behaviours.ToArray())
                    if (!b.started && b.awoken && b.isActiveAndEnabled)
                    {
                        b.started = again = true;
                        if (Call(b, "Start") is IEnumerator e && b is MonoBehaviour mb) StartCoroutine(mb, e);
                    }
            }
            // Physics steps once per frame here and no FixedUpdate is sent; Unity steps physics at
            // a fixed rate, zero or more times per frame, with FixedUpdate before each step.
            Physics2D.Simulate();
            input?.Invoke();
            Broadcast("Update");
            foreach (var i in invokes.ToArray())
            {
                if (i.at > Time.now + 1e-6 || !invokes.Contains(i)) continue;
                if (i.repeat >= 0f) i.at += i.repeat; else invokes.Remove(i);
                // A method that can't be found is skipped silently here; Unity logs an error that
                // the invoked method couldn't be called.
                Call(i.owner, i.method);
            }
            ResumeCoroutines(false);
            SceneManagement.SceneManager.Tick();
            Broadcast("LateUpdate");
            ResumeCoroutines(true);
            foreach (var d in doomed.ToArray())
                if (d.at <= Time.now + 1e-6 && doomed.Remove(d)) DestroyNow(d.obj);
            SceneManagement.SceneManager.ApplyPending();
            Input.EndFrame();
        }

        static void Broadcast(string method)
        {
            foreach (var b in behaviours.ToArray())
                if (b.started && b.isActiveAndEnabled) Call(b, method);
        }

        // Calls a lifecycle or message method (any access level, base classes too); exceptions are logged, as the engine does.
        internal static object Call(Object target, string name, params object[] args)
        {
            var m = Find(target.GetType(), name, args.Length);
            if (m == null) return null;
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static MethodInfo Find(Type type, string name, int argCount)
        {
            if (!methods.TryGetValue((type, name, argCount), out var m))
            {
                for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (var cand in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (cand.Name == name && cand.GetParameters().Length == argCount) { m = cand; break; }
                methods[(type, name, argCount)] = m;
            }
            return m;
        }

        internal static void Suspend() => suspended++;
        internal static void Resume()
        {
            if (--suspended > 0) return;
            var list = pending.ToArray();
            pending.Clear();
            foreach (var b in list)
                if (b.Alive && b.gameObject.activeInHierarchy) Activate(b);
        }

        internal static void Added(Component c)
        {
            if (c is not Behaviour b) return;
            behaviours.Add(b);
            if (suspended > 0) pending.Add(b);
            else if (b.gameObject.activeInHierarchy) Activate(b);
        }

        static void Activate(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.isActiveAndEnabled) Call(b, "OnEnable");
        }

        internal static List<(Behaviour, bool)> ActiveStates(GameObject root)
        {
            var list = new List<(Behaviour, bool)>();
            foreach (var b in Collect<Behaviour>(root, true, false, true)) list.Add((b, b.gameObject.activeInHierarchy));
            return list;
        }

        internal static void ApplyActivation(GameObject root, List<(Behaviour b, bool was)> before)
        {
            foreach (var (b, was) in before)
            {
                bool now = b.Alive && b.gameObject.activeInHierarchy;
                if (now && !was)
                {
                    if (suspended > 0) pending.Add(b); else Activate(b);
                }
                else if (was && !now)
                {
                    if (b.awoken && b.enabled) Call(b, "OnDisable");
                    if (b is MonoBehaviour mb) StopCoroutines(mb, c => true);
                }
            }
        }

        internal static T[] Collect<T>(GameObject go, bool children, bool parents, bool includeInactive)
        {
            var found = new List<T>();
            void Add(GameObject g)
            {
                if (!includeInactive && !g.InActiveChain) return;
                foreach (var c in g.components)
                    if (c is T t && c.Alive) found.Add(t);
            }
            void Walk(Transform t)
            {
                Add(t.gameObject);
                foreach (Transform child in t) Walk(child);
            }
            if (children) Walk(go.transform);
            else if (parents) for (var t = go.transform; t != null; t = t.parent) Add(t.gameObject);
            else foreach (var c in go.components) if (c is T t && c.Alive) found.Add(t);
            return found.ToArray();
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (var c in coroutines.ToArray())
                if (c.owner == (object)owner && match(c)) { c.done = true; coroutines.Remove(c); }
        }

        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                var e = c.stack.Peek();
                bool moved;
                try { moved = e.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); moved = false; c.stack.Clear(); }
                if (c.done) return;
                if (!moved)
                {
                    if (c.stack.Count > 0) c.stack.Pop();
                    if (c.stack.Count > 0) continue;
                    c.done = true;
                    coroutines.Remove(c);
                    foreach (var waiting in coroutines.ToArray())
                        if (waiting.wait == c) Advance(waiting);
                    return;
                }
                var y = e.Current;
                if (y is IEnumerator inner) { c.stack.Push(inner); continue; }
                c.wait = y;
                c.frame = Time.frameCount;
                if (y is WaitForSeconds w) c.until = Time.now + w.seconds;
                return;
            }
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.done || !c.owner.Alive || !c.owner.gameObject.activeInHierarchy) continue;
                bool ready = c.wait switch
                {
                    WaitForEndOfFrame => endOfFrame,
                    _ when endOfFrame => false,
                    WaitForSeconds => c.frame < Time.frameCount && c.until <= Time.now + 1e-6,
                    Coroutine other => other.done,
                    AsyncOperation op => op.isDone,
                    _ => c.frame < Time.frameCount,
                };
                if (ready) Advance(c);
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
            => invokes.Add(new PendingInvoke { owner = owner, method = method, at = Time.now + delay, repeat = repeat });

        internal static void Destroy(Object obj, float t)
        {
            if (obj != null) doomed.Add((obj, Time.now + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                var all = Collect<Behaviour>(go, true, false, true);
                foreach (var b in all)
                    if (b.awoken && b.isActiveAndEnabled) Call(b, "OnDisable");
                foreach (var b in all)
                    if (b.awoken) Call(b, "OnDestroy");
                go.transform.Detach();
                Forget(go.transform);
            }
            else if (obj is Behaviour b)
            {
                if (b.awoken && b.isActiveAndEnabled) Call(b, "OnDisable");
                if (b.awoken) Call(b, "OnDestroy");
                Forget(b);
                b.gameObject.components.Remove(b);
            }
            else if (obj is Component c && obj is not Transform)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else if (obj is not Transform) obj.destroyed = true;
        }

        static void Forget(Transform t)
        {
            foreach (Transform child in t) Forget(child);
            var go = t.gameObject;
            foreach (var c in go.components) if (c is Behaviour b) Forget(b); else c.destroyed = true;
            go.destroyed = true;
            objects.Remove(go);
        }

        static void Forget(Behaviour b)
        {
            b.destroyed = true;
            behaviours.Remove(b);
            pending.Remove(b);
            invokes.RemoveAll(i => i.owner == (object)b);
            if (b is MonoBehaviour mb) StopCoroutines(mb, c => true);
        }

        internal static void Clear()
        {
            // A few passes: OnDestroy may make new objects (singletons looked up on the way out).
            for (int pass = 0; pass < 5 && objects.Count > 0; pass++)
                foreach (var go in objects.ToArray())
                    if (go.transform.parent == null) DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            doomed.Clear();
            pending.Clear();
            suspended = 0;
            Physics2D.Clear();
            Time.now = Time.unscaledNow = 0;
            Time.frameCount = 0;
            Time.timeScale = 1f;
        }
    }
}
