// Stand-in for UnityEngine's Object base class, Instantiate/Destroy and the inspector attributes (engine not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objName;

        public virtual string name { get => objName; set => objName = value; }
        internal virtual bool Alive => !destroyed;

        public override string ToString() => name + " (" + GetType().Name + ")";
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !Alive;
        public override int GetHashCode() => id;

        public static bool operator ==(Object a, Object b)
        {
            if (a is null) return b is null || !b.Alive;
            if (b is null) return !a.Alive;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o is not null && o.Alive;

        public static void Destroy(Object obj, float t = 0f) => Runtime.Destroy(obj, t);
        /// <summary>
        /// allowDestroyingAssets is ignored here, so an asset is destroyed like any scene object;
        /// Unity refuses to destroy an asset unless that flag is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false) => Runtime.DestroyNow(obj);
        /// <summary>
        /// A child object here makes its whole root persist; Unity accepts only root objects, or
        /// components on them, and logs a warning for any other object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type)
        {
            foreach (var o in FindObjectsOfType(type)) return o;
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object => Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in Runtime.objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (var c in go.components)
                    if (type.IsInstanceOfType(c)) found.Add(c);
            }
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, false, default, default);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object
            => (T)Cloner.Clone(original, parent, instantiateInWorldSpace, default, default, false);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => (T)Cloner.Clone(original, null, true, position, rotation, true);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
            => (T)Cloner.Clone(original, parent, true, position, rotation, true);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        /// <summary>
        /// Only the constructor runs here; Unity's CreateInstance also calls Awake and OnEnable on
        /// the new object.
        /// </summary>
        public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
    }

    // Copies a GameObject hierarchy the way the engine serializes it: public and [SerializeField] fields,
    // references into the copied hierarchy re-pointed at the copies.
    static class Cloner
    {
        public static Object Clone(Object original, Transform parent, bool worldStays, Vector3 pos, Quaternion rot, bool place = false)
        {
            var srcGo = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            Runtime.Suspend();
            var copy = CopyObject(srcGo, map);
            foreach (var pair in map)
                if (pair.Key is Component c && c.GetType() != typeof(Transform))
                    CopyFields(c, pair.Value, c.GetType(), map);
            copy.name = srcGo.name + "(Clone)";
            var t = copy.transform;
            if (parent != null) t.SetParent(parent, worldStays && !place);
            if (place) { t.position = pos; t.rotation = rot; }
            foreach (var clone in map.Values)
                if (clone is Component c) Runtime.Added(c);
            Runtime.Resume();
            return original is GameObject ? copy : map[original];
        }

        static GameObject CopyObject(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, false);
            map[src] = go;
            go.tag = src.tag;
            go.SetActiveSilently(src.activeSelf);
            if (src.transform is RectTransform) go.UseRectTransform();
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (var c in src.components)
                if (c is not Transform) map[c] = go.AttachCopy(c.GetType());
            foreach (Transform child in src.transform)
                CopyObject(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map)
        {
            for (; type != null && type != typeof(Object); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!Serialized(f.FieldType)) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map));
                }
        }

        static bool Serialized(Type t)
        {
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Serialized(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serialized(t.GetGenericArguments()[0]);
            // Only [Serializable] classes from this stub's own assembly count, so fields of such
            // classes from other assemblies keep the clone's initial values; Unity copies
            // serializable classes from any assembly.
            return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly == typeof(Object).Assembly && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var c) ? c : o;
                case string: return v;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
                    return arr;
                case IList list when v.GetType().IsGenericType:
                    var copy = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in list) copy.Add(CopyValue(e, map));
                    return copy;
                case Events.UnityEventBase ev: return ev.CloneFor(map);
            }
            var t = v.GetType();
            if (t.IsValueType) return v;
            var obj = Activator.CreateInstance(t, true);
            CopyFields(v, obj, t, map);
            return obj;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// Only the one-type constructor exists here; Unity also takes two or three types, filling
        /// m_Type1 and m_Type2.
        /// </summary>
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
}
