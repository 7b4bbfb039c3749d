using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// What the scene files would hold: objects, their components, and the UI fields a view's
    /// inspector fills, each as a child object named after the field.
    /// </summary>
    public static class SceneParts
    {
        public static GameObject Child(GameObject parent, string name)
        {
            var child = new GameObject(name);
            if (parent != null) child.transform.SetParent(parent.transform);
            return child;
        }

        /// <summary>The child of that name, made if the scene has none yet.</summary>
        public static GameObject FindOrChild(GameObject parent, string name)
        {
            var found = parent.transform.Find(name);
            return found != null ? found.gameObject : Child(parent, name);
        }

        public static T Add<T>(GameObject parent, string name) where T : Component
        {
            return Child(parent, name).AddComponent<T>();
        }

        public static Text Text(GameObject parent, string name, string text = "")
        {
            var t = Add<Text>(parent, name);
            t.text = text;
            return t;
        }

        public static Button Button(GameObject parent, string name)
        {
            var button = Add<Button>(parent, name);
            button.gameObject.AddComponent<Image>();
            return button;
        }

        /// <summary>
        /// Fills every empty UI field of the component (Text, Button, Toggle, Slider, Image,
        /// GameObject, Transform, ...) with a child object named after the field.
        /// </summary>
        public static T Fill<T>(T component) where T : Component
        {
            for (var type = component.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) continue;
                    if (field.GetValue(component) is UnityEngine.Object existing && existing != null) continue;
                    var value = Make(component.gameObject, field.Name, field.FieldType);
                    if (value != null) field.SetValue(component, value);
                }
            }
            return component;
        }

        private static object Make(GameObject owner, string name, Type type)
        {
            if (type == typeof(GameObject)) return Child(owner, name);
            if (type == typeof(Transform)) return Child(owner, name).transform;
            if (type == typeof(RectTransform)) return Add<RectTransform>(owner, name);
            if (type == typeof(Button)) return Button(owner, name);
            if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract
                && type.Namespace != null && type.Namespace.StartsWith("UnityEngine"))
                return Child(owner, name).AddComponent(type);
            return null;
        }
    }
}
