// Stand-in for TextMesh Pro (TMPro; Unity package, not available here): text components that keep their text
// and settings, with a text info computed from the text; no glyphs are drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro;

public enum TextAlignmentOptions
{
    TopLeft = 257, Top = 258, TopRight = 260, Left = 513, Center = 514, Right = 516, Justified = 520,
    BottomLeft = 1025, Bottom = 1026, BottomRight = 1028, MidlineLeft = 4097, Midline = 4098, MidlineRight = 4100
}
[Flags] public enum FontStyles { Normal = 0, Bold = 1, Italic = 2, Underline = 4, LowerCase = 8, UpperCase = 16, SmallCaps = 32, Strikethrough = 64 }
public enum TextOverflowModes { Overflow, Ellipsis, Masking, Truncate, ScrollRect, Page, Linked }

public class TMP_FontAsset : ScriptableObject { }

public struct TMP_CharacterInfo
{
    public char character;
    public int index, lineNumber;
    public bool isVisible;
}
public struct TMP_LinkInfo
{
    internal string m_Id, m_Text;
    public string GetLinkID() => m_Id ?? "";
    public string GetLinkText() => m_Text ?? "";
}
public class TMP_TextInfo
{
    public int characterCount, spaceCount, wordCount, linkCount, lineCount, pageCount = 1;
    public TMP_CharacterInfo[] characterInfo = new TMP_CharacterInfo[0];
    public TMP_LinkInfo[] linkInfo = new TMP_LinkInfo[0];
}

public abstract class TMP_Text : MaskableGraphic
{
    [SerializeField] protected string m_text = "";
    TMP_TextInfo m_TextInfo;
    bool m_InfoDirty = true;

    public virtual string text { get => m_text; set { m_text = value ?? ""; m_InfoDirty = true; } }
    public TMP_FontAsset font { get; set; }
    public float fontSize { get; set; } = 36f;
    public float fontSizeMin { get; set; } = 18f;
    public float fontSizeMax { get; set; } = 72f;
    public bool enableAutoSizing { get; set; }
    public FontStyles fontStyle { get; set; }
    public TextAlignmentOptions alignment { get; set; } = TextAlignmentOptions.TopLeft;
    public bool enableWordWrapping { get; set; } = true;
    public TextOverflowModes overflowMode { get; set; }
    public bool richText { get; set; } = true;
    public Vector4 margin { get; set; }
    public int maxVisibleCharacters { get; set; } = 99999;
    public int maxVisibleLines { get; set; } = 99999;
    public float alpha { get => color.a; set { var c = color; c.a = value; color = c; } }
    public virtual float preferredWidth => TextMetrics.Width(GetParsedText(), fontSize);
    public virtual float preferredHeight => TextMetrics.Height(GetParsedText(), fontSize, 1f);
    public Vector2 GetPreferredValues() => new Vector2(preferredWidth, preferredHeight);
    public TMP_TextInfo textInfo { get { if (m_InfoDirty || m_TextInfo == null) ForceMeshUpdate(); return m_TextInfo; } }

    static readonly Regex s_Tags = new Regex("<[^<>]*>");
    static readonly Regex s_Links = new Regex("<link=\"?([^\">]*)\"?>(.*?)</link>", RegexOptions.Singleline);
    string Strip(string s) => richText ? s_Tags.Replace(s ?? "", "") : s ?? "";
    public string GetParsedText() => Strip(m_text);

    // Rebuilds textInfo from the text: characters, spaces, words, lines (by '\n') and links.
    public void ForceMeshUpdate(bool ignoreActiveState = false, bool forceTextReparsing = false)
    {
        m_InfoDirty = false;
        var info = m_TextInfo ??= new TMP_TextInfo();
        string parsed = GetParsedText();
        info.characterCount = parsed.Length;
        info.characterInfo = new TMP_CharacterInfo[parsed.Length];
        int line = 0;
        for (int i = 0; i < parsed.Length; i++)
        {
            info.characterInfo[i] = new TMP_CharacterInfo { character = parsed[i], index = i, lineNumber = line, isVisible = !char.IsWhiteSpace(parsed[i]) };
            if (parsed[i] == '\n') line++;
        }
        info.lineCount = parsed.Length == 0 ? 0 : line + 1;
        info.spaceCount = parsed.Split(' ').Length - 1;
        info.wordCount = parsed.Split(new[] { ' ', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries).Length;
        var links = new List<TMP_LinkInfo>();
        if (richText)
            foreach (Match m in s_Links.Matches(m_text ?? ""))
                links.Add(new TMP_LinkInfo { m_Id = m.Groups[1].Value, m_Text = Strip(m.Groups[2].Value) });
        info.linkInfo = links.ToArray();
        info.linkCount = links.Count;
    }

    public void SetText(string sourceText) => text = sourceText;
    public void SetText(string sourceText, bool syncTextInputBox) => text = sourceText;
    public void SetText(StringBuilder sourceText) => text = sourceText?.ToString();
    public void SetText(char[] sourceText) => text = new string(sourceText);
    public void SetText(string format, float arg0) => text = Format(format, arg0);
    public void SetText(string format, float arg0, float arg1) => text = Format(format, arg0, arg1);
    public void SetText(string format, float arg0, float arg1, float arg2) => text = Format(format, arg0, arg1, arg2);

    // TMP's own format: {i} or {i:d} where d is the number of decimals.
    static string Format(string format, params float[] args) => Regex.Replace(format ?? "", @"\{(\d)(?::(\d))?\}", m =>
    {
        int i = m.Groups[1].Value[0] - '0';
        if (i >= args.Length) return m.Value;
        return m.Groups[2].Success ? args[i].ToString("F" + m.Groups[2].Value, CultureInfo.InvariantCulture) : args[i].ToString(CultureInfo.InvariantCulture);
    });
}

public class TextMeshProUGUI : TMP_Text { }

public class TMP_InputField : Selectable
{
    public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
    [Serializable] public class SubmitEvent : UnityEngine.Events.UnityEvent<string> { }
    [Serializable] public class OnChangeEvent : UnityEngine.Events.UnityEvent<string> { }
    [Serializable] public class SelectionEvent : UnityEngine.Events.UnityEvent<string> { }

    [SerializeField] string m_Text = "";
    [SerializeField] int m_CharacterLimit;
    bool m_Focused;

    protected TMP_InputField() { }

    public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
    public SubmitEvent onSubmit { get; set; } = new SubmitEvent();
    public SelectionEvent onSelect { get; set; } = new SelectionEvent();
    public SelectionEvent onDeselect { get; set; } = new SelectionEvent();
    public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
    public TMP_Text textComponent { get; set; }
    public Graphic placeholder { get; set; }
    public int characterLimit { get => m_CharacterLimit; set { m_CharacterLimit = Math.Max(0, value); SetText(m_Text, true); } }
    public ContentType contentType { get; set; }
    public bool readOnly { get; set; }
    public bool isFocused => m_Focused;
    public int caretPosition { get; set; }
    public string text { get => m_Text; set => SetText(value, true); }
    public void SetTextWithoutNotify(string input) => SetText(input, false);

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

    public void ActivateInputField() { if (IsActive() && IsInteractable()) m_Focused = true; }
    public void DeactivateInputField(bool clearSelection = false)
    {
        if (!m_Focused) return;
        m_Focused = false;
        onEndEdit.Invoke(m_Text);
    }
    public override void OnSelect(UnityEngine.EventSystems.BaseEventData eventData) { base.OnSelect(eventData); onSelect.Invoke(m_Text); ActivateInputField(); }
    public override void OnDeselect(UnityEngine.EventSystems.BaseEventData eventData) { DeactivateInputField(); onDeselect.Invoke(m_Text); base.OnDeselect(eventData); }
    // Host helper: the player presses Enter in the field.
    public void Submit()
    {
        if (!IsActive() || !IsInteractable()) return;
        onSubmit.Invoke(m_Text);
        DeactivateInputField();
    }
}
