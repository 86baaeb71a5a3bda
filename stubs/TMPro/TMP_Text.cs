// Stand-in for TextMesh Pro (TMPro; Unity package, not available here): text components that keep their text
// and settings; no glyphs are drawn.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro;

public abstract class TMP_Text : MaskableGraphic
{
    [SerializeField] protected string m_text = "";

    public virtual string text { get => m_text; set => m_text = value ?? ""; }

    public void SetText(string sourceText) => text = sourceText;
}

public class TextMeshProUGUI : TMP_Text { }

public class TMP_InputField : Selectable
{
    [Serializable] public class SubmitEvent : UnityEngine.Events.UnityEvent<string> { }
    [Serializable] public class OnChangeEvent : UnityEngine.Events.UnityEvent<string> { }
    [Serializable] public class SelectionEvent : UnityEngine.Events.UnityEvent<string> { }

    [SerializeField] string m_Text = "";
    [SerializeField] int m_CharacterLimit;
    bool m_Focused;

    protected TMP_InputField() { }

    public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
    public SelectionEvent onSelect { get; set; } = new SelectionEvent();
    public SelectionEvent onDeselect { get; set; } = new SelectionEvent();
    public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
    public TMP_Text textComponent { get; set; }
    public Graphic placeholder { get; set; }
    public int caretPosition { get; set; }
    public string text { get => m_Text; set => SetText(value, true); }

    void SetText(string value, bool notify)
    {
        value ??= "";
        if (m_CharacterLimit > 0 && value.Length > m_CharacterLimit) value = value.Substring(0, m_CharacterLimit);
        if (m_Text == value) return;
        m_Text = value;
        if (textComponent != null) textComponent.text = value;
        if (placeholder != null) placeholder.enabled = value.Length == 0;
        caretPosition = value.Length;
        if (notify) onValueChanged.Invoke(value);
    }

    /// <summary>
    /// Focus is taken at once here; the TMP field in Unity defers activation to its next update.
    /// </summary>
    public void ActivateInputField() { if (IsActive() && IsInteractable()) m_Focused = true; }
    /// <summary>
    /// The clearSelection argument is ignored in this stub; the TMP field in Unity uses it to clear
    /// the text selection when deactivating.
    /// </summary>
    public void DeactivateInputField(bool clearSelection = false)
    {
        if (!m_Focused) return;
        m_Focused = false;
        onEndEdit.Invoke(m_Text);
    }
    public override void OnSelect(UnityEngine.EventSystems.BaseEventData eventData) { base.OnSelect(eventData); onSelect.Invoke(m_Text); ActivateInputField(); }
    public override void OnDeselect(UnityEngine.EventSystems.BaseEventData eventData) { DeactivateInputField(); onDeselect.Invoke(m_Text); base.OnDeselect(eventData); }
}
