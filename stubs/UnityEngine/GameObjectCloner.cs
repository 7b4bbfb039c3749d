// Stand-in for Unity's Instantiate: copies a GameObject tree, its components' fields (shallow, lists copied),
// and points references inside the copied tree at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class GameObjectCloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static GameObject Clone(GameObject original, Transform parent, bool worldPositionStays)
        {
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component from, Component to)>();
            var copy = CopyTree(original, null, map, pairs);
            copy.name = original.name + "(Clone)";
            // Copy the field values first (inactive), then activate so Awake sees them.
            foreach (var (from, to) in pairs)
                if (!(from is Transform)) CopyFields(from, to, map);
            var src = original.transform; var dst = copy.transform;
            // The copy starts at the original's world placement; without worldPositionStays it keeps the local values under the new parent.
            dst.localPosition = src.position; dst.localRotation = src.rotation; dst.localScale = src.localScale;
            if (parent != null) dst.SetParent(parent, worldPositionStays);
            if (parent != null && !worldPositionStays) { dst.localPosition = src.localPosition; dst.localRotation = src.localRotation; }
            if (original.activeSelf) copy.SetActive(true);
            return copy;
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.SetActive(parent == null ? false : src.activeSelf);
            go.layer = src.layer; go.tag = src.tag;
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
                go.transform.localPosition = src.transform.localPosition;
                go.transform.localRotation = src.transform.localRotation;
                go.transform.localScale = src.transform.localScale;
            }
            map[src] = go;
            map[src.transform] = go.transform;
            pairs.Add((src.transform, go.transform));
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var cc = go.AddComponent(c.GetType());
                map[c] = cc;
                pairs.Add((c, cc));
            }
            foreach (Transform child in src.transform) CopyTree(child.gameObject, go.transform, map, pairs);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                {
                    if (f.IsInitOnly && t.Assembly == typeof(Object).Assembly) continue;
                    if (t == typeof(Behaviour) || t == typeof(MonoBehaviour)) continue;
                    // Every declared field is copied, private and non-serialized ones included,
                    // unlike Unity's Instantiate, which copies only serialized fields.
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (value is Events.UnityEventBase ev) return RemapEvent(ev, map);
            if (value is IList list && value.GetType().IsGenericType && !(value is Array))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            if (value is Array arr && arr.Rank == 1)
            {
                var copy = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(Remap(arr.GetValue(i), map), i);
                return copy;
            }
            // Any other reference, such as a plain class or a dictionary, stays shared with the
            // original, unlike Unity, which clones serializable plain classes.
            return value;
        }

        // Like the listeners wired in the editor: the copy gets its own event, and a listener that
        // calls a component of the copied tree calls the copy's component.
        static object RemapEvent(Events.UnityEventBase ev, Dictionary<Object, Object> map)
        {
            var copy = Activator.CreateInstance(ev.GetType());
            for (var t = ev.GetType(); t != null; t = t.BaseType)
            {
                var field = t.GetField("listeners", Fields);
                if (field == null) continue;
                var to = (IList)field.GetValue(copy);
                // Every delegate in listeners is carried over, unlike Unity, where listeners added
                // at runtime with AddListener are not copied by Instantiate.
                foreach (Delegate d in (IList)field.GetValue(ev))
                    to.Add(d.Target is Object target && map.TryGetValue(target, out var mapped)
                        ? Delegate.CreateDelegate(d.GetType(), mapped, d.Method)
                        : d);
            }
            return copy;
        }
    }
}
