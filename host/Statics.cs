using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace GameHost
{
    /// <summary>
    /// A new start of the game in the same process (the tests start it many times): every static
    /// field of the game's scripts goes back to what a fresh process holds. The first start takes a
    /// deep copy of the initial values; each later start restores a deep copy of that.
    /// </summary>
    static class Statics
    {
        static List<(FieldInfo field, object value)> initial;

        public static void Reset()
        {
            if (initial == null)
            {
                initial = new List<(FieldInfo, object)>();
                foreach (Type t in Inspector.GameAssembly.GetTypes())
                {
                    if (t.ContainsGenericParameters) continue;
                    RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral && !f.IsInitOnly)
                            initial.Add((f, Copy(f.GetValue(null), new Dictionary<object, object>(ReferenceEqualityComparer.Instance))));
                }
                return;
            }
            foreach (var (field, value) in initial)
                field.SetValue(null, Copy(value, new Dictionary<object, object>(ReferenceEqualityComparer.Instance)));
        }

        static object Copy(object o, Dictionary<object, object> done)
        {
            if (o == null || o is string || o is Delegate || o is UnityEngine.Object || o.GetType().IsPrimitive || o.GetType().IsEnum) return o;
            if (done.TryGetValue(o, out object copy)) return copy;
            Type t = o.GetType();
            if (o is Array a)
            {
                Array b = (Array)a.Clone();
                done[o] = b;
                if (!t.GetElementType().IsPrimitive)
                    for (int i = 0; i < a.Length; i++) b.SetValue(Copy(a.GetValue(i), done), i);
                return b;
            }
            copy = RuntimeHelpers.GetUninitializedObject(t);
            done[o] = copy;
            for (Type k = t; k != null; k = k.BaseType)
                foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(copy, Copy(f.GetValue(o), done));
            return copy;
        }
    }
}
