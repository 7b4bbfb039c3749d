// Stand-in for Unity's UnityEngine.Resources and TextAsset: text files read from <app folder>/Resources/<path>.json|.txt.
using System;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset() { }
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
        public override string ToString() => text;
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            var root = Path.Combine(AppContext.BaseDirectory, "Resources");
            foreach (var ext in new[] { ".json", ".txt", ".bytes", "" })
            {
                var file = Path.Combine(root, path + ext);
                // Always a TextAsset here; Unity's Load also returns prefabs, textures and other
                // assets.
                if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            }
            return null;
        }
    }
}
