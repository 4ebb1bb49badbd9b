using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace GameHost
{
    /// <summary>
    /// Plays the inspector's part: a component's serialized fields get what a scene file would give
    /// them. Art is missing, so every reference is a blank placeholder: a child object named after the
    /// field (with the component the field asks for), the scene's own instance of a game component,
    /// and Unity's empty values for strings, arrays and lists.
    /// </summary>
    public static class Inspector
    {
        public static readonly Assembly GameAssembly = typeof(PLobby).Assembly;

        public static void Fill(Component c, Func<Type, Component> scene)
        {
            for (Type t = c.GetType(); t != null && t.Assembly == GameAssembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (f.IsInitOnly || f.GetCustomAttribute<NonSerializedAttribute>() != null) continue;
                    object now = f.GetValue(c);
                    if (now is Object o ? o != null : now != null) continue;
                    object v = Placeholder(f.FieldType, f.Name, c, scene);
                    if (v != null) f.SetValue(c, v);
                }
        }

        static object Placeholder(Type t, string name, Component owner, Func<Type, Component> scene)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
            if (t == typeof(GameObject)) return Child(owner, name);
            if (typeof(Component).IsAssignableFrom(t))
            {
                if (t.Assembly == GameAssembly) return scene(t);
                if (t.IsAbstract) return null;
                GameObject go = Child(owner, name);
                return t == typeof(Transform) ? go.transform : go.GetComponent(t) ?? go.AddComponent(t);
            }
            if (t == typeof(Material)) return new Material((Shader)null) { name = name };
            if (typeof(Object).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
            {
                var asset = (Object)Activator.CreateInstance(t);
                asset.name = name;
                return asset;
            }
            return null;
        }

        /// <summary>A blank child object of the component's object, named after the field.</summary>
        public static GameObject Child(Component owner, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(owner.transform, false);
            return go;
        }
    }
}
