// Stand-in for UnityEngine.UI's InputField and Dropdown (Unity UI package, not available here): text and
// choice kept, events raised; typing is done by setting text.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI;

public class InputField : Selectable
{
    [Serializable] public class SubmitEvent : UnityEvent<string> { }
    [Serializable] public class OnChangeEvent : UnityEvent<string> { }

    [SerializeField] string m_Text = "";
    [SerializeField] int m_CharacterLimit;
    bool m_Focused;

    protected InputField() { }

    public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
    public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
    public Text textComponent { get; set; }
    public Graphic placeholder { get; set; }
    public string text { get => m_Text; set => SetText(value, true); }

    void SetText(string value, bool notify)
    {
        value ??= "";
        if (m_CharacterLimit > 0 && value.Length > m_CharacterLimit) value = value.Substring(0, m_CharacterLimit);
        if (m_Text == value) return;
        m_Text = value;
        if (textComponent != null) textComponent.text = value;
        if (placeholder != null) placeholder.enabled = value.Length == 0;
        if (notify) onValueChanged.Invoke(value);
    }
    /// <summary>
    /// Focus is taken at once here and needs no text component; Unity's field does nothing without
    /// a text component and defers activation to its next update.
    /// </summary>
    public void ActivateInputField() { if (IsActive() && IsInteractable()) m_Focused = true; }
    public void DeactivateInputField()
    {
        if (!m_Focused) return;
        m_Focused = false;
        onEndEdit.Invoke(m_Text);
    }
    public override void OnSelect(BaseEventData eventData) { base.OnSelect(eventData); ActivateInputField(); }
    public override void OnDeselect(BaseEventData eventData) { DeactivateInputField(); base.OnDeselect(eventData); }
}

public class Dropdown : Selectable
{
    [Serializable] public class OptionData
    {
        public string text;
        public OptionData() { }
        public OptionData(string text) { this.text = text; }
    }
    [Serializable] public class DropdownEvent : UnityEvent<int> { }

    [SerializeField] List<OptionData> m_Options = new List<OptionData>();
    [SerializeField] int m_Value;
    public Text captionText;
    public DropdownEvent onValueChanged = new DropdownEvent();

    protected Dropdown() { }
    public int value { get => m_Value; set => Set(value, true); }
    void Set(int v, bool notify)
    {
        v = m_Options.Count == 0 ? 0 : Mathf.Clamp(v, 0, m_Options.Count - 1);
        if (m_Value == v) return;
        m_Value = v;
        RefreshShownValue();
        if (notify) onValueChanged.Invoke(v);
    }
    public void RefreshShownValue()
    {
        if (captionText != null) captionText.text = m_Value >= 0 && m_Value < m_Options.Count ? m_Options[m_Value].text ?? "" : "";
    }
    public void AddOptions(List<string> o) { foreach (var s in o) m_Options.Add(new OptionData(s)); RefreshShownValue(); }
    public void ClearOptions() { m_Options.Clear(); m_Value = 0; RefreshShownValue(); }
}
