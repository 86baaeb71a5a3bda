// Stand-in for UnityEngine.SceneManagement (Unity engine, not available here): scenes are builders that
// the host registers by name; loading one runs its builder as Engine.Build.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement;

public enum LoadSceneMode { Single, Additive }

public struct Scene : IEquatable<Scene>
{
    internal int m_Handle;
    internal string m_Name;
    public string name => m_Name;
    /// <summary>
    /// An unloaded or default scene gives an empty array here, unlike Unity, which throws an
    /// ArgumentException for a scene that is not loaded.
    /// </summary>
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
    static readonly List<(string name, LoadSceneMode mode)> s_Pending = new List<(string, LoadSceneMode)>();
    static int s_NextHandle = 1;
    static Scene s_Active, s_Building, s_DontDestroy;

    public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
    public static event UnityAction<Scene> sceneUnloaded;

    // Host side: registers the code that builds a scene's objects, under the name the game loads it by
    // (the order of registration gives the build indices).
    public static void RegisterScene(string name, Action build)
    {
        if (!s_Builders.ContainsKey(name)) s_Order.Add(name);
        s_Builders[name] = build;
    }
    internal static Scene DontDestroyOnLoadScene => s_DontDestroy.m_Handle != 0 ? s_DontDestroy : (s_DontDestroy = new Scene { m_Handle = -1, m_Name = "DontDestroyOnLoad" });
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

    // Loading happens at the end of the current frame, as in Unity; outside a frame it happens at once.
    public static void LoadScene(string name) => LoadScene(name, LoadSceneMode.Single);
    public static void LoadScene(string name, LoadSceneMode mode)
    {
        if (name == null || !s_Builders.ContainsKey(name))
        {
            Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings.");
            return;
        }
        s_Pending.Add((name, mode));
        if (!Engine.IsInStep) ProcessPending();
    }

    internal static void ProcessPending()
    {
        while (s_Pending.Count > 0)
        {
            var (name, mode) = s_Pending[0];
            s_Pending.RemoveAt(0);
            Load(name, mode);
        }
    }

    static void Load(string name, LoadSceneMode mode)
    {
        if (mode == LoadSceneMode.Single)
            foreach (var s in s_Loaded.ToArray()) Unload(s);
        var scene = NewScene(name);
        s_Loaded.Add(scene);
        if (mode == LoadSceneMode.Single || s_Active.m_Handle == 0) s_Active = scene;
        var prev = s_Building;
        s_Building = scene;
        try { Engine.Build(s_Builders[name]); }
        finally { s_Building = prev; }
        Time.MarkLevelLoad();
        sceneLoaded?.Invoke(scene, mode);
    }

    // Destroys the scene's objects now (everything but DontDestroyOnLoad ones).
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
