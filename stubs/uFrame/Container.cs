// Stand-in for uFrame 1.x IOC (uFrame.IOC): a container keyed by type and name, [Inject] on fields and properties.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace uFrame.IOC
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Parameter)]
    public class InjectAttribute : Attribute
    {
        public string Name { get; set; }
        public InjectAttribute() { }
        public InjectAttribute(string name) { Name = name; }
    }

    public interface IUFrameContainer
    {
        void RegisterInstance(Type baseType, object instance, string name = null, bool injectNow = true);
        void RegisterInstance<TBase>(TBase instance, string name = null, bool injectNow = true);
        void Register<TSource, TTarget>(string name = null);
        void Register(Type source, Type target, string name = null);
        T Resolve<T>(string name = null, bool requireInstance = false, params object[] args);
        object Resolve(Type type, string name = null, bool requireInstance = false, params object[] args);
        IEnumerable<T> ResolveAll<T>();
        void Inject(object obj);
        void InjectAll();
        object CreateInstance(Type type, params object[] args);
        T CreateInstance<T>(params object[] args);
    }

    public class UFrameContainer : IUFrameContainer
    {
        class Entry { public Type Type; public string Name; public object Instance; }

        // Registration order is kept: ResolveAll and InjectAll go through it in order.
        readonly List<Entry> instances = new List<Entry>();
        readonly Dictionary<(Type, string), Type> mappings = new Dictionary<(Type, string), Type>();

        public void RegisterInstance(Type baseType, object instance, string name = null, bool injectNow = true)
        {
            var e = instances.FirstOrDefault(x => x.Type == baseType && x.Name == name);
            if (e != null) e.Instance = instance;
            else instances.Add(new Entry { Type = baseType, Name = name, Instance = instance });
            if (injectNow && instance != null) Inject(instance);
        }

        public void RegisterInstance<TBase>(TBase instance, string name = null, bool injectNow = true)
            => RegisterInstance(typeof(TBase), instance, name, injectNow);

        public void Register<TSource, TTarget>(string name = null) => Register(typeof(TSource), typeof(TTarget), name);
        public void Register(Type source, Type target, string name = null) => mappings[(source, name)] = target;

        public T Resolve<T>(string name = null, bool requireInstance = false, params object[] args)
            => (T)(Resolve(typeof(T), name, requireInstance, args) ?? default(T));

        // Exact (type, name) first, then an instance under the same name that is of the asked type.
        // Null when nothing fits (or a new object when a type was mapped with Register).
        public object Resolve(Type type, string name = null, bool requireInstance = false, params object[] args)
        {
            var e = instances.FirstOrDefault(x => x.Type == type && x.Name == name && x.Instance != null)
                 ?? instances.FirstOrDefault(x => x.Name == name && type.IsInstanceOfType(x.Instance));
            if (e != null) return e.Instance;
            if (requireInstance) return null;
            if (mappings.TryGetValue((type, name), out var target)) return CreateInstance(target, args);
            return null;
        }

        public IEnumerable<T> ResolveAll<T>()
        {
            var seen = new HashSet<object>(ReferenceEqualityComparer.Instance);
            foreach (var e in instances.ToList())
                if (e.Instance is T t && seen.Add(e.Instance)) yield return t;
        }

        public void Inject(object obj)
        {
            if (obj == null) return;
            for (var t = obj.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                foreach (var f in t.GetFields(flags))
                {
                    var a = f.GetCustomAttribute<InjectAttribute>(true);
                    if (a == null) continue;
                    var v = Resolve(f.FieldType, a.Name, true);
                    if (v != null) f.SetValue(obj, v);
                }
                foreach (var p in t.GetProperties(flags))
                {
                    var a = p.GetCustomAttribute<InjectAttribute>(true);
                    var setter = p.GetSetMethod(true);
                    if (a == null || setter == null) continue;
                    var v = Resolve(p.PropertyType, a.Name, true);
                    if (v != null) setter.Invoke(obj, new[] { v });
                }
            }
        }

        public void InjectAll()
        {
            var seen = new HashSet<object>(ReferenceEqualityComparer.Instance);
            foreach (var e in instances.ToList())
                if (e.Instance != null && seen.Add(e.Instance)) Inject(e.Instance);
        }

        public object CreateInstance(Type type, params object[] args)
        {
            args = args ?? new object[0];
            object obj = null;
            foreach (var c in type.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
            {
                var ps = c.GetParameters();
                if (args.Length > 0)
                {
                    if (ps.Length != args.Length) continue;
                    obj = c.Invoke(args);
                    break;
                }
                var values = ps.Select(p => Resolve(p.ParameterType, null, true)).ToArray();
                if (values.Any(v => v == null)) continue;
                obj = c.Invoke(values);
                break;
            }
            if (obj == null) obj = Activator.CreateInstance(type, args);
            Inject(obj);
            return obj;
        }

        public T CreateInstance<T>(params object[] args) => (T)CreateInstance(typeof(T), args);
    }
}
