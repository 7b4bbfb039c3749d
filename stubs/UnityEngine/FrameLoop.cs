// Stand-in for Unity's player loop: the host and the tests drive frames; runs messages, coroutines, Invoke and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class FrameLoop
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        static readonly List<(Object obj, float time)> toDestroy = new List<(Object, float)>();
        static float fixedAccumulator;

        class InvokeCall { public MonoBehaviour owner; public string name; public float time; public float repeat; }

        // Runs once per frame, after Update and the coroutines (UniRx, LeanTween, ... hook here).
        public static event Action Updated;
        // Persistent hook for libraries with static state: called at the start of Reset and never cleared.
        public static event Action Resetting;
        // Exceptions thrown by messages, coroutines and Invoke calls (Unity logs them and carries on).
        public static readonly List<Exception> Errors = new List<Exception>();

        internal static GameObject[] AllObjects() => objects.Where(g => !g.destroyed && !g.transform.root.gameObject.isAsset).ToArray();

        // Turns a new object into a prefab asset: outside every scene, never active, never sent messages;
        // Instantiate gives an active copy (if the prefab's activeSelf is set). Mark it before adding components.
        public static GameObject MakePrefab(GameObject go)
        {
            if (go.activeInHierarchy) DeactivateForAsset(go);
            go.isAsset = true;
            return go;
        }
        static void DeactivateForAsset(GameObject go)
        {
            foreach (var g in Subtree(go).Where(x => x.activeInHierarchy).ToList())
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToArray()) { Disable(mb); StopCoroutines(mb, c => true); }
        }

        public static void Frame(float deltaTime)
        {
            Time.unscaledDeltaTime = deltaTime;
            Time.unscaledTime += deltaTime;
            // Real time moves only by the deltas passed to Frame, unlike Unity, which reads the
            // wall clock.
            Time.realtimeSinceStartup += deltaTime;
            // The whole deltaTime is used, unlike Unity, which caps Time.deltaTime at
            // Time.maximumDeltaTime, so one long frame here advances time by all of it.
            float scaled = deltaTime * Time.timeScale;
            Time.deltaTime = scaled;
            Time.time += scaled;
            Time.timeSinceLevelLoad += scaled;

            RunStarts();

            fixedAccumulator += scaled;
            if (Time.timeScale > 0 && Time.fixedDeltaTime > 0)
            {
                // Every whole fixed step in the accumulator runs in this frame with no limit,
                // unlike Unity, which stops adding fixed steps at Time.maximumDeltaTime; for
                // example, Frame(1f) with fixedDeltaTime 0.02 runs FixedUpdate fifty times.
                while (fixedAccumulator >= Time.fixedDeltaTime - 1e-5f)
                {
                    fixedAccumulator -= Time.fixedDeltaTime;
                    Time.deltaTime = Time.fixedDeltaTime;
                    Time.inFixedTimeStep = true;
                    Broadcast("FixedUpdate");
                    RunCoroutines(Coroutine.Wait.Fixed);
                    Time.inFixedTimeStep = false;
                    Time.fixedTime += Time.fixedDeltaTime;
                }
            }
            else fixedAccumulator = 0;
            Time.deltaTime = scaled;

            Broadcast("Update");
            RunCoroutines(Coroutine.Wait.Frame);
            RunInvokes();
            Safe(Updated);
            Broadcast("LateUpdate");
            RunCoroutines(Coroutine.Wait.EndOfFrame);
            RunDestroys();
            Time.frameCount++;
        }

        // Runs frames of `step` seconds until `seconds` of unscaled time have passed.
        public static void Run(float seconds, float step = 0.02f)
        {
            for (float t = 0; t < seconds - 1e-6f; t += step) Frame(Math.Min(step, seconds - t));
        }

        public static void Reset()
        {
            Safe(Resetting);
            foreach (var go in objects) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); toDestroy.Clear();
            Errors.Clear();
            Updated = null;
            fixedAccumulator = 0;
            Time.Reset();
            SceneManager.Reset();
            Screen.Reset();
            Random.Reset();
        }

        internal static void Report(Exception e)
        {
            Errors.Add(e);
            Debug.LogException(e);
        }

        static void Safe(Action a)
        {
            if (a == null) return;
            foreach (Action d in a.GetInvocationList())
                try { d(); } catch (Exception e) { Report(e); }
        }

        // ---- objects and messages ----
        internal static void Register(GameObject go) => objects.Add(go);

        static bool Live(MonoBehaviour mb) => !mb.destroyed && mb.gameObject != null && !mb.gameObject.destroyed;

        static void Broadcast(string message)
        {
            foreach (var mb in behaviours.ToArray())
                if (mb.started && Live(mb) && mb.isActiveAndEnabled && Messages.Has(mb, message))
                    Messages.Call(mb, message, Array.Empty<object>());
        }

        static void RunStarts()
        {
            foreach (var mb in behaviours.ToArray())
                if (!mb.started && Live(mb) && mb.isActiveAndEnabled) CallStart(mb);
        }

        static void CallStart(MonoBehaviour mb)
        {
            mb.started = true;
            var result = Messages.Call(mb, "Start", Array.Empty<object>());
            if (result is IEnumerator e) StartCoroutine(mb, e);
        }

        internal static void Added(MonoBehaviour mb)
        {
            behaviours.Add(mb);
            SerializedFields.Fill(mb);
            if (mb.gameObject.activeInHierarchy) Activate(mb);
        }

        static void Activate(MonoBehaviour mb)
        {
            if (!Live(mb) || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken) { mb.awoken = true; Messages.Call(mb, "Awake", Array.Empty<object>()); }
            if (Live(mb) && mb.enabled && !mb.onEnableCalled && mb.gameObject.activeInHierarchy)
            {
                mb.onEnableCalled = true;
                Messages.Call(mb, "OnEnable", Array.Empty<object>());
            }
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.onEnableCalled) return;
            mb.onEnableCalled = false;
            Messages.Call(mb, "OnDisable", Array.Empty<object>());
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (!mb.gameObject.activeInHierarchy) return;
            if (mb.enabled) Activate(mb); else Disable(mb);
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            foreach (var g in Subtree(go))
            {
                if (g.activeInHierarchy != nowActive) continue;
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (nowActive) Activate(mb);
                    else { Disable(mb); StopCoroutines(mb, c => true); }
                }
            }
        }

        static List<GameObject> Subtree(GameObject go)
        {
            var list = new List<GameObject> { go };
            for (int i = 0; i < list.Count; i++)
                foreach (Transform c in list[i].transform) list.Add(c.gameObject);
            return list;
        }

        // ---- destroy ----
        internal static void QueueDestroy(Object obj, float t) => toDestroy.Add((obj, Time.time + t));

        static void RunDestroys()
        {
            var due = toDestroy.Where(d => d.time <= Time.time).ToList();
            toDestroy.RemoveAll(d => d.time <= Time.time);
            foreach (var d in due) DestroyNow(d.obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                var all = Subtree(go);
                foreach (var g in all.Where(x => x.activeInHierarchy).ToList())
                    foreach (var mb in g.components.OfType<MonoBehaviour>().ToArray()) Disable(mb);
                foreach (var g in all)
                    foreach (var mb in g.components.OfType<MonoBehaviour>().ToArray())
                        if (mb.awoken && !mb.destroyed) Messages.Call(mb, "OnDestroy", Array.Empty<object>());
                go.transform.parent?.children.Remove(go.transform);
                foreach (var g in all)
                {
                    foreach (var c in g.components) { c.destroyed = true; Forget(c); }
                    g.destroyed = true;
                    objects.Remove(g);
                }
            }
            else if (obj is Transform)
                Debug.LogError("Can't destroy Transform component; destroy the GameObject instead.");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    if (c.gameObject.activeInHierarchy) Disable(mb);
                    if (mb.awoken) Messages.Call(mb, "OnDestroy", Array.Empty<object>());
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                Forget(c);
            }
            else obj.destroyed = true;
        }

        static void Forget(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            behaviours.Remove(mb);
            StopCoroutines(mb, x => true);
            invokes.RemoveAll(i => i.owner == mb);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName = null)
        {
            if (routine == null) return null;
            if (!Live(owner) || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(owner, routine) { methodName = methodName };
            coroutines.Add(c);
            c.Step();
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (var c in coroutines.Where(c => c.owner == owner && !c.done && match(c)).ToList())
                c.done = true;
            coroutines.RemoveAll(c => c.done && c.owner == owner);
        }

        static void RunCoroutines(Coroutine.Wait phase)
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.done || !Live(c.owner) || !c.owner.gameObject.activeInHierarchy) continue;
                bool ready;
                switch (c.wait)
                {
                    case Coroutine.Wait.Frame: ready = phase == Coroutine.Wait.Frame && c.stepFrame != Time.frameCount; break;
                    case Coroutine.Wait.Seconds: ready = phase == Coroutine.Wait.Frame && c.stepFrame != Time.frameCount && Time.time >= c.until - 1e-5f; break;
                    case Coroutine.Wait.Inner: ready = phase == Coroutine.Wait.Frame && (c.inner == null || c.inner.done); break;
                    default: ready = c.wait == phase; break;
                }
                if (ready) c.Step();
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour owner, string name, float time, float repeat)
            => invokes.Add(new InvokeCall { owner = owner, name = name, time = Time.time + time, repeat = repeat });

        static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || Time.time < i.time - 1e-5f) continue;
                if (!Live(i.owner)) { invokes.Remove(i); continue; }
                if (i.repeat > 0) i.time += i.repeat; else invokes.Remove(i);
                Messages.Call(i.owner, i.name, Array.Empty<object>(), true);
            }
        }
    }
}
