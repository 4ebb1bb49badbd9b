// Stand-in for Unity's UnityEngine.Object: identity, Unity's null for destroyed objects, Instantiate, Destroy, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{

    public class Object
    {
        static int lastId;
        int id = ++lastId;
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value ?? ""; } }
        public override int GetHashCode() { return id; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        // ---- Destroy ----
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            EngineHost.QueueDestroy(obj, t);
        }
        public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
        /// <summary>
        /// allowDestroyingAssets is ignored in this stub, so any object is destroyed, while Unity
        /// refuses to destroy an asset unless it is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { if (!IsNull(obj)) obj.DestroyNow(); }

        internal virtual void DestroyNow() { destroyed = true; }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        // ---- Find ----
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object o in FindAll(typeof(T))) list.Add((T)o);
            return list.ToArray();
        }
        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in FindAll(type)) return o;
            return null;
        }
        public static Object[] FindObjectsOfType(Type type) { return new List<Object>(FindAll(type)).ToArray(); }

        static IEnumerable<Object> FindAll(Type type)
        {
            foreach (GameObject go in EngineHost.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                // When the requested type is Object or GameObject, this stub yields only the
                // GameObjects and skips their components, while Unity's
                // FindObjectsOfType(typeof(Object)) also returns components.
                if (type.IsAssignableFrom(typeof(GameObject))) { yield return go; continue; }
                foreach (Component c in go.components.ToArray())
                    if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        // ---- Instantiate ----
        public static Object Instantiate(Object original) { return Clone(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, null, new Pose(position, rotation)); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Clone(original, parent, new Pose(position, rotation)); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, null, new Pose(position, rotation)); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Clone(original, parent, new Pose(position, rotation)); }

        class Pose { public Vector3 p; public Quaternion r; public Pose(Vector3 p, Quaternion r) { this.p = p; this.r = r; } }

        static Object Clone(Object original, Transform parent, Pose pose)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (srcRoot == null)
            {
                Object copy = (Object)original.MemberwiseClone();
                copy.id = ++lastId;
                copy.CopyFrom(original);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(srcRoot, map);
            root.name = srcRoot.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> kv in map)
                if (kv.Key is Component c && !(c is Transform)) CopyFields(c, (Component)kv.Value, map);
            if (parent != null) root.transform.SetParent(parent, false);
            if (pose != null) { root.transform.position = pose.p; root.transform.rotation = pose.r; }
            EngineHost.ActivateTree(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name, src.transform is RectTransform);
            go.activeSelf0 = src.activeSelf;
            go.tag = src.tag; go.layer = src.layer;
            map[src] = go;
            Transform st = src.transform, t = go.transform;
            t.CopyFrom(st);
            map[st] = t;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject0 = go;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in st.children)
                CloneTree(child.gameObject, map).transform.SetParent(t, false);
            return go;
        }

        internal virtual void CopyFrom(Object src) { }

        // Copies a component's fields as Unity's serializer would: references into the cloned tree are remapped.
        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool userTypeInEngine = t.Assembly != typeof(Object).Assembly;
                    if (userTypeInEngine ? !Serialized(f) : (f.IsNotSerialized)) continue;
                    object v;
                    if (CloneValue(f.GetValue(src), f.FieldType, map, !userTypeInEngine, 0, out v)) f.SetValue(dst, v);
                }
            ((Behaviour)(dst as Behaviour))?.CopyEnabled(src as Behaviour);
        }

        static bool Serialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsNotSerialized || f.IsLiteral) return false;
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
            return SerializableType(f.FieldType, true);
        }

        static bool SerializableType(Type t, bool allowList)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return allowList && t.GetArrayRank() == 1 && SerializableType(t.GetElementType(), false);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return allowList && SerializableType(t.GetGenericArguments()[0], false);
            if (t.Assembly == typeof(Object).Assembly) return t.IsValueType || typeof(Events.UnityEventBase).IsAssignableFrom(t);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || t.IsGenericType) return false;
            return t.IsSerializable;
        }

        static bool CloneValue(object v, Type declared, Dictionary<Object, Object> map, bool engine, int depth, out object result)
        {
            result = v;
            if (v == null) return true;
            if (v is Object o) { if (map.TryGetValue(o, out Object m)) result = m; return true; }
            Type t = v.GetType();
            if (t.IsValueType || v is string) return true;
            // The clone gets a new event built by its parameterless constructor, so nothing set on
            // the source event is carried over, while Unity copies an event's serialized
            // persistent listeners.
            if (v is Events.UnityEventBase) { result = Activator.CreateInstance(t); return true; }
            if (v is Delegate) return engine;
            if (depth > 8) return false;
            if (v is Array a)
            {
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) { CloneValue(a.GetValue(i), t.GetElementType(), map, engine, depth + 1, out object e); na.SetValue(e, i); }
                result = na; return true;
            }
            if (v is IList l && t.IsGenericType)
            {
                IList nl = (IList)Activator.CreateInstance(t);
                foreach (object e in l) { CloneValue(e, null, map, engine, depth + 1, out object ne); nl.Add(ne); }
                result = nl; return true;
            }
            if (v is IDictionary d)
            {
                if (!engine) return false;
                IDictionary nd = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in d) nd[e.Key] = e.Value;
                result = nd; return true;
            }
            if (engine) return true;
            if (!t.IsSerializable || t.GetConstructor(Type.EmptyTypes) == null) return false;
            object copy = Activator.CreateInstance(t);
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (Serialized(f) && CloneValue(f.GetValue(v), f.FieldType, map, false, depth + 1, out object fv)) f.SetValue(copy, fv);
            result = copy; return true;
        }
    }
}
