// Stand-in for UnityEngine.UI's Graphic, MaskableGraphic, Text and Image (Unity UI package, not available
// here): they keep their state and draw nothing.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public abstract class Graphic : UIBehaviour
{
    [SerializeField] protected Color m_Color = Color.white;
    [SerializeField] protected Material m_Material;
    [SerializeField] bool m_RaycastTarget = true;

    public virtual Color color { get => m_Color; set => m_Color = value; }
    public virtual bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }
    public virtual Material material { get => m_Material; set => m_Material = value; }
    public RectTransform rectTransform => transform as RectTransform;
    public Canvas canvas => GetComponentInParent<Canvas>(true);
    public virtual void SetAllDirty() { }
    public virtual void SetVerticesDirty() { }
    public virtual void SetNativeSize() { }
}

public abstract class MaskableGraphic : Graphic
{
    public bool maskable { get; set; } = true;
}

public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
public enum HorizontalWrapMode { Wrap, Overflow }
public enum VerticalWrapMode { Truncate, Overflow }

public class Text : MaskableGraphic
{
    [SerializeField] protected string m_Text = "";
    public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
    public Font font { get; set; }
    public int fontSize { get; set; } = 14;
    public FontStyle fontStyle { get; set; }
    public TextAnchor alignment { get; set; }
    public bool supportRichText { get; set; } = true;
    public bool resizeTextForBestFit { get; set; }
    public int resizeTextMinSize { get; set; } = 10;
    public int resizeTextMaxSize { get; set; } = 40;
    public float lineSpacing { get; set; } = 1f;
    public HorizontalWrapMode horizontalOverflow { get; set; }
    public VerticalWrapMode verticalOverflow { get; set; }
    public virtual float preferredWidth => TextMetrics.Width(m_Text, fontSize);
    public virtual float preferredHeight => TextMetrics.Height(m_Text, fontSize, lineSpacing);
}

// Rough text metrics for preferred sizes (no font rendering here).
internal static class TextMetrics
{
    internal static string Strip(string s) => s == null ? "" : System.Text.RegularExpressions.Regex.Replace(s, "<[^>]*>", "");
    internal static float Width(string s, float size)
    {
        float max = 0f;
        foreach (var line in Strip(s).Split('\n')) max = Math.Max(max, line.Length * size * 0.5f);
        return max;
    }
    internal static float Height(string s, float size, float spacing) => Strip(s).Split('\n').Length * size * 1.2f * spacing;
}

public class Image : MaskableGraphic
{
    public enum Type { Simple, Sliced, Tiled, Filled }
    public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }

    [SerializeField] Sprite m_Sprite;
    [SerializeField] float m_FillAmount = 1f;

    public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
    public Type type { get; set; }
    public FillMethod fillMethod { get; set; } = FillMethod.Radial360;
    public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
    public bool fillClockwise { get; set; } = true;
    public int fillOrigin { get; set; }
    public bool preserveAspect { get; set; }
    public override void SetNativeSize()
    {
        if (sprite != null && rectTransform != null) rectTransform.sizeDelta = sprite.rect.size;
    }
}
