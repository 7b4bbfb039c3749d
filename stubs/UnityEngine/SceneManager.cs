// Stand-in for Unity's UnityEngine.SceneManagement: scenes are built by the host's builders (one Action per scene name).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    internal sealed class SceneRecord
    {
        public string name;
        public int handle;
        public bool implicitScene; // made for objects created before any scene was loaded
    }

    public struct Scene
    {
        internal readonly SceneRecord record;
        internal Scene(SceneRecord record) { this.record = record; }

        public string name => record?.name;
        public int handle => record?.handle ?? 0;
        public GameObject[] GetRootGameObjects()
        {
            var r = record;
            return FrameLoop.AllObjects().Where(g => g.transform.parent == null && g.sceneRecord == r).ToArray();
        }
        public int rootCount => GetRootGameObjects().Length;

        public static bool operator ==(Scene a, Scene b) => a.record == b.record;
        public static bool operator !=(Scene a, Scene b) => a.record != b.record;
        public override bool Equals(object o) => o is Scene s && s.record == record;
        public override int GetHashCode() => record?.GetHashCode() ?? 0;
    }

    public static class SceneManager
    {
        // Filled by the host: one builder per scene name; a builder creates the scene's root objects.
        public static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;

        static readonly List<SceneRecord> loaded = new List<SceneRecord>();
        static SceneRecord active, building;
        static int nextHandle;
        internal static SceneRecord DontDestroyScene = new SceneRecord { name = "DontDestroyOnLoad" };

        public static Scene GetActiveScene() => new Scene(active ?? Default());
        // The loaded scenes (like Unity, not the DontDestroyOnLoad one).
        public static Scene[] GetAllScenes() => loaded.Select(s => new Scene(s)).ToArray();

        // New root objects go to the scene being built, else to the active scene.
        internal static SceneRecord SceneForNewObject() => building ?? active ?? Default();

        static SceneRecord Default()
        {
            var s = new SceneRecord { name = "Untitled", handle = ++nextHandle, implicitScene = true };
            loaded.Add(s);
            active = s;
            return s;
        }

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        /// <summary>
        /// The builder runs and sceneLoaded fires inside this call, whereas Unity finishes
        /// LoadScene only at the next frame.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (!Builders.TryGetValue(sceneName, out var builder))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: no builder for it.");
                return;
            }
            if (mode == LoadSceneMode.Single)
                foreach (var s in loaded.ToList()) Unload(s);
            var record = new SceneRecord { name = sceneName, handle = ++nextHandle };
            loaded.Add(record);
            var outer = building;
            building = record;
            try { builder(); }
            finally { building = outer; }
            // The first scene the host loads becomes the active one, even when it is loaded additively.
            if (active != null && active.implicitScene && new Scene(active).rootCount == 0) loaded.Remove(active);
            if (mode == LoadSceneMode.Single || active == null || active.implicitScene)
            {
                active = record;
                Time.timeSinceLevelLoad = 0f;
            }
            sceneLoaded?.Invoke(new Scene(record), mode);
        }

        /// <summary>
        /// The scene's roots are destroyed before this returns, whereas Unity's unload finishes
        /// over later frames.
        /// </summary>
        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            var s = loaded.FirstOrDefault(r => r.name == sceneName);
            if (s != null) Unload(s);
            return new AsyncOperation();
        }

        static void Unload(SceneRecord s)
        {
            foreach (var root in new Scene(s).GetRootGameObjects()) FrameLoop.DestroyNow(root);
            loaded.Remove(s);
            if (active == s) active = loaded.FirstOrDefault();
            sceneUnloaded?.Invoke(new Scene(s));
        }

        internal static void Reset()
        {
            Builders.Clear();
            loaded.Clear();
            active = building = null;
            sceneLoaded = null; sceneUnloaded = null;
            DontDestroyScene = new SceneRecord { name = "DontDestroyOnLoad" };
        }
    }
}
