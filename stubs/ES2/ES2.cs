// Stand-in for Easy Save 2 (ES2): one JSON file per name in Application.persistentDataPath, holding tag -> value.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

// Paths are "name?tag=x" (a tag inside the file "name") or a plain "name" (the file itself; Save/Load
// then use the file's default tag). A name may hold folders or be absolute.
public static class ES2
{
    const string DefaultTag = "";
    internal static readonly JsonSerializerOptions Options = new JsonSerializerOptions
    {
        NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals,
        IncludeFields = true,
    };

    public static bool Exists(string path)
    {
        var (file, tag) = Split(path);
        if (tag == null) return File.Exists(file);
        var data = Read(file);
        return data != null && data.ContainsKey(tag);
    }

    public static void Save<T>(T data, string path)
    {
        var (file, tag) = Split(path);
        var obj = Read(file) ?? new JsonObject();
        obj[tag ?? DefaultTag] = JsonSerializer.SerializeToNode(data, Options);
        Write(file, obj);
    }

    public static T Load<T>(string path)
    {
        var (file, tag) = Split(path);
        var obj = Read(file);
        if (obj == null) throw new FileNotFoundException("ES2: no saved file " + path, file);
        if (!obj.TryGetPropertyValue(tag ?? DefaultTag, out var node)) throw new KeyNotFoundException("ES2: no tag in " + path);
        return node == null ? default(T) : node.Deserialize<T>(Options);
    }

    // Without a tag the whole file goes; with one only that tag.
    public static void Delete(string path)
    {
        var (file, tag) = Split(path);
        if (tag == null) { if (File.Exists(file)) File.Delete(file); return; }
        var obj = Read(file);
        if (obj != null && obj.Remove(tag)) Write(file, obj);
    }

    public static string[] GetTags(string path)
    {
        var obj = Read(Split(path).file);
        return obj == null ? new string[0] : obj.Select(p => p.Key).ToArray();
    }

    public static ES2Data LoadAll(string path)
    {
        var (file, _) = Split(path);
        var obj = Read(file);
        if (obj == null) throw new FileNotFoundException("ES2: no saved file " + path, file);
        return new ES2Data(obj);
    }

    static (string file, string tag) Split(string path)
    {
        string name = path, tag = null;
        int q = path.IndexOf('?');
        if (q >= 0)
        {
            name = path.Substring(0, q);
            foreach (var part in path.Substring(q + 1).Split('&'))
                if (part.StartsWith("tag=")) tag = Uri.UnescapeDataString(part.Substring(4));
        }
        return (Path.Combine(UnityEngine.Application.persistentDataPath, name), tag);
    }

    static JsonObject Read(string file)
    {
        if (!File.Exists(file)) return null;
        var text = File.ReadAllText(file);
        return string.IsNullOrWhiteSpace(text) ? new JsonObject() : JsonNode.Parse(text).AsObject();
    }

    static void Write(string file, JsonObject obj)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        var tmp = file + ".tmp";
        File.WriteAllText(tmp, obj.ToJsonString(new JsonSerializerOptions { WriteIndented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
        File.Move(tmp, file, true);
    }
}

// Every tag of one file, as read by ES2.LoadAll.
public class ES2Data
{
    readonly JsonObject obj;
    internal ES2Data(JsonObject obj) { this.obj = obj; }

    public string[] GetTags() => obj.Select(p => p.Key).ToArray();
}

// Only held in fields by the game; no options are read.
public class ES2Settings
{
}
