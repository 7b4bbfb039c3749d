// Stand-in for SimpleJSON (JSON.Parse / JSONNode tree) over System.Text.Json: a missing key gives a node that == null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON) => JSONNode.Parse(aJSON);
    }

    public abstract class JSONNode
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        // True for a missing key (or index) and for a JSON null: such a node == null.
        public virtual bool IsNull => false;

        public virtual JSONNode this[string aKey] { get => new JSONMissing(); set => throw new InvalidOperationException("not a JSON object"); }
        public virtual JSONNode this[int aIndex] { get => new JSONMissing(); set => throw new InvalidOperationException("not a JSON array"); }
        public virtual string Value { get => ""; set => throw new InvalidOperationException("not a JSON value"); }
        public virtual int Count => 0;
        public virtual IEnumerable<JSONNode> Childs { get { yield break; } }

        public virtual int AsInt => int.TryParse(Value, NumberStyles.Integer, Inv, out var v) ? v
            : double.TryParse(Value, NumberStyles.Float, Inv, out var d) ? (int)d : 0;
        public virtual float AsFloat => float.TryParse(Value, NumberStyles.Float, Inv, out var v) ? v : 0f;
        /// <summary>
        /// Numeric text counts by its value here, so "0" gives false; SimpleJSON instead gives true
        /// for any non-empty text that bool.TryParse rejects.
        /// </summary>
        public virtual bool AsBool => bool.TryParse(Value, out var v) ? v
            : double.TryParse(Value, NumberStyles.Float, Inv, out var d) ? d != 0 : !string.IsNullOrEmpty(Value);
        public JSONArray AsArray => this as JSONArray;
        public JSONClass AsObject => this as JSONClass;

        public override string ToString()
        {
            var sb = new StringBuilder();
            Write(sb);
            return sb.ToString();
        }

        internal abstract void Write(StringBuilder sb);

        internal static void WriteString(StringBuilder sb, string s)
            => sb.Append(JsonSerializer.Serialize(s, new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));

        public static implicit operator string(JSONNode d) => d == null ? null : d.Value;
        public static implicit operator JSONNode(string s) => s == null ? null : new JSONData(s);

        static bool NullLike(object o) => o is null || (o is JSONNode n && n.IsNull);
        public static bool operator ==(JSONNode a, object b)
            => (NullLike(a) && b is null) || (a is null && NullLike(b)) || ReferenceEquals(a, b);
        public static bool operator !=(JSONNode a, object b) => !(a == b);
        public override bool Equals(object obj) => obj is null ? IsNull : ReferenceEquals(this, obj);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        // Empty or blank text gives null, like the original.
        public static JSONNode Parse(string aJSON)
        {
            if (string.IsNullOrWhiteSpace(aJSON)) return null;
            var options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
            using (var doc = JsonDocument.Parse(aJSON, options))
                return From(doc.RootElement);
        }

        static JSONNode From(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var obj = new JSONClass();
                    foreach (var p in e.EnumerateObject()) obj[p.Name] = From(p.Value);
                    return obj;
                case JsonValueKind.Array:
                    var arr = new JSONArray();
                    foreach (var item in e.EnumerateArray()) arr.Add(From(item));
                    return arr;
                case JsonValueKind.String: return new JSONData(e.GetString());
                case JsonValueKind.Number: return new JSONData(e.GetRawText(), JSONData.Kind.Number);
                case JsonValueKind.True: return new JSONData(true);
                case JsonValueKind.False: return new JSONData(false);
                default: return new JSONNull();
            }
        }
    }

    // A JSON object; keys keep their file order.
    public class JSONClass : JSONNode, IEnumerable<KeyValuePair<string, JSONNode>>
    {
        readonly OrderedDictionary<string, JSONNode> dict = new OrderedDictionary<string, JSONNode>();

        public override JSONNode this[string aKey]
        {
            get => aKey != null && dict.TryGetValue(aKey, out var v) ? v : new JSONMissing();
            set => dict[aKey] = value ?? new JSONNull();
        }
        public override JSONNode this[int aIndex]
        {
            get => aIndex >= 0 && aIndex < dict.Count ? dict.GetAt(aIndex).Value : new JSONMissing();
            // An index outside the keys throws here through OrderedDictionary.SetAt, while
            // SimpleJSON ignores it.
            set => dict.SetAt(aIndex, value ?? new JSONNull());
        }
        public override int Count => dict.Count;
        public override IEnumerable<JSONNode> Childs => dict.Values;
        public List<string> keys => new List<string>(dict.Keys);

        public IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator() => dict.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        internal override void Write(StringBuilder sb)
        {
            sb.Append('{');
            bool first = true;
            foreach (var p in dict)
            {
                if (!first) sb.Append(',');
                first = false;
                WriteString(sb, p.Key);
                sb.Append(':');
                p.Value.Write(sb);
            }
            sb.Append('}');
        }
    }

    public class JSONArray : JSONNode, IEnumerable<JSONNode>
    {
        readonly List<JSONNode> list = new List<JSONNode>();

        public override JSONNode this[int aIndex]
        {
            get => aIndex >= 0 && aIndex < list.Count ? list[aIndex] : new JSONMissing();
            set { if (aIndex < 0 || aIndex >= list.Count) list.Add(value ?? new JSONNull()); else list[aIndex] = value ?? new JSONNull(); }
        }
        public override int Count => list.Count;
        public override IEnumerable<JSONNode> Childs => list;

        public void Add(JSONNode aItem) => list.Add(aItem ?? new JSONNull());

        public IEnumerator<JSONNode> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        internal override void Write(StringBuilder sb)
        {
            sb.Append('[');
            for (int i = 0; i < list.Count; i++)
            {
                if (i > 0) sb.Append(',');
                list[i].Write(sb);
            }
            sb.Append(']');
        }
    }

    // A string, number or bool value, kept as text like the original.
    public class JSONData : JSONNode
    {
        public enum Kind { String, Number, Bool }
        string data;
        Kind kind;

        public JSONData(string aData) { data = aData ?? ""; kind = Kind.String; }
        public JSONData(float aData) : this(aData.ToString("R", CultureInfo.InvariantCulture), Kind.Number) { }
        public JSONData(bool aData) : this(aData ? "true" : "false", Kind.Bool) { }
        internal JSONData(string text, Kind kind) { data = text; this.kind = kind; }

        public override string Value { get => data; set { data = value ?? ""; kind = Kind.String; } }

        internal override void Write(StringBuilder sb)
        {
            if (kind == Kind.String) WriteString(sb, data);
            else sb.Append(data);
        }
    }

    // A JSON null: == null, Value "".
    public class JSONNull : JSONNode
    {
        public override bool IsNull => true;
        internal override void Write(StringBuilder sb) => sb.Append("null");
    }

    // What a missing key or index gives: == null, AsInt 0, AsBool false, string null; its own keys are missing too.
    public class JSONMissing : JSONNode
    {
        /// <summary>
        /// Unlike SimpleJSON's lazy node, this node throws when a key or index is assigned on it,
        /// rather than creating an object or array in its parent.
        /// </summary>
        public override bool IsNull => true;
        internal override void Write(StringBuilder sb) => sb.Append("null");
    }
}
