using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace GameHost
{
    /// <summary>
    /// Unity's scenes are assets and are not written as files: this builds scene 0 (the menu,
    /// MenuScene.cs) and scene 1 (the match, MatchScene.cs) with the project's components that the
    /// code's Instance, GetComponent and Find calls need. Everything is built inactive, the
    /// inspector's references are filled with blank placeholders, then the scene wakes as Unity
    /// wakes a loaded scene.
    /// </summary>
    public static partial class Scenes
    {
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Component> built = new List<Component>();

        public static void Build(int index)
        {
            roots.Clear();
            built.Clear();
            if (index == 0) Menu(); else Match();
            foreach (GameObject go in roots) go.SetActive(true);
        }

        /// <summary>
        /// An object of the scene at a path ("Parent/Child" makes the parents too), built inactive,
        /// with the components in the given order.
        /// </summary>
        static GameObject Obj(string path, string tag, params Type[] components)
        {
            Transform parent = null;
            string[] names = path.Split('/');
            for (int i = 0; i < names.Length - 1; i++)
            {
                Transform next = parent == null ? roots.FirstOrDefault(r => r.name == names[i])?.transform : parent.Find(names[i]);
                if (next == null)
                {
                    var go = new GameObject(names[i]);
                    if (parent == null) { go.SetActive(false); roots.Add(go); }
                    else go.transform.SetParent(parent, false);
                    next = go.transform;
                }
                parent = next;
            }
            var obj = new GameObject(names[names.Length - 1]);
            if (tag != null) obj.tag = tag;
            if (parent == null) { obj.SetActive(false); roots.Add(obj); }
            else obj.transform.SetParent(parent, false);
            foreach (Type t in components) built.Add(obj.GetComponent(t) ?? obj.AddComponent(t));
            return obj;
        }

        /// <summary>The inspector's blank references for every component built so far.</summary>
        static void Fill()
        {
            foreach (Component c in built.ToArray()) Inspector.Fill(c, t => built.FirstOrDefault(b => t.IsInstanceOfType(b)));
        }

        /// <summary>The scene's component of type T.</summary>
        static T Get<T>() where T : Component
        {
            return (T)built.First(c => c is T);
        }

        /// <summary>What a referenced object holds: the components on the object of T's field.</summary>
        static GameObject Part<T>(string field, params Type[] components) where T : Component
        {
            return Part(Get<T>(), field, components);
        }

        /// <summary>The components on the object of the owner's field (a GameObject or a component).</summary>
        static GameObject Part(Component owner, string field, params Type[] components)
        {
            object v = owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(owner);
            GameObject go = v as GameObject ?? ((Component)v).gameObject;
            foreach (Type t in components) if (go.GetComponent(t) == null) go.AddComponent(t);
            return go;
        }

        /// <summary>The prefab of a list's pager (SwitchRooms, SwitchLeaderBoard): its two page buttons.</summary>
        static GameObject Pager<T>(string name) where T : Component
        {
            GameObject pager = EngineHost.Prefab(name);
            T switcher = pager.AddComponent<T>();
            Inspector.Fill(switcher, t => null);
            foreach (string button in new[] { "IncreaseButton", "DecreaseButton" })
                ((GameObject)typeof(T).GetField(button).GetValue(switcher)).AddComponent<Button>();
            return pager;
        }

        /// <summary>An array field of T filled with n blank objects carrying the given components.</summary>
        static void Many<T>(string field, int n, params Type[] components) where T : Component
        {
            T owner = Get<T>();
            FieldInfo f = typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Type element = f.FieldType.GetElementType();
            Array a = Array.CreateInstance(element, n);
            for (int i = 0; i < n; i++)
            {
                GameObject go = Inspector.Child(owner, field + i);
                foreach (Type t in components) if (go.GetComponent(t) == null) go.AddComponent(t);
                a.SetValue(element == typeof(GameObject) ? go : (object)go.GetComponent(element), i);
            }
            f.SetValue(owner, a);
        }
    }
}
