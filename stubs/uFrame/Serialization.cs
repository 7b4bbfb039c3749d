// Stand-in for uFrame 1.x serialization (uFrame.Serialization): ISerializerStream, a JSON stream, SerializeToJSON / DeserializeFromJSON.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using uFrame.Kernel;
using uFrame.Serialization;
using UnityEngine;

namespace uFrame.MVVM
{
    public interface ISerializerStream
    {
        bool DeepSerialize { get; set; }

        void SerializeInt(string name, int value);
        void SerializeBool(string name, bool value);
        void SerializeFloat(string name, float value);
        void SerializeString(string name, string value);
        void SerializeVector2(string name, Vector2 value);
        void SerializeVector3(string name, Vector3 value);
        void SerializeQuaternion(string name, Quaternion value);
        void SerializeObject(string name, object value);
        void SerializeArray<T>(string name, IEnumerable<T> items);

        int DeserializeInt(string name);
        bool DeserializeBool(string name);
        float DeserializeFloat(string name);
        string DeserializeString(string name);
        Vector2 DeserializeVector2(string name);
        Vector3 DeserializeVector3(string name);
        Quaternion DeserializeQuaternion(string name);
        T DeserializeObject<T>(string name);
        IEnumerable<T> DeserializeObjectArray<T>(string name);
        IEnumerable<T> DeserializeObjectArray<T>(string name, object parent);
    }

    public static class ViewModelSerializationExtensions
    {
        // Deep: nested view models and collections are written too.
        public static string SerializeToJSON(this ViewModel viewModel)
        {
            var stream = new JsonStream { DeepSerialize = true };
            viewModel.Write(stream);
            return stream.ToJson();
        }

        // Fills the same instance from the text and returns it.
        public static ViewModel DeserializeFromJSON(this ViewModel viewModel, string json)
        {
            if (string.IsNullOrEmpty(json)) return viewModel;
            var stream = new JsonStream(json) { DeepSerialize = true };
            viewModel.Read(stream);
            return viewModel;
        }
    }
}

namespace uFrame.Serialization
{
    using uFrame.MVVM;

    public class JsonStream : ISerializerStream
    {
        readonly JsonObject node;

        public JsonStream() { node = new JsonObject(); }
        public JsonStream(string json) { node = (JsonNode.Parse(json) as JsonObject) ?? new JsonObject(); }
        JsonStream(JsonObject node, bool deep) { this.node = node; DeepSerialize = deep; }

        public bool DeepSerialize { get; set; }

        public string ToJson() => node.ToJsonString();
        public override string ToString() => ToJson();

        public void SerializeInt(string name, int value) => node[name] = value;
        public void SerializeBool(string name, bool value) => node[name] = value;
        public void SerializeFloat(string name, float value) => node[name] = value;
        public void SerializeString(string name, string value) => node[name] = value;
        public void SerializeVector2(string name, Vector2 v) => node[name] = new JsonObject { ["x"] = v.x, ["y"] = v.y };
        public void SerializeVector3(string name, Vector3 v) => node[name] = new JsonObject { ["x"] = v.x, ["y"] = v.y, ["z"] = v.z };
        public void SerializeQuaternion(string name, Quaternion q) => node[name] = new JsonObject { ["x"] = q.x, ["y"] = q.y, ["z"] = q.z, ["w"] = q.w };
        public void SerializeObject(string name, object value) => node[name] = Write(value);

        public void SerializeArray<T>(string name, IEnumerable<T> items)
        {
            var arr = new JsonArray();
            if (items != null) foreach (var item in items) arr.Add(Write(item));
            node[name] = arr;
        }

        JsonNode Write(object value)
        {
            if (value == null) return null;
            switch (value)
            {
                case int i: return i;
                case bool b: return b;
                case float f: return f;
                case double d: return d;
                case string s: return s;
                case Enum e: return Convert.ToInt32(e);
            }
            var child = new JsonStream(new JsonObject(), DeepSerialize);
            if (value is ViewModel vm) vm.Write(child);
            else
                foreach (var m in Members(value.GetType()))
                    child.node[m.Name] = JsonSerializer.SerializeToNode(m.Get(value), m.Type);
            return child.node;
        }

        JsonNode Get(string name) => node.TryGetPropertyValue(name, out var v) ? v : null;

        public int DeserializeInt(string name) { var v = Get(name); return v == null ? 0 : (int)Math.Round(v.GetValue<double>()); }
        public bool DeserializeBool(string name) { var v = Get(name); return v != null && v.GetValue<bool>(); }
        public float DeserializeFloat(string name) { var v = Get(name); return v == null ? 0f : (float)v.GetValue<double>(); }
        public string DeserializeString(string name) { var v = Get(name); return v == null ? null : v.GetValue<string>(); }

        static float F(JsonNode o, string k) { var v = o?[k]; return v == null ? 0f : (float)v.GetValue<double>(); }
        public Vector2 DeserializeVector2(string name) { var o = Get(name); return new Vector2(F(o, "x"), F(o, "y")); }
        public Vector3 DeserializeVector3(string name) { var o = Get(name); return new Vector3(F(o, "x"), F(o, "y"), F(o, "z")); }
        public Quaternion DeserializeQuaternion(string name)
        {
            var o = Get(name);
            return o == null ? Quaternion.identity : new Quaternion(F(o, "x"), F(o, "y"), F(o, "z"), F(o, "w"));
        }

        public T DeserializeObject<T>(string name) => (T)Read(typeof(T), Get(name));

        public IEnumerable<T> DeserializeObjectArray<T>(string name)
        {
            var list = new List<T>();
            if (Get(name) is JsonArray arr) foreach (var item in arr) list.Add((T)Read(typeof(T), item));
            return list;
        }

        public IEnumerable<T> DeserializeObjectArray<T>(string name, object parent) => DeserializeObjectArray<T>(name);

        object Read(Type type, JsonNode value)
        {
            if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (!(value is JsonObject obj)) return value.Deserialize(type);
            var child = new JsonStream(obj, DeepSerialize);
            if (typeof(ViewModel).IsAssignableFrom(type))
            {
                // Through the controller registered for the type, as the kernel would build it.
                var id = child.DeserializeString("Identifier");
                var vm = uFrameKernel.Container.CreateViewModel(type, id);
                vm.Read(child);
                return vm;
            }
            var result = Activator.CreateInstance(type);
            foreach (var m in Members(type))
                if (obj.TryGetPropertyValue(m.Name, out var v) && v != null) m.Set(result, v.Deserialize(m.Type));
            return result;
        }

        class Member { public string Name; public Type Type; public Func<object, object> Get; public Action<object, object> Set; }

        // Public fields and read/write properties of plain data classes.
        static IEnumerable<Member> Members(Type t)
        {
            foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
                yield return new Member { Name = f.Name, Type = f.FieldType, Get = f.GetValue, Set = f.SetValue };
            foreach (var p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                if (p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0)
                    yield return new Member { Name = p.Name, Type = p.PropertyType, Get = p.GetValue, Set = p.SetValue };
        }
    }
}
