// Stand-in for UnityEngine's GameObject (Unity engine, not available here).
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public sealed class GameObject : Object
{
    internal readonly List<Component> m_Components = new List<Component>();
    internal bool m_ActiveSelf = true;
    internal bool m_IsAsset;
    internal Scene m_Scene;
    Transform m_Transform;

    public GameObject() : this("New Game Object") { }
    public GameObject(string name) : this(name, true) { }
    internal GameObject(string name, bool register, bool rect = false)
    {
        this.name = name;
        m_Transform = rect ? new RectTransform() : new Transform();
        m_Transform.m_GameObject = this;
        m_Components.Add(m_Transform);
        m_Scene = Engine.SceneForNewObjects;
        if (register) Engine.s_GameObjects.Add(this);
    }

    public Transform transform => m_Transform;
    public GameObject gameObject => this;
    /// <summary>
    /// Any string is accepted as a tag here, while Unity throws when a tag that is not defined in
    /// the project is assigned.
    /// </summary>
    public string tag { get; set; } = "Untagged";
    /// <summary>
    /// Any int is stored as the layer here, while Unity logs an error and refuses a layer outside 0
    /// to 31.
    /// </summary>
    public int layer { get; set; }
    public bool activeSelf => m_ActiveSelf;
    public bool activeInHierarchy => m_ActiveSelf && !m_Destroyed && (m_Transform.m_Parent == null ? !m_IsAsset : m_Transform.m_Parent.gameObject.activeInHierarchy);
    public Scene scene => m_Transform.m_Parent == null ? m_Scene : m_Transform.root.gameObject.m_Scene;
    internal void MoveToScene(Scene s) => m_Scene = s;

    public void SetActive(bool value)
    {
        if (m_ActiveSelf == value || m_Destroyed) return;
        bool was = activeInHierarchy;
        m_ActiveSelf = value;
        bool now = activeInHierarchy;
        if (was == now) return;
        if (now) Engine.Activate(this); else Engine.Deactivate(this);
    }

    internal void ReplaceTransform(Transform t)
    {
        int i = m_Components.IndexOf(m_Transform);
        m_Components[i] = t;
        m_Transform = t;
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public Component AddComponent(Type type)
    {
        if (type == typeof(Transform)) return m_Transform;
        if (type == typeof(RectTransform))
        {
            if (m_Transform is RectTransform rt0) return rt0;
            var rt = new RectTransform();
            rt.CopyFrom(m_Transform);
            ReplaceTransform(rt);
            return rt;
        }
        foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
            foreach (var req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                if (req != null && GetComponent(req) == null) AddComponent(req);
        var c = Engine.CreateComponent(type, this);
        m_Components.Add(c);
        if (c is Canvas canvas) canvas.SyncScreenRect(); // a root overlay canvas covers the screen from the start
        if (c is MonoBehaviour mb && activeInHierarchy) Engine.AwakeAndEnable(mb);
        return c;
    }

    public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
    public Component GetComponent(Type type)
    {
        foreach (var c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
        return null;
    }
    public T[] GetComponents<T>() { var l = new List<T>(); GetComponents(l); return l.ToArray(); }
    public void GetComponents<T>(List<T> results)
    {
        results.Clear();
        foreach (var c in m_Components) if (!c.m_Destroyed && c is T t) results.Add(t);
    }
    public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
    public Component GetComponentInChildren(Type type, bool includeInactive)
    {
        if (!includeInactive && !activeInHierarchy) return null;
        var c = GetComponent(type);
        if (c != null) return c;
        foreach (var child in m_Transform.m_Children.ToArray())
        {
            if (!includeInactive && !child.gameObject.m_ActiveSelf) continue;
            var r = child.gameObject.GetComponentInChildren(type, includeInactive);
            if (r != null) return r;
        }
        return null;
    }
    public T[] GetComponentsInChildren<T>(bool includeInactive) { var l = new List<T>(); GetComponentsInChildren(includeInactive, l); return l.ToArray(); }
    public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
    {
        results.Clear();
        CollectInChildren(includeInactive, results, true);
    }
    void CollectInChildren<T>(bool includeInactive, List<T> results, bool top)
    {
        if (!includeInactive && (top ? !activeInHierarchy : !m_ActiveSelf)) return;
        foreach (var c in m_Components) if (!c.m_Destroyed && c is T t) results.Add(t);
        foreach (var child in m_Transform.m_Children.ToArray()) child.gameObject.CollectInChildren(includeInactive, results, false);
    }

    public T GetComponentInParent<T>() => GetComponentInParent<T>(false);
    public T GetComponentInParent<T>(bool includeInactive) => (T)(object)GetComponentInParent(typeof(T), includeInactive);
    public Component GetComponentInParent(Type type, bool includeInactive)
    {
        for (var t = m_Transform; t != null; t = t.m_Parent)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy) continue;
            var c = t.gameObject.GetComponent(type);
            if (c != null) return c;
        }
        return null;
    }
    public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
    /// <summary>
    /// An undefined tag simply gives null here, unlike Unity, which throws for a tag that is not
    /// defined.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string tag)
    {
        foreach (var go in Engine.s_GameObjects) if (!go.m_Destroyed && go.tag == tag && go.activeInHierarchy) return go;
        return null;
    }
}
