// The host's part of the Unity stand-in: what the engine itself would do around the game's scripts.
// It keeps the scene's objects, steps frames on a stand-in clock (Start, FixedUpdate with a simple
// physics step, Update, coroutines, LateUpdate, destruction), and loads scenes: objects marked
// DontDestroyOnLoad stay, the rest go, and the builder the host registered for the scene's name
// makes the new scene's objects. Engine scenes are not written: a host (the example, a test)
// registers a builder per scene name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineHost
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static int building;
        internal static readonly List<Behaviour> pendingAwake = new List<Behaviour>();
        static string pendingScene;

        /// <summary>Seconds of game time one frame takes.</summary>
        const float frameTime = 0.02f;
        /// <summary>Every exception a script threw; Unity logs them and goes on.</summary>
        public static readonly List<Exception> exceptions = new List<Exception>();
        /// <summary>Everything the game wrote to Unity's log.</summary>
        public static readonly List<string> log = new List<string>();

        internal static void Register(GameObject go) { objects.Add(go); }
        internal static IEnumerable<GameObject> AllObjects() => objects.Where(o => !o.m_Destroyed).ToList();

        /// <summary>Forget everything: a fresh engine with empty PlayerPrefs.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects) { go.m_Destroyed = true; foreach (Component c in go.m_Components) c.m_Destroyed = true; }
            objects.Clear(); destroyQueue.Clear(); pendingAwake.Clear(); scenes.Clear();
            exceptions.Clear(); log.Clear();
            pendingScene = null; building = 0;
            PlayerPrefs.DeleteAll();
            Time.Reset(); Input.Reset(); Application.Reset(); Physics.Reset(); AndroidDevice.startedActivities.Clear();
            SceneManagement.SceneManager.activeName = "";
        }

        /// <summary>Builds objects the way a loaded scene holds them: Awake and OnEnable run once all are made and wired.</summary>
        public static void Build(Action build)
        {
            building++;
            try { build(); }
            finally { building--; }
            if (building > 0) return;
            var pending = pendingAwake.ToList();
            pendingAwake.Clear();
            foreach (Behaviour b in pending) Lifecycle.Wake(b);
        }

        public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

        internal static void RequestScene(string name)
        {
            pendingScene = name;
            if (!inFrame) LoadPendingScene();
        }

        static void LoadPendingScene()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject go in AllObjects().Where(g => g.transform.parent == null && !g.m_KeepOnLoad))
                DestroyNow(go);
            objects.RemoveAll(o => o.m_Destroyed);
            SceneManagement.SceneManager.activeName = name;
            if (scenes.TryGetValue(name, out Action builder)) { Build(builder); SceneManagement.SceneManager.Loaded(); }
            else Debug.LogError("Scene '" + name + "' couldn't be loaded: the host has no builder for it");
        }

        static bool inFrame;

        /// <summary>One frame, as Unity runs it.</summary>
        public static void Step()
        {
            inFrame = true;
            Time.Advance(frameTime);
            foreach (Behaviour b in Behaviours())
                if (!b.m_Started && b.isActiveAndEnabled) { b.m_Started = true; Lifecycle.Call(b, "Start"); }
            foreach (Behaviour b in Behaviours()) if (b.m_Started && b.isActiveAndEnabled) Lifecycle.Call(b, "FixedUpdate");
            Physics.Simulate(Time.deltaTime);
            foreach (Behaviour b in Behaviours()) if (b.m_Started && b.isActiveAndEnabled) Lifecycle.Call(b, "Update");
            foreach (MonoBehaviour b in Behaviours().OfType<MonoBehaviour>())
            {
                b.m_Coroutines.RemoveAll(c => c.done);
                if (!b.gameObject.activeInHierarchy || b.m_Destroyed) continue;
                foreach (Coroutine c in b.m_Coroutines.ToList()) if (c.Ready) c.Step();
            }
            foreach (Behaviour b in Behaviours()) if (b.m_Started && b.isActiveAndEnabled) Lifecycle.Call(b, "LateUpdate");
            foreach (var d in destroyQueue.Where(d => d.at <= Time.time).ToList())
            {
                destroyQueue.Remove(d);
                DestroyNow(d.obj);
            }
            objects.RemoveAll(o => o.m_Destroyed);
            Input.EndFrame();
            inFrame = false;
            if (pendingScene != null) LoadPendingScene();
        }

        public static void Frames(int n) { for (int i = 0; i < n; i++) Step(); }
        /// <summary>Steps frames until this much game time (seconds) has gone by.</summary>
        public static void Seconds(float s) { float end = Time.time + s; while (Time.time < end - 1e-4f) Step(); }

        /// <summary>The application is sent to the background or comes back (OnApplicationPause), or quits.</summary>
        public static void Pause(bool paused) { foreach (Behaviour b in Behaviours()) if (b.isActiveAndEnabled) Lifecycle.Call(b, "OnApplicationPause", paused); }
        public static void Quit() { foreach (Behaviour b in Behaviours()) Lifecycle.Call(b, "OnApplicationQuit"); }

        static List<Behaviour> Behaviours() => objects.Where(o => !o.m_Destroyed).SelectMany(o => o.m_Components.OfType<Behaviour>()).Where(b => !b.m_Destroyed).ToList();

        internal static void ScheduleDestroy(Object o, float t)
        {
            if (t <= 0 && !inFrame) { DestroyNow(o); return; }
            destroyQueue.Add((o, Time.time + t));
        }

        internal static void DestroyNow(Object o)
        {
            if (o.m_Destroyed) return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy) Lifecycle.Deactivate(go);
                foreach (Transform child in go.transform.m_Children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.m_Components.ToList()) DestroyComponent(c);
                go.transform.m_Parent?.m_Children.Remove(go.transform);
                go.m_Destroyed = true;
            }
            else if (o is Component c)
            {
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                if (c is Behaviour b && b.m_Enabled && b.gameObject.activeInHierarchy) Lifecycle.Disable(b);
                DestroyComponent(c);
                c.gameObject.m_Components.Remove(c);
            }
            else o.m_Destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb) { mb.StopAllCoroutines(); if (mb.m_Awoken) Lifecycle.Call(mb, "OnDestroy"); }
            c.m_Destroyed = true;
        }
    }
}
