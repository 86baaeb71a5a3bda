// Stand-in for UnityEngine.UI's Graphic, MaskableGraphic, Text, Image and RawImage (Unity UI package, not
// available here): they keep their state and draw nothing.
using System;
using DG.Tweening;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform), typeof(CanvasRenderer))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] protected Color m_Color = Color.white;
        [SerializeField] protected Material m_Material;
        [SerializeField] bool m_RaycastTarget = true;
        Tween m_Fade;

        public virtual Color color { get => m_Color; set => m_Color = value; }
        public virtual bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }
        public virtual Vector4 raycastPadding { get; set; }
        public virtual Material material { get => m_Material ?? defaultMaterial; set => m_Material = value; }
        public virtual Material materialForRendering => material;
        public virtual Material defaultMaterial => s_Default ??= new Material(Shader.Find("UI/Default"));
        static Material s_Default;
        public virtual Texture mainTexture => null;
        public RectTransform rectTransform => transform as RectTransform;
        public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>();
        public Canvas canvas => GetComponentInParent<Canvas>(true);
        public int depth => canvas == null ? -1 : Depth();
        int Depth()
        {
            int d = 0;
            foreach (var g in canvas.GetComponentsInChildren<Graphic>()) { if (g == this) return d; d++; }
            return -1;
        }

        public virtual void SetAllDirty() { }
        public virtual void SetLayoutDirty() { }
        public virtual void SetVerticesDirty() { }
        public virtual void SetMaterialDirty() { }
        public virtual void SetNativeSize() { }
        public virtual void Rebuild(CanvasUpdate update) { }
        public virtual void GraphicUpdateComplete() { }
        public virtual void LayoutComplete() { }
        public virtual bool Raycast(Vector2 sp, Camera eventCamera) => isActiveAndEnabled;

        // The fades act on the CanvasRenderer (as in Unity), not on color.
        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            m_Fade?.Kill();
            var cr = canvasRenderer;
            if (duration <= 0f) { cr.SetAlpha(alpha); return; }
            m_Fade = DOTween.To(cr.GetAlpha, cr.SetAlpha, alpha, duration).SetEase(Ease.Linear).SetUpdate(ignoreTimeScale).SetTarget(this);
        }
        public virtual void CrossFadeColor(Color target, float duration, bool ignoreTimeScale, bool useAlpha) => CrossFadeColor(target, duration, ignoreTimeScale, useAlpha, true);
        public virtual void CrossFadeColor(Color target, float duration, bool ignoreTimeScale, bool useAlpha, bool useRGB)
        {
            m_Fade?.Kill();
            var cr = canvasRenderer;
            Color Mix(Color c) => new Color(useRGB ? c.r : cr.GetColor().r, useRGB ? c.g : cr.GetColor().g, useRGB ? c.b : cr.GetColor().b, useAlpha ? c.a : cr.GetColor().a);
            if (duration <= 0f) { cr.SetColor(Mix(target)); return; }
            m_Fade = DOTween.To(cr.GetColor, c => cr.SetColor(c), Mix(target), duration).SetEase(Ease.Linear).SetUpdate(ignoreTimeScale).SetTarget(this);
        }
    }

    public enum CanvasUpdate { Prelayout, Layout, PostLayout, PreRender, LatePreRender, MaxUpdateValue }

    public abstract class MaskableGraphic : Graphic
    {
        public bool maskable { get; set; } = true;
        public bool isMaskingGraphic { get; set; }
        public virtual void RecalculateClipping() { }
        public virtual void RecalculateMasking() { }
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
        public bool alignByGeometry { get; set; }
        public bool supportRichText { get; set; } = true;
        public bool resizeTextForBestFit { get; set; }
        public int resizeTextMinSize { get; set; } = 10;
        public int resizeTextMaxSize { get; set; } = 40;
        public float lineSpacing { get; set; } = 1f;
        public HorizontalWrapMode horizontalOverflow { get; set; }
        public VerticalWrapMode verticalOverflow { get; set; }
        public virtual float preferredWidth => TextMetrics.Width(m_Text, fontSize);
        public virtual float preferredHeight => TextMetrics.Height(m_Text, fontSize, lineSpacing);
        public float pixelsPerUnit => 1f;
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
        public enum OriginHorizontal { Left, Right }
        public enum OriginVertical { Bottom, Top }
        public enum Origin90 { BottomLeft, TopLeft, TopRight, BottomRight }
        public enum Origin180 { Bottom, Left, Top, Right }
        public enum Origin360 { Bottom, Right, Top, Left }

        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1f;
        Sprite m_OverrideSprite;

        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public Sprite overrideSprite { get => m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; set => m_OverrideSprite = value; }
        public Type type { get; set; }
        public FillMethod fillMethod { get; set; } = FillMethod.Radial360;
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
        public bool fillClockwise { get; set; } = true;
        public int fillOrigin { get; set; }
        public bool fillCenter { get; set; } = true;
        public bool preserveAspect { get; set; }
        public bool useSpriteMesh { get; set; }
        public float pixelsPerUnitMultiplier { get; set; } = 1f;
        public float alphaHitTestMinimumThreshold { get; set; }
        public bool hasBorder => sprite != null && sprite.border.sqrMagnitude() > 0f;
        public override Texture mainTexture => sprite != null ? sprite.texture : null;
        public float preferredWidth => sprite != null ? sprite.rect.width : 0f;
        public float preferredHeight => sprite != null ? sprite.rect.height : 0f;
        public override void SetNativeSize()
        {
            if (sprite != null && rectTransform != null) rectTransform.sizeDelta = sprite.rect.size;
        }
    }

    internal static class V4Ext { internal static float sqrMagnitude(this Vector4 v) => v.x * v.x + v.y * v.y + v.z * v.z + v.w * v.w; }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
        public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public override Texture mainTexture => texture;
        public override void SetNativeSize() { if (texture != null && rectTransform != null) rectTransform.sizeDelta = new Vector2(texture.width, texture.height); }
    }
}

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    [Serializable]
    public class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
        public int horizontal => left + right;
        public int vertical => top + bottom;
    }
}
