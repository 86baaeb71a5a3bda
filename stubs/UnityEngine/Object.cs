// Stand-in for UnityEngine's Object (Unity engine, not available here).
using System.Collections.Generic;

namespace UnityEngine;

public class Object
{
    static int s_NextId;
    internal int m_InstanceID = ++s_NextId;
    internal bool m_Destroyed;
    internal bool m_PendingDestroy;
    string m_Name = "";

    public string name { get => GetName(); set => SetName(value); }
    internal virtual string GetName() => m_Name;
    internal virtual void SetName(string value) => m_Name = value ?? "";

    internal virtual Object ShallowCopy()
    {
        var c = (Object)MemberwiseClone();
        c.m_InstanceID = ++s_NextId;
        c.m_Destroyed = c.m_PendingDestroy = false;
        return c;
    }

    /// <summary>
    /// Unity treats a destroyed object as null only when the other side is a real null reference,
    /// and otherwise compares instance IDs. This stub counts a destroyed object as null on either
    /// side, so two different destroyed objects compare equal here.
    /// </summary>
    public static bool operator ==(Object a, Object b)
    {
        bool aNull = a is null || a.m_Destroyed, bNull = b is null || b.m_Destroyed;
        if (aNull || bNull) return aNull && bNull;
        return ReferenceEquals(a, b);
    }
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => !(o is null) && !o.m_Destroyed;
    public override bool Equals(object other) => other is Object o ? this == o : other == null && m_Destroyed;
    public override int GetHashCode() => m_InstanceID;
    public override string ToString() => m_Destroyed ? "null" : $"{name} ({GetType().FullName})";

    // Instantiate
    public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, false, null, null);
    public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, false, null, null);
    public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Cloner.Clone(original, parent, worldPositionStays, null, null);
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Clone(original, null, true, position, rotation);

    // Destruction
    public static void Destroy(Object obj) => Destroy(obj, 0f);
    public static void Destroy(Object obj, float t)
    {
        if (obj is null || obj.m_Destroyed) return;
        if (t > 0f) Engine.ScheduleDestroy(obj, Time.time + t);
        else if (!obj.m_PendingDestroy) { obj.m_PendingDestroy = true; Engine.s_DestroyQueue.Add(obj); }
    }
    public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
    public static void DontDestroyOnLoad(Object target)
    {
        GameObject go = target as GameObject ?? (target as Component)?.gameObject;
        if (go == null) return;
        go.transform.root.gameObject.MoveToScene(SceneManagement.SceneManager.DontDestroyOnLoadScene);
    }

    // Finding
    public static T FindObjectOfType<T>() where T : Object => FindObjectOfType<T>(false);
    public static T FindObjectOfType<T>(bool includeInactive) where T : Object
    {
        foreach (var o in Engine.FindAll(typeof(T), includeInactive)) return (T)o;
        return null;
    }
    public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType<T>(false);
    public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
    {
        var list = new List<T>();
        foreach (var o in Engine.FindAll(typeof(T), includeInactive)) list.Add((T)o);
        return list.ToArray();
    }
}
