// Stand-in for UnityEngine's Component, Behaviour, MonoBehaviour and ScriptableObject (Unity engine, not available here).
using System;
using System.Collections;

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
    public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
    public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>(false);
    public T GetComponentInChildren<T>(bool includeInactive) => m_GameObject.GetComponentInChildren<T>(includeInactive);
    public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>(false);
    public T[] GetComponentsInChildren<T>(bool includeInactive) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
    public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>(false);
    public T GetComponentInParent<T>(bool includeInactive) => m_GameObject.GetComponentInParent<T>(includeInactive);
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
    public void StopCoroutine(Coroutine routine) { if (routine != null && routine.m_Owner == this) routine.Stop(); }
    public void StopAllCoroutines() => Engine.StopCoroutines(this);
    /// <summary>
    /// No repeat rate is refused here: a zero or negative rate gives one call, and a tiny positive
    /// rate repeats once per step, whereas Unity throws for any nonzero rate of 0.00001 or less.
    /// </summary>
    public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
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
}
