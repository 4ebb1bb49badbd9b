// Stand-in for Unity's GameObject and Component: components, tags, layers, activation, Find, messages.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf0 = true, keepOnLoad, isAsset;
        Transform transform0;
        string tag0 = "Untagged";
        /// <summary>
        /// Any int is accepted as the layer in this stub, while Unity requires a layer in the range
        /// 0 to 31 and logs an error for a value outside it.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
        }
        internal GameObject(string name, bool rect)
        {
            this.name = name;
            transform0 = rect ? new RectTransform() : new Transform();
            transform0.gameObject0 = this;
            components.Add(transform0);
            EngineHost.Register(this);
        }

        public Transform transform { get { return transform0; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// This stub accepts any non-empty string as the tag and turns null or empty into
        /// "Untagged", while Unity throws when the tag is not defined in its tag manager.
        /// </summary>
        public string tag { get { return tag0; } set { tag0 = string.IsNullOrEmpty(value) ? "Untagged" : value; } }
        /// <summary>
        /// This stub only compares strings, while Unity also logs an error when the tag given is
        /// not defined and then returns false.
        /// </summary>
        public bool CompareTag(string tag) { return tag0 == tag; }
        public bool activeSelf { get { return activeSelf0; } }
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform0; t != null; t = t.parent0)
                    if (!t.gameObject0.activeSelf0) return false;
                return !isAsset;
            }
        }

        public void SetActive(bool value)
        {
            if (value == activeSelf0) return;
            bool was = activeInHierarchy;
            activeSelf0 = value;
            bool now = activeInHierarchy;
            if (!was && now) EngineHost.ActivateTree(this);
            else if (was && !now) EngineHost.DeactivateTree(this);
        }

        // Replaces a plain Transform by a RectTransform (Unity does this when a UI component is added).
        void UseRectTransform()
        {
            if (transform0 is RectTransform) return;
            Transform old = transform0;
            RectTransform rt = new RectTransform();
            rt.gameObject0 = this;
            rt.CopyFrom(old);
            rt.parent0 = old.parent0;
            if (old.parent0 != null) old.parent0.children[old.parent0.children.IndexOf(old)] = rt;
            rt.children.AddRange(old.children);
            foreach (Transform c in rt.children) c.parent0 = rt;
            components[components.IndexOf(old)] = rt;
            transform0 = rt;
            old.destroyed = true;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return transform0;
            if (type == typeof(RectTransform)) { UseRectTransform(); return transform0; }
            if (type.IsAbstract) { Debug.LogError("Cannot add component of abstract type " + type.Name); return null; }
            foreach (RequireComponent rc in type.GetCustomAttributes<RequireComponent>(true))
                if (GetComponent(rc.m_Type0) == null && rc.m_Type0 != type) AddComponent(rc.m_Type0);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject0 = this;
            components.Add(c);
            c.OnAdded();
            if (c is MonoBehaviour mb && activeInHierarchy && !EngineHost.Deferred) mb.Activate();
            return c;
        }

        // ---- GetComponent family ----
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>() { return Cast<T>(GetComponents(typeof(T))); }
        public Component[] GetComponents(Type type)
        {
            List<Component> list = new List<Component>();
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) list.Add(c);
            return list.ToArray();
        }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            List<Component> list = new List<Component>();
            Collect(this, type, includeInactive, list, true);
            return list.Count > 0 ? list[0] : null;
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Cast<T>(GetComponentsInChildren(typeof(T), includeInactive)); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> list = new List<Component>();
            Collect(this, type, includeInactive, list, false);
            return list.ToArray();
        }
        static void Collect(GameObject go, Type type, bool inactive, List<Component> list, bool first)
        {
            if (!inactive && !go.activeInHierarchy) return;
            foreach (Component c in go.components)
                if (!c.destroyed && type.IsInstanceOfType(c)) { list.Add(c); if (first) return; }
            foreach (Transform t in go.transform0.children.ToArray())
            {
                Collect(t.gameObject0, type, inactive, list, first);
                if (first && list.Count > 0) return;
            }
        }
        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
        public Component GetComponentInParent(Type type)
        {
            for (Transform t = transform0; t != null; t = t.parent0)
            {
                if (!t.gameObject0.activeInHierarchy && t != transform0) continue;
                Component c = t.gameObject0.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }
        static T[] Cast<T>(Component[] a)
        {
            T[] r = new T[a.Length];
            for (int i = 0; i < a.Length; i++) r[i] = (T)(object)a[i];
            return r;
        }

        // ---- Messages ----
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        internal bool Deliver(string methodName, object value)
        {
            if (destroyed || !activeInHierarchy) return false;
            bool any = false;
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || c.destroyed) continue;
                MethodInfo m = EngineHost.FindMessage(c.GetType(), methodName, value);
                if (m == null) continue;
                any = true;
                EngineHost.Call(mb, m, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            return any;
        }

        // ---- Find ----
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                int i = path.IndexOf('/');
                string rootName = i < 0 ? path : path.Substring(0, i);
                foreach (GameObject go in EngineHost.SceneObjects())
                {
                    if (go.transform0.parent0 != null || go.name != rootName || !go.activeInHierarchy) continue;
                    if (i < 0) return go;
                    Transform t = go.transform0.Find(path.Substring(i + 1));
                    if (t != null && t.gameObject0.activeInHierarchy) return t.gameObject0;
                }
                return null;
            }
            foreach (GameObject go in EngineHost.SceneObjects())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in EngineHost.SceneObjects())
                if (go.tag0 == tag && go.activeInHierarchy) return go;
            return null;
        }
        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in EngineHost.SceneObjects())
                if (go.tag0 == tag && go.activeInHierarchy) list.Add(go);
            return list.ToArray();
        }
        internal override void DestroyNow()
        {
            if (destroyed) return;
            bool wasActive = activeInHierarchy;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb) mb.Teardown(wasActive);
            foreach (Transform t in transform0.children.ToArray()) t.gameObject0.DestroyNow();
            foreach (Component c in components) c.destroyed = true;
            if (transform0.parent0 != null) transform0.parent0.children.Remove(transform0);
            destroyed = true;
            EngineHost.Unregister(this);
        }
    }

    public class Component : Object
    {
        internal GameObject gameObject0;
        public GameObject gameObject { get { return gameObject0; } }
        public Transform transform { get { return gameObject0.transform; } }
        public override string name { get { return gameObject0 != null ? gameObject0.name : base.name; } set { if (gameObject0 != null) gameObject0.name = value; else base.name = value; } }
        public string tag { get { return gameObject0.tag; } set { gameObject0.tag = value; } }
        public bool CompareTag(string tag) { return gameObject0.CompareTag(tag); }
        internal virtual void OnAdded() { }

        public T GetComponent<T>() { return gameObject0.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject0.GetComponent(type); }
        public T[] GetComponents<T>() { return gameObject0.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return gameObject0.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject0.GetComponentsInChildren<T>(); }
        public T GetComponentInParent<T>() { return gameObject0.GetComponentInParent<T>(); }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (this is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
            if (this is MonoBehaviour mb) mb.Teardown(gameObject0.activeInHierarchy);
            destroyed = true;
            gameObject0.components.Remove(this);
        }
    }
}
