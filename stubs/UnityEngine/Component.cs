// Stand-in for UnityEngine's Component, Behaviour, MonoBehaviour and ScriptableObject (Unity engine, not available here).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class Component : Object
{
    internal GameObject m_GameObject;

    public Component() { m_GameObject = Engine.s_Constructing; }

    public GameObject gameObject => m_GameObject;
    public Transform transform => m_GameObject?.transform;
    public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }
    internal override string GetName() => m_GameObject != null ? m_GameObject.name : base.GetName();
    internal override void SetName(string value) { if (m_GameObject != null) m_GameObject.name = value; else base.SetName(value); }

    public bool CompareTag(string t) => m_GameObject.tag == t;
    public T GetComponent<T>() => m_GameObject.GetComponent<T>();
    public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
    public bool TryGetComponent<T>(out T component) => m_GameObject.TryGetComponent(out component);
    public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
    public void GetComponents<T>(List<T> results) => m_GameObject.GetComponents(results);
    public Component[] GetComponents(Type type) => m_GameObject.GetComponents(type);
    public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>(false);
    public T GetComponentInChildren<T>(bool includeInactive) => m_GameObject.GetComponentInChildren<T>(includeInactive);
    public Component GetComponentInChildren(Type type, bool includeInactive = false) => m_GameObject.GetComponentInChildren(type, includeInactive);
    public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>(false);
    public T[] GetComponentsInChildren<T>(bool includeInactive) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
    public void GetComponentsInChildren<T>(List<T> results) => m_GameObject.GetComponentsInChildren(false, results);
    public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) => m_GameObject.GetComponentsInChildren(includeInactive, results);
    public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => m_GameObject.GetComponentsInChildren(type, includeInactive);
    public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>(false);
    public T GetComponentInParent<T>(bool includeInactive) => m_GameObject.GetComponentInParent<T>(includeInactive);
    public Component GetComponentInParent(Type type, bool includeInactive = false) => m_GameObject.GetComponentInParent(type, includeInactive);
    public T[] GetComponentsInParent<T>(bool includeInactive = false) => m_GameObject.GetComponentsInParent<T>(includeInactive);
}

public class Behaviour : Component
{
    internal bool m_Enabled = true;
    internal bool m_Awoken, m_Started, m_EnabledState;

    public bool enabled
    {
        get => m_Enabled;
        set
        {
            if (m_Enabled == value) return;
            m_Enabled = value;
            if (this is MonoBehaviour mb && !m_Destroyed && m_GameObject != null && m_GameObject.activeInHierarchy)
            {
                if (value) Engine.AwakeAndEnable(mb); else Engine.Disable(mb);
            }
        }
    }
    public bool isActiveAndEnabled => m_Enabled && !m_Destroyed && m_GameObject != null && m_GameObject.activeInHierarchy;
}

public class MonoBehaviour : Behaviour
{
    public bool useGUILayout { get; set; } = true;

    public Coroutine StartCoroutine(IEnumerator routine) => StartCoroutine(routine, null);
    Coroutine StartCoroutine(IEnumerator routine, string methodName)
    {
        if (routine == null) throw new NullReferenceException("routine is null");
        if (m_Destroyed || m_GameObject == null || !m_GameObject.activeInHierarchy)
        {
            Debug.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!");
            return null;
        }
        return Engine.StartCoroutine(this, routine, methodName);
    }
    public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
    public Coroutine StartCoroutine(string methodName, object value)
    {
        var m = Engine.FindMethod(GetType(), methodName, value != null);
        if (m == null) { Debug.LogError($"Coroutine '{methodName}' couldn't be started!"); return null; }
        var e = m.Invoke(this, value != null ? new[] { value } : null) as IEnumerator;
        return e == null ? null : StartCoroutine(e, methodName);
    }
    public void StopCoroutine(Coroutine routine) { if (routine != null && routine.m_Owner == this) routine.Stop(); }
    public void StopCoroutine(IEnumerator routine)
    {
        if (routine == null) return;
        foreach (var c in Engine.s_Coroutines.ToArray()) if (c.m_Owner == this && c.m_Root == routine) c.Stop();
    }
    public void StopCoroutine(string methodName)
    {
        foreach (var c in Engine.s_Coroutines.ToArray()) if (c.m_Owner == this && c.m_MethodName == methodName) c.Stop();
    }
    public void StopAllCoroutines() => Engine.StopCoroutines(this);

    public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);
    public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
    public void CancelInvoke() => Engine.s_Invokes.RemoveAll(i => i.owner == this);
    public void CancelInvoke(string methodName) => Engine.s_Invokes.RemoveAll(i => i.owner == this && i.method == methodName);
    public bool IsInvoking() => Engine.s_Invokes.Exists(i => i.owner == this);
    public bool IsInvoking(string methodName) => Engine.s_Invokes.Exists(i => i.owner == this && i.method == methodName);

    public static void print(object message) => Debug.Log(message);
}

public class ScriptableObject : Object
{
    public ScriptableObject() { }
    public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
    public static ScriptableObject CreateInstance(Type type)
    {
        var so = (ScriptableObject)Activator.CreateInstance(type, true);
        so.name = "";
        Engine.RegisterScriptable(so);
        return so;
    }
    public static ScriptableObject CreateInstance(string className)
    {
        foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
        {
            var t = a.GetType(className);
            if (t != null) return CreateInstance(t);
        }
        return null;
    }
    public void SetDirty() { }
}
