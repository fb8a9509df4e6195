// Stand-in for UnityEngine's GameObject, Component, Behaviour and MonoBehaviour (engine not available here).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad, isAsset;
        bool selfActive = true;
        Transform tr;

        /// <summary>
        /// Any string is taken as a tag here, and CompareTag only compares strings; Unity rejects a
        /// tag that is not defined in the project's tag list.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] types) : this(name, false)
        {
            foreach (var t in types) AddComponent(t);
        }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            tr = new Transform();
            Attach(tr);
            Runtime.objects.Add(this);
        }

        public Transform transform => tr;
        public bool activeSelf => selfActive;
        public bool activeInHierarchy => Alive && InActiveChain && !tr.root.gameObject.isAsset;
        internal bool InActiveChain => selfActive && (tr.parent == null || tr.parent.gameObject.InActiveChain);

        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            if (value == selfActive) return;
            var before = Runtime.ActiveStates(this);
            selfActive = value;
            Runtime.ApplyActivation(this, before);
        }
        internal void SetActiveSilently(bool value) => selfActive = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) || type == typeof(Transform))
            {
                if (type == typeof(RectTransform) && tr is not RectTransform) UseRectTransform();
                return tr;
            }
            // Only the first type named by each RequireComponent is added here; Unity also adds
            // its second and third types when they are given.
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            // Nothing stops a second copy being added here; Unity refuses to add another instance
            // of a component marked DisallowMultipleComponent.
            var c = AttachCopy(type);
            Runtime.Added(c);
            return c;
        }

        internal Component AttachCopy(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            return c;
        }

        void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        internal void UseRectTransform()
        {
            var rt = new RectTransform();
            rt.TakeOver(tr);
            components[components.IndexOf(tr)] = rt;
            rt.go = this;
            tr = rt;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (type.IsInstanceOfType(c) && c.Alive) return c;
            return null;
        }
        public T[] GetComponents<T>() => Runtime.Collect<T>(this, false, false, true);
        public T GetComponentInChildren<T>(bool includeInactive = false) => First(GetComponentsInChildren<T>(includeInactive));
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Runtime.Collect<T>(this, true, false, includeInactive);
        public T GetComponentInParent<T>(bool includeInactive = false) => First(Runtime.Collect<T>(this, false, true, includeInactive));
        static T First<T>(T[] all) => all.Length > 0 ? all[0] : default;

        // By name among active objects, or by path ("Canvas/Panel", "/Root/Child") from a root.
        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                var parts = name.TrimStart('/').Split('/', 2);
                foreach (var go in Runtime.objects)
                    if (go.tr.parent == null && go.name == parts[0] && go.activeInHierarchy)
                    {
                        var t = parts.Length > 1 ? go.tr.Find(parts[1]) : go.tr;
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            foreach (var go in Runtime.objects)
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        internal override bool Alive => !destroyed && go != null && !go.destroyed;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public bool CompareTag(string t) => go.tag == t;

        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>(bool includeInactive = false) => go.GetComponentInParent<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        [NonSerialized] internal bool awoken, started;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (value == m_Enabled) return;
                m_Enabled = value;
                if (awoken && go.activeInHierarchy) Runtime.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled => m_Enabled && Alive && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Runtime.StartCoroutine(this, routine);
        public void StopCoroutine(Coroutine routine) => Runtime.StopCoroutines(this, c => c == routine);
        public void StopAllCoroutines() => Runtime.StopCoroutines(this, c => true);

        public void Invoke(string methodName, float time) => Runtime.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Runtime.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => Runtime.invokes.RemoveAll(i => i.owner == this);
        public void CancelInvoke(string methodName) => Runtime.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
    }
}
