// Stand-in for UnityEngine's Canvas, CanvasGroup and RectTransformUtility (Unity engine, not available here).
using System;

namespace UnityEngine;

public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

[RequireComponent(typeof(RectTransform))]
public sealed class Canvas : Behaviour
{
    RenderMode m_RenderMode;
    public Canvas() { }
    public RenderMode renderMode { get => m_RenderMode; set { m_RenderMode = value; SyncScreenRect(); } }

    // A root screen-space-overlay canvas covers the screen: its world units are screen pixels.
    internal void SyncScreenRect()
    {
        if (m_RenderMode != RenderMode.ScreenSpaceOverlay || gameObject == null || !(transform is RectTransform rt) || !isRootCanvas) return;
        float s = scaleFactor <= 0f ? 1f : scaleFactor;
        rt.m_AnchorMin = rt.m_AnchorMax = Vector2.zero;
        rt.m_Pivot = new Vector2(0.5f, 0.5f);
        rt.m_SizeDelta = new Vector2(Screen.width / s, Screen.height / s);
        rt.m_LocalScale = new Vector3(s, s, s);
        rt.m_LocalRotation = Quaternion.identity;
        rt.m_LocalPosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
    }
    public Camera worldCamera { get; set; }
    public int sortingOrder { get; set; }
    public float scaleFactor { get; set; } = 1f;
    public bool isRootCanvas => transform.parent == null || transform.parent.GetComponentInParent<Canvas>(true) == null;
    public static event Action willRenderCanvases;
    public static void ForceUpdateCanvases() => willRenderCanvases?.Invoke();
}

public sealed class CanvasGroup : Behaviour
{
    float m_Alpha = 1f;
    public float alpha { get => m_Alpha; set => m_Alpha = Mathf.Clamp01(value); }
    public bool interactable { get; set; } = true;
    public bool blocksRaycasts { get; set; } = true;
    public bool ignoreParentGroups { get; set; }
}

public static class RectTransformUtility
{
    public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
    {
        if (!ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out var local)) return false;
        return rect.rect.Contains(local);
    }
    public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
    {
        if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out var world)) { localPoint = Vector2.zero; return false; }
        localPoint = rect.InverseTransformPoint(world);
        return true;
    }
    public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
    {
        // Without a camera the point simply takes the rect's z; Unity instead casts a forward ray
        // from the screen point onto the rect's plane, which differs for a tilted rect.
        if (cam == null) { worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z); return true; }
        var ray = cam.ScreenPointToRay(screenPoint);
        var plane = new Plane(rect.rotation * Vector3.back, rect.position);
        if (!plane.Raycast(ray, out float d)) { worldPoint = Vector3.zero; return false; }
        worldPoint = ray.GetPoint(d);
        return true;
    }
    public static Bounds CalculateRelativeRectTransformBounds(Transform root, Transform child)
    {
        var corners = new Vector3[4];
        if (!(child is RectTransform rt)) return new Bounds(Vector3.zero, Vector3.zero);
        // Only this rect's own corners count; Unity also encloses every RectTransform below the
        // child.
        rt.GetWorldCorners(corners);
        var b = new Bounds(root.InverseTransformPoint(corners[0]), Vector3.zero);
        for (int i = 1; i < 4; i++) b.Encapsulate(root.InverseTransformPoint(corners[i]));
        return b;
    }
}
