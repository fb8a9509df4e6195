// Stand-in for UnityEngine.SceneManagement: scenes are built by builders the host registers (engine not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool allowSceneActivation = true;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        internal void Finish()
        {
            progress = 1f;
            isDone = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
        public string name { get; }
        public int buildIndex { get; }
    }

    public static class SceneManager
    {
        class Entry { public string name; public int index; public Action build; }

        static readonly List<Entry> scenes = new List<Entry>();
        static readonly List<(Entry scene, AsyncOperation op)> loads = new List<(Entry, AsyncOperation)>();
        static Scene active;

        // Host: the builder creates the scene's objects; their Awake/OnEnable run once it returns.
        public static void Register(string name, int buildIndex, Action build)
        {
            scenes.RemoveAll(s => s.name == name);
            scenes.Add(new Entry { name = name, index = buildIndex, build = build });
        }

        public static Scene GetActiveScene() => active;

        // Takes effect at the end of the current frame, or at once when called outside a frame (by the host).
        public static void LoadScene(string sceneName) => Queue(Get(s => s.name == sceneName, sceneName), true);
        public static void LoadScene(int sceneBuildIndex) => Queue(Get(s => s.index == sceneBuildIndex, "#" + sceneBuildIndex), true);
        public static AsyncOperation LoadSceneAsync(string sceneName) => Queue(Get(s => s.name == sceneName, sceneName), false);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Queue(Get(s => s.index == sceneBuildIndex, "#" + sceneBuildIndex), false);

        static Entry Get(Predicate<Entry> match, string what)
            => scenes.Find(match) ?? throw new ArgumentException("Scene '" + what + "' is not registered by the host.");

        static AsyncOperation Queue(Entry scene, bool now)
        {
            var op = new AsyncOperation();
            if (now) op.progress = 0.9f;
            loads.Add((scene, op));
            if (now && !Runtime.inFrame) ApplyPending();
            return op;
        }

        // Async loads: progress rises by 0.3 a frame up to 0.9, then waits for allowSceneActivation.
        internal static void Tick()
        {
            foreach (var (_, op) in loads)
                if (op.progress < 0.9f) op.progress = Math.Min(0.9f, op.progress + 0.3f);
        }

        internal static void ApplyPending()
        {
            foreach (var (scene, op) in loads.ToArray())
            {
                if (op.progress < 0.9f || !op.allowSceneActivation) continue;
                loads.Remove((scene, op));
                Build(scene);
                op.Finish();
            }
        }

        // Everything not kept by DontDestroyOnLoad goes; then the builder runs.
        static void Build(Entry scene)
        {
            foreach (var go in Runtime.objects.ToArray())
                if (go.transform.parent == null && !go.keepOnLoad && !go.isAsset) Runtime.DestroyNow(go);
            active = new Scene(scene.name, scene.index);
            Runtime.Suspend();
            try { scene.build(); }
            finally { Runtime.Resume(); }
        }

        internal static void Clear()
        {
            scenes.Clear();
            loads.Clear();
            active = default;
        }
    }
}
