// Stand-in for UnityEngine's Transform and Space (Unity engine, not available here).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public enum Space { World, Self }

public class Transform : Component, IEnumerable
{
    internal Transform m_Parent;
    internal readonly List<Transform> m_Children = new List<Transform>();
    internal Vector3 m_LocalPosition;
    internal Quaternion m_LocalRotation = Quaternion.identity;
    internal Vector3 m_LocalScale = Vector3.one;

    internal Transform() { }

    internal virtual void CopyFrom(Transform t)
    {
        m_GameObject = t.m_GameObject;
        m_Parent = t.m_Parent;
        m_Children.AddRange(t.m_Children);
        foreach (var c in m_Children) c.m_Parent = this;
        if (m_Parent != null) m_Parent.m_Children[m_Parent.m_Children.IndexOf(t)] = this;
        m_LocalPosition = t.m_LocalPosition;
        m_LocalRotation = t.m_LocalRotation;
        m_LocalScale = t.m_LocalScale;
        t.m_Children.Clear();
        t.m_Parent = null;
    }

    internal virtual void CopyValues(Transform t)
    {
        m_LocalPosition = t.m_LocalPosition;
        m_LocalRotation = t.m_LocalRotation;
        m_LocalScale = t.m_LocalScale;
    }
    // Parents without lifecycle calls, keeping local values (used while building clones).
    internal void SetParentRaw(Transform p)
    {
        m_Parent?.m_Children.Remove(this);
        m_Parent = p;
        p?.m_Children.Add(this);
    }

    public Transform parent { get => m_Parent; set => SetParent(value, true); }
    public Transform root { get { var t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
    public int childCount => m_Children.Count;
    public bool hasChanged { get; set; }

    public void SetParent(Transform p) => SetParent(p, true);
    public void SetParent(Transform p, bool worldPositionStays)
    {
        if (p == m_Parent) return;
        for (var a = p; a != null; a = a.m_Parent) if (a == this) { Debug.LogError("Cannot parent a transform to its own child."); return; }
        Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
        bool wasActive = m_GameObject.activeInHierarchy;
        var scene = m_GameObject.scene;
        if (p is null || p.m_Destroyed) p = null;
        m_Parent?.m_Children.Remove(this);
        m_Parent = p;
        if (p == null) m_GameObject.m_Scene = scene;
        p?.m_Children.Add(this);
        if (worldPositionStays)
        {
            position = pos;
            rotation = rot;
            Vector3 ps = p != null ? p.lossyScale : Vector3.one;
            m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
        }
        hasChanged = true;
        bool isActive = m_GameObject.activeInHierarchy;
        if (wasActive != isActive) { if (isActive) Engine.Activate(m_GameObject); else Engine.Deactivate(m_GameObject); }
    }
    static float Div(float a, float b) => b == 0f ? a : a / b;
    public void SetPositionAndRotation(Vector3 p, Quaternion r) { position = p; rotation = r; }

    public Transform GetChild(int index) => m_Children[index];
    public void SetSiblingIndex(int index)
    {
        if (m_Parent == null) return;
        var l = m_Parent.m_Children;
        l.Remove(this);
        l.Insert(Math.Max(0, Math.Min(index, l.Count)), this);
    }
    public void SetAsFirstSibling() => SetSiblingIndex(0);
    public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
    public Transform Find(string n)
    {
        Transform cur = this;
        foreach (var part in n.Split('/'))
        {
            if (part.Length == 0) continue;
            Transform next = null;
            if (part == "..") next = cur.m_Parent;
            else foreach (var c in cur.m_Children) if (c.name == part) { next = c; break; }
            if (next == null) return null;
            cur = next;
        }
        return cur;
    }
    public IEnumerator GetEnumerator() => m_Children.ToArray().GetEnumerator();

    public Vector3 localPosition { get => m_LocalPosition; set { m_LocalPosition = value; hasChanged = true; } }
    public Quaternion localRotation { get => m_LocalRotation; set { m_LocalRotation = Quaternion.Normalize(value); hasChanged = true; } }
    public Vector3 localScale { get => m_LocalScale; set { m_LocalScale = value; hasChanged = true; } }
    public Vector3 localEulerAngles { get => m_LocalRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

    public Vector3 position
    {
        get => m_Parent != null ? m_Parent.TransformPoint(m_LocalPosition) : m_LocalPosition;
        set => localPosition = m_Parent != null ? m_Parent.InverseTransformPoint(value) : value;
    }
    public Quaternion rotation
    {
        get => m_Parent != null ? m_Parent.rotation * m_LocalRotation : m_LocalRotation;
        set => localRotation = m_Parent != null ? Quaternion.Inverse(m_Parent.rotation) * value : value;
    }
    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
    /// <summary>
    /// Multiplies local scales along the chain and ignores rotation; Unity derives lossyScale from
    /// the world matrix, so the two differ under rotated parents with non-uniform scale.
    /// </summary>
    public Vector3 lossyScale => m_Parent != null ? Vector3.Scale(m_Parent.lossyScale, m_LocalScale) : m_LocalScale;

    public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
    public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }

    public Vector3 TransformPoint(Vector3 p)
    {
        Vector3 v = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
        return m_Parent != null ? m_Parent.TransformPoint(v) : v;
    }
    public Vector3 InverseTransformPoint(Vector3 p)
    {
        Vector3 v = m_Parent != null ? m_Parent.InverseTransformPoint(p) : p;
        v = Quaternion.Inverse(m_LocalRotation) * (v - m_LocalPosition);
        return new Vector3(Div(v.x, m_LocalScale.x), Div(v.y, m_LocalScale.y), Div(v.z, m_LocalScale.z));
    }
    public void Rotate(Vector3 axis, float angle, Space space = Space.Self)
    {
        if (space == Space.Self) localRotation = m_LocalRotation * Quaternion.AngleAxis(angle, axis);
        else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
    }
    public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
    public void LookAt(Vector3 worldPosition, Vector3 worldUp)
    {
        Vector3 d = worldPosition - position;
        if (d.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(d, worldUp);
    }
}
