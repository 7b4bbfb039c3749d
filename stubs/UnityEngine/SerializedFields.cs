// Stand-in for what Unity's serializer gives a new component: serialized fields that are null become empty
// (lists, arrays, strings, curves, events and [Serializable] classes) in the game's own classes;
// references to Unity objects stay null.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class SerializedFields
    {
        static readonly Dictionary<Type, List<FieldInfo>> cache = new Dictionary<Type, List<FieldInfo>>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static void Fill(MonoBehaviour mb)
        {
            foreach (var f in Fields(mb.GetType()))
            {
                if (f.GetValue(mb) != null) continue;
                var value = Empty(f.FieldType);
                if (value != null) f.SetValue(mb, value);
            }
        }

        static List<FieldInfo> Fields(Type type)
        {
            if (cache.TryGetValue(type, out var list)) return list;
            list = new List<FieldInfo>();
            // Only the game's own classes: the stand-ins in this assembly initialize their own fields.
            for (var t = type; t != null && t.Assembly != typeof(MonoBehaviour).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(Flags))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (Empty(f.FieldType) is object) list.Add(f);
                }
            cache[type] = list;
            return list;
        }

        static object Empty(Type t)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray && t.GetArrayRank() == 1) return Array.CreateInstance(t.GetElementType(), 0);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
            if (typeof(Object).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || t.IsValueType || t.IsGenericTypeDefinition) return null;
            if (t == typeof(AnimationCurve) || typeof(Events.UnityEventBase).IsAssignableFrom(t) || t.IsDefined(typeof(SerializableAttribute), false))
                return t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : null;
            return null;
        }
    }
}
