// Stand-in for UnityEngine's RectTransform (Unity engine, not available here).

namespace UnityEngine;

public sealed class RectTransform : Transform
{
    public enum Axis { Horizontal, Vertical }

    internal Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f), m_AnchorMax = new Vector2(0.5f, 0.5f);
    internal Vector2 m_SizeDelta = new Vector2(100f, 100f), m_Pivot = new Vector2(0.5f, 0.5f);

    internal RectTransform() { }

    internal override void CopyFrom(Transform t)
    {
        base.CopyFrom(t);
        if (t is RectTransform r) { m_AnchorMin = r.m_AnchorMin; m_AnchorMax = r.m_AnchorMax; m_SizeDelta = r.m_SizeDelta; m_Pivot = r.m_Pivot; }
    }

    internal override void CopyValues(Transform t)
    {
        base.CopyValues(t);
        if (t is RectTransform r) { m_AnchorMin = r.m_AnchorMin; m_AnchorMax = r.m_AnchorMax; m_SizeDelta = r.m_SizeDelta; m_Pivot = r.m_Pivot; }
    }

    Rect ParentRect => m_Parent is RectTransform p ? p.rect : new Rect(0f, 0f, 0f, 0f);

    // Position of the anchor reference point (anchors interpolated by pivot) in the parent's local space.
    Vector2 AnchorReference
    {
        get
        {
            Rect pr = ParentRect;
            Vector2 a = m_AnchorMin + Vector2.Scale(m_AnchorMax - m_AnchorMin, m_Pivot);
            return pr.position + Vector2.Scale(pr.size, a);
        }
    }

    public Vector2 anchoredPosition
    {
        // Read from the stored localPosition, so resizing the parent shifts anchoredPosition and
        // leaves the child in place; Unity keeps anchoredPosition and moves the child with its
        // anchors.
        get => (Vector2)localPosition - AnchorReference;
        set { Vector2 p = value + AnchorReference; localPosition = new Vector3(p.x, p.y, localPosition.z); }
    }
    public Vector2 anchorMin { get => m_AnchorMin; set { Vector2 a = anchoredPosition; m_AnchorMin = value; anchoredPosition = a; } }
    public Vector2 anchorMax { get => m_AnchorMax; set { Vector2 a = anchoredPosition; m_AnchorMax = value; anchoredPosition = a; } }
    public Vector2 pivot { get => m_Pivot; set { Vector2 a = anchoredPosition; m_Pivot = value; anchoredPosition = a; } }
    public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }

    public Rect rect
    {
        get
        {
            Vector2 size = Vector2.Scale(ParentRect.size, m_AnchorMax - m_AnchorMin) + m_SizeDelta;
            return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
        }
    }

    public void SetSizeWithCurrentAnchors(Axis axis, float size)
    {
        int i = (int)axis;
        Vector2 s = m_SizeDelta;
        s[i] = size - ParentRect.size[i] * (m_AnchorMax[i] - m_AnchorMin[i]);
        m_SizeDelta = s;
    }

    public void GetLocalCorners(Vector3[] corners)
    {
        // An array shorter than four throws here, while Unity logs an error and returns.
        Rect r = rect;
        corners[0] = new Vector3(r.xMin, r.yMin, 0f);
        corners[1] = new Vector3(r.xMin, r.yMax, 0f);
        corners[2] = new Vector3(r.xMax, r.yMax, 0f);
        corners[3] = new Vector3(r.xMax, r.yMin, 0f);
    }
    public void GetWorldCorners(Vector3[] corners)
    {
        GetLocalCorners(corners);
        for (int i = 0; i < 4; i++) corners[i] = TransformPoint(corners[i]);
    }
}
