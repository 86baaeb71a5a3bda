// Stand-in for UnityEngine.UI's layout components and GraphicRaycaster (Unity UI package, not available
// here): layout components hold their settings, and a grid lays out its children once a frame (the other
// layout groups have no layout pass); the raycaster hit-tests the canvas's graphics against their rectangles.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public abstract class LayoutGroup : UIBehaviour
{
    [SerializeField] protected RectOffset m_Padding = new RectOffset();
    public RectOffset padding { get => m_Padding; set => m_Padding = value; }
}
public class GridLayoutGroup : LayoutGroup
{
    public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }
    public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
    public Vector2 spacing { get; set; }
    public Constraint constraint { get; set; }
    public int constraintCount { get; set; } = 2;

    // The layout pass: the active children take their cells in sibling order, row by row from the top left.
    void LateUpdate()
    {
        var area = ((RectTransform)transform).rect;
        // FixedRowCount is handled like Flexible here, taking the columns from the width; Unity's
        // grid instead derives the column count from the child count and the fixed row count.
        int columns = constraint == Constraint.FixedColumnCount ? constraintCount
            : Mathf.Max(1, Mathf.FloorToInt((area.width - padding.horizontal + spacing.x) / (cellSize.x + spacing.x)));
        int cell = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            if (!(transform.GetChild(i) is RectTransform child) || !child.gameObject.activeSelf) continue;
            float x = area.xMin + padding.left + cell % columns * (cellSize.x + spacing.x) + child.pivot.x * cellSize.x;
            float y = area.yMax - padding.top - cell / columns * (cellSize.y + spacing.y) - (1f - child.pivot.y) * cellSize.y;
            child.localPosition = new Vector3(x, y, child.localPosition.z);
            child.sizeDelta = cellSize;
            cell++;
        }
    }
}
public class ContentSizeFitter : UIBehaviour
{
}
public class LayoutElement : UIBehaviour
{
    public virtual float preferredWidth { get; set; } = -1f;
    public virtual float preferredHeight { get; set; } = -1f;
}
public static class LayoutRebuilder
{
    /// <summary>
    /// Does nothing here; Unity's rebuilds the layout under the given root at once.
    /// </summary>
    public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
}

[RequireComponent(typeof(Canvas))]
public class GraphicRaycaster : BaseRaycaster
{
    public bool ignoreReversedGraphics { get; set; } = true;

    Canvas Canvas => GetComponent<Canvas>();
    public override int sortOrderPriority => Canvas != null && Canvas.renderMode == RenderMode.ScreenSpaceOverlay ? Canvas.sortingOrder : int.MinValue;
    public override Camera eventCamera
    {
        get
        {
            var c = Canvas;
            if (c == null || c.renderMode == RenderMode.ScreenSpaceOverlay || (c.renderMode == RenderMode.ScreenSpaceCamera && c.worldCamera == null)) return null;
            return c.worldCamera != null ? c.worldCamera : Camera.main;
        }
    }

    // Hits every active raycast-target graphic of this canvas whose rectangle holds the pointer position.
    public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
    {
        var canvas = Canvas;
        if (canvas == null || !canvas.isActiveAndEnabled) return;
        canvas.SyncScreenRect();
        var cam = eventCamera;
        var graphics = canvas.GetComponentsInChildren<Graphic>();
        for (int i = 0; i < graphics.Length; i++)
        {
            var g = graphics[i];
            if (!g.raycastTarget || g.GetComponentInParent<Canvas>() != canvas || !BlocksRaycasts(g)) continue;
            if (!RectTransformUtility.RectangleContainsScreenPoint(g.rectTransform, eventData.position, cam)) continue;
            float distance = 0f;
            if (cam != null)
            {
                Vector3 fwd = g.transform.rotation * Vector3.forward;
                if (ignoreReversedGraphics && Vector3.Dot(cam.transform.forward, fwd) <= 0f) continue;
                var ray = cam.ScreenPointToRay(eventData.position);
                if (!new Plane(fwd, g.rectTransform.position).Raycast(ray, out distance) && Vector3.Dot(fwd, g.rectTransform.position - ray.origin) <= 0f) continue;
            }
            // Depth here is the graphic's position in GetComponentsInChildren order; Unity uses
            // the graphic's draw depth on its canvas.
            resultAppendList.Add(new RaycastResult
            {
                gameObject = g.gameObject, module = this, distance = distance, screenPosition = eventData.position,
                depth = i, index = resultAppendList.Count, sortingOrder = canvas.sortingOrder
            });
        }
    }

    static bool BlocksRaycasts(Graphic g)
    {
        for (var t = g.transform; t != null; t = t.parent)
        {
            var cg = t.GetComponent<CanvasGroup>();
            if (cg != null && cg.enabled)
            {
                if (!cg.blocksRaycasts) return false;
                if (cg.ignoreParentGroups) break;
            }
        }
        return true;
    }
}
