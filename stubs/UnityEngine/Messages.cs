// Stand-in for Unity's message dispatch: finds Awake/Start/Update/... by name at any access level, cached per type.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static MethodInfo Find(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (cache.TryGetValue(key, out var found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                foreach (var m in t.GetMethods(Flags))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argCount) { found = m; break; }
            cache[key] = found;
            return found;
        }

        public static bool Has(MonoBehaviour target, string name) => Find(target.GetType(), name, 0) != null;

        // Calls the message; an exception is logged (like Unity) and recorded in FrameLoop.Errors.
        public static object Call(MonoBehaviour target, string name, object[] args, bool required = false)
        {
            var m = Find(target.GetType(), name, args.Length);
            if (m == null && args.Length == 1) { m = Find(target.GetType(), name, 0); args = Array.Empty<object>(); }
            if (m == null)
            {
                if (required) Debug.LogError("Method '" + name + "' not found on " + target.GetType().Name);
                return null;
            }
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { FrameLoop.Report(e.InnerException ?? e); return null; }
        }
    }
}
