// Stand-in for UnityEngine's Application, PlayerPrefs and Resources (engine not available here).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Application
    {
        static string persistent, data, streaming;
        static string Under(string name) => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "engine-host", name)).FullName;

        // Settable by the host; by default folders under the temp directory.
        public static string persistentDataPath { get => persistent ??= Under("persistent"); set => persistent = value; }
        /// <summary>
        /// Unity's data paths are read-only and point into the installed game or the platform's own
        /// folders.
        /// </summary>
        public static string dataPath { get => data ??= Under("data"); set => data = value; }
        public static string streamingAssetsPath { get => streaming ??= Under("streaming"); set => streaming = value; }
        /// <summary>
        /// Unity's productName and version are read-only values from the player settings.
        /// </summary>
        public static string productName = "Game";
        public static string version = "1.0.0";

        /// <summary>
        /// The process keeps running here, unlike Unity, which closes the player.
        /// </summary>
        public static void Quit()
        {
            EngineHost.QuitRequested = true;
            Debug.Log("Application.Quit");
        }

        /// <summary>
        /// Nothing is opened here; the URL is only recorded and logged.
        /// </summary>
        public static void OpenURL(string url)
        {
            EngineHost.OpenedUrls.Add(url);
            Debug.Log("Open URL: " + url);
        }
    }

    // Kept in PlayerPrefs.json under persistentDataPath, written on every change.
    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints;
        static string loadedFrom;
        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, int> Ints
        {
            get
            {
                if (ints == null || loadedFrom != File)
                {
                    loadedFrom = File;
                    ints = System.IO.File.Exists(loadedFrom)
                        ? JsonSerializer.Deserialize<Dictionary<string, int>>(System.IO.File.ReadAllText(loadedFrom))
                        : new Dictionary<string, int>();
                }
                return ints;
            }
        }

        internal static void Reload() => ints = null;

        public static bool HasKey(string key) => Ints.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => Ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value)
        {
            Ints[key] = value;
            Save();
        }
        public static void Save() => System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Ints));
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly Dictionary<(string, Type), Object> placeholders = new Dictionary<(string, Type), Object>();

        // Host: makes an asset loadable under its path (e.g. "Prefabs/UI/MainPanel"). A GameObject becomes a prefab:
        // kept out of the scene, no lifecycle calls; register it before adding its components.
        public static T Register<T>(string path, T asset) where T : Object
        {
            if (asset is GameObject go) go.isAsset = true;
            assets[path] = asset;
            return asset;
        }

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path) => Load(path, typeof(Object));

        // Registered assets first; then text files from the output Resources folder; then a blank placeholder of the
        // requested art type (a Texture2D when no type is asked for). Missing prefabs and text load as null.
        public static Object Load(string path, Type type)
        {
            if (assets.TryGetValue(path, out var asset))
            {
                if (type.IsInstanceOfType(asset)) return asset;
                if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            }
            if (type == typeof(Object) || type == typeof(TextAsset))
            {
                var file = FindFile(path);
                if (file != null) return new TextAsset(System.IO.File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
                if (type == typeof(TextAsset)) return null;
                type = typeof(Texture2D);
            }
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) return null;
            // Unity returns null for a path it can't find; here one placeholder is kept per path
            // and type, so repeated loads give the same object.
            if (!placeholders.TryGetValue((path, type), out var blank))
            {
                blank = (Object)Activator.CreateInstance(type, true);
                blank.name = Path.GetFileName(path);
                placeholders[(path, type)] = blank;
            }
            return blank;
        }

        static string FindFile(string path)
        {
            var full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            var dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            foreach (var f in Directory.GetFiles(dir))
                if (Path.GetFileNameWithoutExtension(f) == Path.GetFileName(full)) return f;
            return null;
        }

        internal static void Clear()
        {
            assets.Clear();
            placeholders.Clear();
        }
    }
}
