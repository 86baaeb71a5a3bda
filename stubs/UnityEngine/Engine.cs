// Host side of the Unity engine stand-in (Unity engine, not available here): the frame loop, object
// registry and lifecycle calls that the real engine would run. The host (example/, tests) drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public static class Engine
{
    internal static readonly List<GameObject> s_GameObjects = new List<GameObject>();
    internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
    internal static readonly List<ScriptableObject> s_Scriptables = new List<ScriptableObject>();
    internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
    internal static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
    internal static readonly List<Object> s_DestroyQueue = new List<Object>();
    static readonly List<(Object obj, double time)> s_DelayedDestroys = new List<(Object, double)>();
    static readonly List<Exception> s_Exceptions = new List<Exception>();
    [ThreadStatic] internal static GameObject s_Constructing;
    static bool s_InStep;
    internal static int s_Defer;

    // Exceptions thrown by game code called from the engine (lifecycle, coroutines, invokes, UI events).
    // Unity logs them and goes on; so does this, and keeps them here for the host. Cleared by Reset.
    public static IReadOnlyList<Exception> Exceptions => s_Exceptions;
    // When true, such exceptions are rethrown to the host instead of only being logged.
    public static bool RethrowExceptions { get; set; }
    public static bool IsInStep => s_InStep;

    // Advances one frame by deltaTime seconds (unscaled); scaled time uses Time.timeScale.
    public static void Step(float deltaTime)
    {
        if (s_InStep) throw new InvalidOperationException("Engine.Step is not re-entrant.");
        s_InStep = true;
        try
        {
            Time.Advance(deltaTime);
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            RunStarts();
            Physics.StepTriggers();
            foreach (var mb in s_Behaviours.ToArray())
                if (mb.m_Started && Runs(mb)) Call(mb, Life(mb).Update);
            StepCoroutines(false);
            DG.Tweening.DOTween.Update(Time.deltaTime, Time.unscaledDeltaTime);
            foreach (var mb in s_Behaviours.ToArray())
                if (mb.m_Started && Runs(mb)) Call(mb, Life(mb).LateUpdate);
            StepInvokes();
            StepCoroutines(true);
            // Queued and due destroys are carried out here, after the end-of-frame coroutine pass,
            // so such coroutines still see objects destroyed earlier in the step; Unity destroys
            // them after the Update loop and before rendering, so before WaitForEndOfFrame
            // resumes.
            EndOfFrame();
        }
        finally { s_InStep = false; }
    }

    // Destroys every object now and returns the engine to its starting state.
    public static void Reset()
    {
        DG.Tweening.DOTween.KillAll();
        s_Coroutines.Clear();
        s_Invokes.Clear();
        s_Defer = 0;
        foreach (var go in s_GameObjects.ToArray())
            if (!go.m_Destroyed && go.transform.m_Parent == null) DestroyNow(go);
        foreach (var so in s_Scriptables.ToArray()) DestroyNow(so);
        s_GameObjects.Clear();
        s_Behaviours.Clear();
        s_Scriptables.Clear();
        s_DestroyQueue.Clear();
        s_DelayedDestroys.Clear();
        s_Coroutines.Clear();
        s_Invokes.Clear();
        s_Exceptions.Clear();
        s_InStep = false;
        SceneManager.ResetState();
        Time.ResetState();
        // Saved preferences are wiped on each reset, so nothing carries over between runs of the
        // host, unlike Unity, where PlayerPrefs persist across sessions.
        PlayerPrefs.DeleteAll();
        Input.ResetState();
        Application.ResetState();
        Screen.ResetState();
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
        Camera.ResetState();
        // The generator restarts from the fixed seed 0, so every run after a reset draws the same
        // numbers, unlike Unity, which seeds Random from an arbitrary value at startup.
        Random.InitState(0);
        EventSystems.EventSystem.ResetState();
        BC.GamingPlatforms.GamingPlatformManager.ResetState();
        Rewired.ReInput.Reset();
        Physics.ResetState();
    }

    // Runs code that builds objects (as a scene file would hold them) with Awake/OnEnable held back until
    // it returns, then wakes every object in the scene as Unity does after loading: components can be
    // added and their fields wired before any of them runs. SceneManager runs scene builders this way.
    public static void Build(Action build)
    {
        int assets = s_Scriptables.Count;
        s_Defer++;
        try { build(); }
        catch (Exception e) { Report(e); }
        finally { s_Defer--; }
        if (s_Defer != 0) return;
        // The assets built with the scene are loaded as Unity loads them: their serialized fields hear OnAfterDeserialize.
        for (int i = assets; i < s_Scriptables.Count; i++) Cloner.AfterDeserialize(s_Scriptables[i]);
        foreach (var go in s_GameObjects.ToArray())
            if (!go.m_Destroyed && go.transform.m_Parent == null && !go.m_IsAsset) Activate(go);
    }

    // A prefab: a GameObject that lives outside the scene (never active, never found, no lifecycle)
    // and serves as the original for Object.Instantiate.
    public static GameObject CreatePrefab(string name, params Type[] components)
    {
        var go = new GameObject(name) { m_IsAsset = true };
        foreach (var t in components) go.AddComponent(t);
        return go;
    }
    // Turns an existing root GameObject into a prefab (see CreatePrefab).
    public static GameObject MakePrefab(GameObject go)
    {
        bool was = go.activeInHierarchy;
        go.transform.SetParent(null, true);
        go.m_IsAsset = true;
        if (was) Deactivate(go);
        return go;
    }

    internal static Scene SceneForNewObjects => SceneManager.SceneForNewObjects;
    internal static bool IsAsset(GameObject go) => go.transform.root.gameObject.m_IsAsset;

    // ---- lifecycle ----
    internal sealed class LifeMethods { public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, OnApplicationQuit; }
    static readonly Dictionary<Type, LifeMethods> s_Life = new Dictionary<Type, LifeMethods>();

    internal static LifeMethods Life(object o)
    {
        var type = o.GetType();
        if (s_Life.TryGetValue(type, out var l)) return l;
        l = new LifeMethods
        {
            Awake = FindLifeMethod(type, "Awake"), OnEnable = FindLifeMethod(type, "OnEnable"), Start = FindLifeMethod(type, "Start"),
            Update = FindLifeMethod(type, "Update"), LateUpdate = FindLifeMethod(type, "LateUpdate"), OnDisable = FindLifeMethod(type, "OnDisable"),
            OnDestroy = FindLifeMethod(type, "OnDestroy"), OnApplicationQuit = FindLifeMethod(type, "OnApplicationQuit")
        };
        s_Life[type] = l;
        return l;
    }
    static MethodInfo FindLifeMethod(Type t, string name)
    {
        for (; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
        {
            var m = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m != null) return m;
        }
        return null;
    }
    internal static MethodInfo FindMethod(Type t, string name, bool withArg)
    {
        for (; t != null && t != typeof(object); t = t.BaseType)
            foreach (var m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (m.Name == name && m.GetParameters().Length == (withArg ? 1 : 0)) return m;
        return null;
    }

    internal static object Call(object target, MethodInfo m, object[] args = null)
    {
        if (m == null) return null;
        try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
        catch (Exception e) { Report(e); return null; }
    }
    internal static void CallByName(MonoBehaviour mb, string name) => Call(mb, FindMethod(mb.GetType(), name, false));
    // Hands an exception from game code to the log (and to the host if RethrowExceptions is set).
    public static void Report(Exception e)
    {
        s_Exceptions.Add(e);
        Debug.LogException(e);
        if (RethrowExceptions) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e).Throw();
    }

    internal static Component CreateComponent(Type type, GameObject go)
    {
        if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
            throw new ArgumentException($"Cannot add component of type {type}.");
        var prev = s_Constructing;
        s_Constructing = go;
        Component c;
        try { c = (Component)Activator.CreateInstance(type, true); }
        catch (TargetInvocationException e) { throw e.InnerException ?? e; }
        finally { s_Constructing = prev; }
        c.m_GameObject = go;
        if (c is MonoBehaviour mb) s_Behaviours.Add(mb);
        return c;
    }

    static bool Runs(MonoBehaviour mb) => !mb.m_Destroyed && mb.m_Enabled && mb.m_Awoken && mb.m_GameObject.activeInHierarchy;

    static void RunStarts()
    {
        for (int pass = 0; pass < 100; pass++)
        {
            bool any = false;
            foreach (var mb in s_Behaviours.ToArray())
            {
                if (mb.m_Started || !Runs(mb)) continue;
                mb.m_Started = true;
                any = true;
                var r = Call(mb, Life(mb).Start);
                if (r is IEnumerator e && Runs(mb)) StartCoroutine(mb, e);
            }
            if (!any) return;
        }
    }

    internal static void AwakeAndEnable(MonoBehaviour mb)
    {
        if (s_Defer > 0 || mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy) return;
        if (!mb.m_Awoken)
        {
            mb.m_Awoken = true;
            Call(mb, Life(mb).Awake);
            if (mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy) return;
        }
        if (mb.m_Enabled && !mb.m_EnabledState)
        {
            mb.m_EnabledState = true;
            Call(mb, Life(mb).OnEnable);
        }
    }
    internal static void Disable(MonoBehaviour mb)
    {
        if (!mb.m_EnabledState) return;
        mb.m_EnabledState = false;
        Call(mb, Life(mb).OnDisable);
    }
    internal static void Activate(GameObject go)
    {
        if (s_Defer > 0 || !go.activeInHierarchy) return;
        foreach (var c in go.m_Components.ToArray())
            if (c is MonoBehaviour mb && !mb.m_Destroyed && go.activeInHierarchy) AwakeAndEnable(mb);
        foreach (var child in go.transform.m_Children.ToArray())
            if (child.gameObject.m_ActiveSelf && go.activeInHierarchy) Activate(child.gameObject);
    }
    internal static void Deactivate(GameObject go)
    {
        foreach (var c in go.m_Components.ToArray())
            if (c is MonoBehaviour mb && !mb.m_Destroyed) { Disable(mb); StopCoroutines(mb); }
        foreach (var child in go.transform.m_Children.ToArray())
            if (child.gameObject.m_ActiveSelf) Deactivate(child.gameObject);
    }

    internal static void RegisterScriptable(ScriptableObject so)
    {
        s_Scriptables.Add(so);
        var l = Life(so);
        Call(so, l.Awake);
        Call(so, l.OnEnable);
    }

    // ---- destruction ----
    internal static void ScheduleDestroy(Object obj, double time) => s_DelayedDestroys.Add((obj, time));

    internal static void DestroyNow(Object obj)
    {
        if (obj is null || obj.m_Destroyed) return;
        switch (obj)
        {
            case GameObject go: DestroyGameObject(go); break;
            case Transform t: Debug.LogError($"Destroying the transform component is not permitted. Destroy the GameObject '{t.name}' instead."); break;
            case Component c: DestroyComponent(c); break;
            case ScriptableObject so:
                Call(so, Life(so).OnDisable);
                Call(so, Life(so).OnDestroy);
                so.m_Destroyed = true;
                s_Scriptables.Remove(so);
                break;
            default: obj.m_Destroyed = true; break;
        }
    }
    static void Collect(GameObject go, List<GameObject> all)
    {
        all.Add(go);
        foreach (var c in go.transform.m_Children) Collect(c.gameObject, all);
    }
    static void DestroyGameObject(GameObject go)
    {
        var all = new List<GameObject>();
        Collect(go, all);
        foreach (var g in all)
            foreach (var c in g.m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed) { Disable(mb); StopCoroutines(mb); }
        foreach (var g in all)
            foreach (var c in g.m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed)
                {
                    if (mb.m_Awoken) Call(mb, Life(mb).OnDestroy);
                    StopCoroutines(mb);
                    s_Invokes.RemoveAll(i => i.owner == mb);
                }
        var t = go.transform;
        if (t.m_Parent != null) { t.m_Parent.m_Children.Remove(t); t.m_Parent = null; }
        foreach (var g in all)
        {
            g.m_Destroyed = true;
            foreach (var c in g.m_Components) c.m_Destroyed = true;
        }
    }
    static void DestroyComponent(Component c)
    {
        if (c is MonoBehaviour mb)
        {
            Disable(mb);
            if (mb.m_Awoken) Call(mb, Life(mb).OnDestroy);
            StopCoroutines(mb);
            s_Invokes.RemoveAll(i => i.owner == mb);
        }
        c.m_GameObject?.m_Components.Remove(c);
        c.m_Destroyed = true;
    }

    static void EndOfFrame()
    {
        double now = Time.s_Time;
        for (int i = 0; i < s_DelayedDestroys.Count; i++)
        {
            var d = s_DelayedDestroys[i];
            if (d.time <= now) { s_DelayedDestroys.RemoveAt(i--); Object.Destroy(d.obj); }
        }
        FlushDestroyQueue();
        SceneManager.ProcessPending();
        FlushDestroyQueue();
        s_GameObjects.RemoveAll(g => g.m_Destroyed);
        Input.EndFrame();
    }
    internal static void FlushDestroyQueue()
    {
        for (int guard = 0; s_DestroyQueue.Count > 0 && guard < 1000; guard++)
        {
            var q = s_DestroyQueue.ToArray();
            s_DestroyQueue.Clear();
            foreach (var o in q) { o.m_PendingDestroy = false; DestroyNow(o); }
        }
    }

    // ---- coroutines ----
    internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName = null)
    {
        var c = new Coroutine(owner, routine) { m_MethodName = methodName };
        s_Coroutines.Add(c);
        c.Advance();
        return c;
    }
    internal static void StopCoroutines(MonoBehaviour mb)
    {
        for (int i = s_Coroutines.Count - 1; i >= 0; i--)
            if (i < s_Coroutines.Count && s_Coroutines[i].m_Owner == mb) s_Coroutines[i].Stop();
    }
    static void StepCoroutines(bool endOfFrame)
    {
        foreach (var c in s_Coroutines.ToArray())
        {
            if (c.m_Done) continue;
            if (c.m_Owner is null || c.m_Owner.m_Destroyed || !c.m_Owner.m_GameObject.activeInHierarchy) { c.Stop(); continue; }
            if (c.ReadyToResume(endOfFrame)) c.Advance();
        }
    }

    // ---- Invoke ----
    internal sealed class InvokeEntry { public MonoBehaviour owner; public string method; public double time; public float repeat; }
    internal static void AddInvoke(MonoBehaviour mb, string method, float delay, float repeat)
    {
        if (FindMethod(mb.GetType(), method, false) == null)
        {
            Debug.LogError($"Trying to Invoke method: {mb.GetType().Name}.{method} couldn't be called.");
            return;
        }
        s_Invokes.Add(new InvokeEntry { owner = mb, method = method, time = Time.s_Time + Math.Max(0f, delay), repeat = repeat });
    }
    static void StepInvokes()
    {
        foreach (var i in s_Invokes.ToArray())
        {
            if (i.owner.m_Destroyed) { s_Invokes.Remove(i); continue; }
            if (!s_Invokes.Contains(i) || i.time > Time.s_Time) continue;
            if (i.repeat > 0f) i.time += i.repeat; else s_Invokes.Remove(i);
            CallByName(i.owner, i.method);
        }
    }

    // ---- queries ----
    internal static IEnumerable<Object> FindAll(Type type, bool includeInactive)
    {
        if (typeof(ScriptableObject).IsAssignableFrom(type) || type == typeof(Object) || type.IsInterface)
            foreach (var so in s_Scriptables.ToArray())
                if (!so.m_Destroyed && type.IsInstanceOfType(so)) yield return so;
        if (typeof(ScriptableObject).IsAssignableFrom(type)) yield break;
        foreach (var go in s_GameObjects.ToArray())
        {
            if (go.m_Destroyed || IsAsset(go) || (!includeInactive && !go.activeInHierarchy)) continue;
            if (type.IsInstanceOfType(go)) yield return go;
            foreach (var c in go.m_Components.ToArray())
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) yield return c;
        }
    }
    internal static void ApplicationQuit()
    {
        foreach (var mb in s_Behaviours.ToArray())
            if (!mb.m_Destroyed && mb.m_Awoken) Call(mb, Life(mb).OnApplicationQuit);
    }
}
