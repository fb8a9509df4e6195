using System;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the scene and prefab files of the engine would hold, built in code: objects, prefabs and
/// panels with the fields their components read.
/// </summary>
public static class Host
{
    /// <summary>
    /// Gives each unset component or GameObject field of comp (public or [SerializeField]) a blank
    /// child object named after the field, and fills the new components the same way.
    /// </summary>
    public static T Fill<T>(T comp, int depth = 2) where T : Component
    {
        for (var type = comp.GetType(); type != null && type.Namespace?.StartsWith("UnityEngine") != true; type = type.BaseType)
        {
            foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) continue;
                var fieldType = field.FieldType;
                if (!typeof(Component).IsAssignableFrom(fieldType) && fieldType != typeof(GameObject)) continue;
                if (fieldType.IsAbstract || field.GetValue(comp) as UnityEngine.Object != null) continue;
                var child = Make(field.Name, comp.transform);
                if (fieldType == typeof(GameObject))
                {
                    field.SetValue(comp, child);
                    continue;
                }
                var value = AddWithCompanion(child, fieldType);
                field.SetValue(comp, value);
                if (depth > 0) Fill(value, depth - 1);
            }
        }
        return comp;
    }

    // Components whose scripts fetch another component of their object, as the engine's prefabs pair them.
    static readonly Dictionary<Type, Type> Companions = new Dictionary<Type, Type>
    {
        { typeof(SkeletonGraphicController), typeof(Spine.Unity.SkeletonGraphic) },
        { typeof(Runtime.Tools.SkeletonAnimationController), typeof(Spine.Unity.SkeletonAnimation) },
    };

    static Component AddWithCompanion(GameObject go, Type type)
    {
        if (Companions.TryGetValue(type, out var companion) && go.GetComponent(companion) == null) go.AddComponent(companion);
        return go.AddComponent(type);
    }

    /// <summary>A new object under parent (the scene root when null), with the components given.</summary>
    public static GameObject Make(string name, Transform parent = null, params Type[] components)
    {
        var go = parent != null && IsAsset(parent) ? EngineHost.Prefab(name) : new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        foreach (var type in components) AddWithCompanion(go, type);
        return go;
    }

    /// <summary>A new object under parent, placed at a world position.</summary>
    public static GameObject At(string name, Transform parent, float x, float y)
    {
        var go = Make(name, parent);
        go.transform.position = new Vector3(x, y);
        return go;
    }

    static bool IsAsset(Transform t) => !EngineHost.Objects.Contains(t.root.gameObject);

    /// <summary>Adds a component to the object and fills its fields.</summary>
    public static T Add<T>(GameObject go, Action<T> setup = null) where T : Component
    {
        var comp = Fill((T)AddWithCompanion(go, typeof(T)));
        setup?.Invoke(comp);
        return comp;
    }

    /// <summary>A prefab asset with component T, registered under its Resources path.</summary>
    public static T Prefab<T>(string path, Action<T> setup = null) where T : Component
    {
        var go = EngineHost.Prefab(path.Substring(path.LastIndexOf('/') + 1));
        var comp = Add(go, setup);
        Resources.Register(path, go);
        return comp;
    }

    /// <summary>A UI panel prefab, loaded by UIManager from "Prefabs/UI/" + name.</summary>
    public static T Panel<T>(string name, Action<T> setup = null) where T : Component
    {
        return Prefab("Prefabs/UI/" + name, setup);
    }

    /// <summary>The active object at a path of names, e.g. "UIRoot/MainPanel/settingBtn".</summary>
    public static GameObject Find(string path)
    {
        var names = path.Split('/');
        foreach (var go in EngineHost.Objects)
        {
            if (go.transform.parent != null || go.name != names[0] || !go.activeInHierarchy) continue;
            var t = names.Length == 1 ? go.transform : go.transform.Find(string.Join("/", names, 1, names.Length - 1));
            if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
        }
        return null;
    }

    public static string PathOf(Transform t)
    {
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    /// <summary>Every visible text, as "path: text".</summary>
    public static List<string> VisibleTexts()
    {
        var texts = new List<string>();
        foreach (var go in EngineHost.Objects)
        {
            if (!go.activeInHierarchy) continue;
            foreach (var tmp in go.GetComponents<TMP_Text>())
                if (tmp.enabled && !string.IsNullOrEmpty(tmp.text)) texts.Add(PathOf(go.transform) + ": " + tmp.text);
            foreach (var text in go.GetComponents<Text>())
                if (text.enabled && !string.IsNullOrEmpty(text.text)) texts.Add(PathOf(go.transform) + ": " + text.text);
        }
        return texts;
    }
}
