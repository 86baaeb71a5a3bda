using UnityEngine;

/// <summary>
/// One tip: its texts and picture, and optionally the element it points at.
/// </summary>
public class HintorialArgs
{
    public string title;
    public string description;
    public Sprite spite;
    public RectTransform hinge;
    public Vector2 hingeOffset;
}
