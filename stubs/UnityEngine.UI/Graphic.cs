// Stand-in for UnityEngine.UI's Graphic, MaskableGraphic, Text and Image (Unity UI package, not available
// here): they keep their state and draw nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public abstract class Graphic : UIBehaviour
{
    [SerializeField] protected Color m_Color = Color.white;
    [SerializeField] bool m_RaycastTarget = true;

    public virtual Color color { get => m_Color; set => m_Color = value; }
    public virtual bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }
    public RectTransform rectTransform => transform as RectTransform;
}

/// <summary>
/// MaskableGraphic adds nothing here; Unity's adds the maskable flag and the masking and culling
/// callbacks.
/// </summary>
public abstract class MaskableGraphic : Graphic
{
}

public class Text : MaskableGraphic
{
    [SerializeField] protected string m_Text = "";
    public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
}

public class Image : MaskableGraphic
{
    public enum Type { Simple, Sliced, Tiled, Filled }

    [SerializeField] Sprite m_Sprite;
    [SerializeField] float m_FillAmount = 1f;

    public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
    public Type type { get; set; }
    public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
}
