// Stand-in for UnityEngine.Events (Unity engine, not available here): UnityAction and UnityEvent.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events;

public delegate void UnityAction();
public delegate void UnityAction<T0>(T0 arg0);
public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

[Serializable]
public abstract class UnityEventBase
{
    internal List<Delegate> m_Listeners = new List<Delegate>();

    protected void AddDelegate(Delegate d) { if (d != null) m_Listeners.Add(d); }
    /// <summary>
    /// Only the first equal listener is removed here; Unity removes every registered listener with
    /// the same target and method.
    /// </summary>
    protected void RemoveDelegate(Delegate d)
    {
        int i = m_Listeners.FindIndex(x => Equals(x, d));
        if (i >= 0) m_Listeners.RemoveAt(i);
    }
    public void RemoveAllListeners() => m_Listeners.Clear();

    protected void InvokeAll(Action<Delegate> call)
    {
        foreach (var d in m_Listeners.ToArray())
        {
            try { call(d); }
            catch (Exception e) { Engine.Report(e); }
        }
    }
}

[Serializable]
public class UnityEvent : UnityEventBase
{
    public void AddListener(UnityAction call) => AddDelegate(call);
    public void RemoveListener(UnityAction call) => RemoveDelegate(call);
    public void Invoke() => InvokeAll(d => ((UnityAction)d)());
}

[Serializable]
public class UnityEvent<T0> : UnityEventBase
{
    public void AddListener(UnityAction<T0> call) => AddDelegate(call);
    public void RemoveListener(UnityAction<T0> call) => RemoveDelegate(call);
    public void Invoke(T0 arg0) => InvokeAll(d => ((UnityAction<T0>)d)(arg0));
}
