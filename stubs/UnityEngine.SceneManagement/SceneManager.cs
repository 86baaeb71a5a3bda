// Stand-in for UnityEngine.SceneManagement (Unity engine, not available here): scenes are builders the host registers.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene : IEquatable<Scene>
    {
        internal int m_Handle;
        internal string m_Name;
        public string name => m_Name;
        public int handle => m_Handle;
        public string path => m_Name == null ? "" : "Assets/Scenes/" + m_Name + ".unity";
        public int buildIndex => SceneManager.BuildIndex(m_Name);
        public bool isLoaded => SceneManager.IsLoaded(this);
        public int rootCount => GetRootGameObjects().Length;
        public bool IsValid() => m_Handle != 0;
        public GameObject[] GetRootGameObjects()
        {
            var l = new List<GameObject>();
            foreach (var go in Engine.s_GameObjects)
                if (!go.m_Destroyed && !go.m_IsAsset && go.transform.m_Parent == null && go.m_Scene.m_Handle == m_Handle) l.Add(go);
            return l.ToArray();
        }
        public static bool operator ==(Scene a, Scene b) => a.m_Handle == b.m_Handle;
        public static bool operator !=(Scene a, Scene b) => a.m_Handle != b.m_Handle;
        public bool Equals(Scene o) => m_Handle == o.m_Handle;
        public override bool Equals(object o) => o is Scene s && Equals(s);
        public override int GetHashCode() => m_Handle;
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();
        static readonly List<string> s_Order = new List<string>();
        static readonly List<Scene> s_Loaded = new List<Scene>();
        static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> s_Pending = new List<(string, LoadSceneMode, AsyncOperation)>();
        static int s_NextHandle = 1;
        static Scene s_Active, s_Building, s_DontDestroy;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        public static int sceneCount => s_Loaded.Count;
        public static int sceneCountInBuildSettings => s_Order.Count;

        // Host side: registers the code that builds a scene's objects, under the name the game loads it by.
        public static void RegisterScene(string name, Action build)
        {
            if (!s_Builders.ContainsKey(name)) s_Order.Add(name);
            s_Builders[name] = build;
        }
        public static bool IsRegistered(string name) => name != null && s_Builders.ContainsKey(name);

        internal static int BuildIndex(string name) => name == null ? -1 : s_Order.IndexOf(name);
        internal static bool IsLoaded(Scene s) => s_Loaded.Contains(s);
        internal static Scene DontDestroyOnLoadScene
        {
            get { if (s_DontDestroy.m_Handle == 0) s_DontDestroy = new Scene { m_Handle = -1, m_Name = "DontDestroyOnLoad" }; return s_DontDestroy; }
        }
        internal static Scene SceneForNewObjects
        {
            get
            {
                if (s_Building.m_Handle != 0) return s_Building;
                if (s_Active.m_Handle == 0) { s_Active = NewScene("Untitled"); s_Loaded.Add(s_Active); }
                return s_Active;
            }
        }
        static Scene NewScene(string name) => new Scene { m_Handle = s_NextHandle++, m_Name = name };

        public static Scene GetActiveScene() => SceneForNewObjects;
        public static bool SetActiveScene(Scene s)
        {
            if (!s_Loaded.Contains(s)) return false;
            var old = s_Active;
            s_Active = s;
            activeSceneChanged?.Invoke(old, s);
            return true;
        }
        public static Scene GetSceneAt(int i) => s_Loaded[i];
        public static Scene GetSceneByName(string name) => s_Loaded.Find(s => s.m_Name == name);
        public static Scene GetSceneByBuildIndex(int i) => i >= 0 && i < s_Order.Count ? GetSceneByName(s_Order[i]) : default;

        public static void LoadScene(string name) => LoadScene(name, LoadSceneMode.Single);
        public static void LoadScene(int buildIndex) => LoadScene(s_Order[buildIndex], LoadSceneMode.Single);
        public static void LoadScene(string name, LoadSceneMode mode) => Request(name, mode, null);
        public static AsyncOperation LoadSceneAsync(string name) => LoadSceneAsync(name, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(int buildIndex) => LoadSceneAsync(s_Order[buildIndex], LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            if (!Request(name, mode, op)) return null;
            return op;
        }
        public static AsyncOperation UnloadSceneAsync(string name)
        {
            var s = GetSceneByName(name);
            var op = new AsyncOperation();
            if (s.IsValid()) Unload(s);
            op.Complete();
            return op;
        }
        public static AsyncOperation UnloadSceneAsync(Scene s) => UnloadSceneAsync(s.name);

        // Loading happens at the end of the current frame (as in Unity); outside a frame it happens at once.
        static bool Request(string name, LoadSceneMode mode, AsyncOperation op)
        {
            if (!IsRegistered(name))
            {
                Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings.");
                return false;
            }
            s_Pending.Add((name, mode, op));
            if (!Engine.IsInStep) ProcessPending();
            return true;
        }

        internal static void ProcessPending()
        {
            while (s_Pending.Count > 0)
            {
                var (name, mode, op) = s_Pending[0];
                s_Pending.RemoveAt(0);
                Load(name, mode);
                op?.Complete();
            }
        }

        static void Load(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (var s in s_Loaded.ToArray()) Unload(s);
            }
            var scene = NewScene(name);
            s_Loaded.Add(scene);
            var old = s_Active;
            if (mode == LoadSceneMode.Single || s_Active.m_Handle == 0) s_Active = scene;
            var prevBuilding = s_Building;
            s_Building = scene;
            try { Engine.Build(s_Builders[name]); }
            finally { s_Building = prevBuilding; }
            Time.MarkLevelLoad();
            if (old != s_Active) activeSceneChanged?.Invoke(old, s_Active);
            sceneLoaded?.Invoke(scene, mode);
        }

        static void Unload(Scene s)
        {
            foreach (var go in s.GetRootGameObjects()) Engine.DestroyNow(go);
            Engine.FlushDestroyQueue();
            s_Loaded.Remove(s);
            if (s_Active == s) s_Active = default;
            sceneUnloaded?.Invoke(s);
        }

        internal static void ResetState()
        {
            s_Loaded.Clear();
            s_Pending.Clear();
            s_Active = s_Building = default;
        }
    }
}
