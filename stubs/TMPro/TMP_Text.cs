// Stand-in for TextMesh Pro (TMPro; Unity package, not available here): text components that keep their
// text and settings, with a text info computed from the text; no glyphs are drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TMPro
{
    public enum TextAlignmentOptions
    {
        TopLeft = 257, Top = 258, TopRight = 260, TopJustified = 264, TopFlush = 272, TopGeoAligned = 288,
        Left = 513, Center = 514, Right = 516, Justified = 520, Flush = 528, CenterGeoAligned = 544,
        BottomLeft = 1025, Bottom = 1026, BottomRight = 1028, BottomJustified = 1032, BottomFlush = 1040, BottomGeoAligned = 1056,
        BaselineLeft = 2049, Baseline = 2050, BaselineRight = 2052, BaselineJustified = 2056, BaselineFlush = 2064, BaselineGeoAligned = 2080,
        MidlineLeft = 4097, Midline = 4098, MidlineRight = 4100, MidlineJustified = 4104, MidlineFlush = 4112, MidlineGeoAligned = 4128,
        CaplineLeft = 8193, Capline = 8194, CaplineRight = 8196, CaplineJustified = 8200, CaplineFlush = 8208, CaplineGeoAligned = 8224, Converted = 65535
    }
    public enum HorizontalAlignmentOptions { Left = 1, Center = 2, Right = 4, Justified = 8, Flush = 16, Geometry = 32 }
    public enum VerticalAlignmentOptions { Top = 256, Middle = 512, Bottom = 1024, Baseline = 2048, Geometry = 4096, Capline = 8192 }
    [Flags] public enum FontStyles { Normal = 0, Bold = 1, Italic = 2, Underline = 4, LowerCase = 8, UpperCase = 16, SmallCaps = 32, Strikethrough = 64, Superscript = 128, Subscript = 256, Highlight = 512 }
    public enum FontWeight { Thin = 100, ExtraLight = 200, Light = 300, Regular = 400, Medium = 500, SemiBold = 600, Bold = 700, Heavy = 800, Black = 900 }
    public enum TextOverflowModes { Overflow, Ellipsis, Masking, Truncate, ScrollRect, Page, Linked }
    public enum TextureMappingOptions { Character, Line, Paragraph, MatchAspect }
    public enum TextWrappingModes { NoWrap, Normal, PreserveWhitespace, PreserveWhitespaceNoWrap }

    public class TMP_Asset : ScriptableObject { public int hashCode; public Material material; }
    public class TMP_FontAsset : TMP_Asset { public List<TMP_FontAsset> fallbackFontAssetTable = new List<TMP_FontAsset>(); }
    public class TMP_SpriteAsset : TMP_Asset { }
    public class TMP_StyleSheet : ScriptableObject { }

    public struct TMP_CharacterInfo
    {
        public char character;
        public int index, lineNumber, pageNumber;
        public bool isVisible;
    }
    public struct TMP_LineInfo
    {
        public int characterCount, visibleCharacterCount, firstCharacterIndex, lastCharacterIndex;
    }
    public struct TMP_LinkInfo
    {
        public TMP_Text textComponent;
        public int hashCode, linkIdFirstCharacterIndex, linkIdLength, linkTextfirstCharacterIndex, linkTextLength;
        internal string m_Id, m_Text;
        public string GetLinkID() => m_Id ?? "";
        public string GetLinkText() => m_Text ?? "";
    }
    public struct TMP_WordInfo { public int firstCharacterIndex, lastCharacterIndex, characterCount; }

    public class TMP_TextInfo
    {
        public TMP_Text textComponent;
        public int characterCount, spriteCount, spaceCount, wordCount, linkCount, lineCount, pageCount = 1, materialCount = 1;
        public TMP_CharacterInfo[] characterInfo = new TMP_CharacterInfo[0];
        public TMP_LineInfo[] lineInfo = new TMP_LineInfo[0];
        public TMP_LinkInfo[] linkInfo = new TMP_LinkInfo[0];
        public TMP_WordInfo[] wordInfo = new TMP_WordInfo[0];
        public TMP_TextInfo() { }
        public TMP_TextInfo(TMP_Text textComponent) { this.textComponent = textComponent; }
        public void Clear() { characterCount = spaceCount = wordCount = linkCount = lineCount = 0; }
    }

    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] protected string m_text = "";
        [SerializeField] float m_FontSize = 36f;
        TMP_TextInfo m_TextInfo;
        bool m_InfoDirty = true;

        public virtual string text
        {
            get => m_text;
            set { m_text = value ?? ""; m_InfoDirty = true; havePropertiesChanged = true; }
        }
        public TMP_FontAsset font { get; set; }
        public virtual Material fontSharedMaterial { get; set; }
        public virtual Material fontMaterial { get => fontSharedMaterial ??= new Material(Shader.Find("TextMeshPro/Distance Field")); set => fontSharedMaterial = value; }
        public TMP_SpriteAsset spriteAsset { get; set; }
        public float fontSize { get => m_FontSize; set => m_FontSize = value; }
        public float fontSizeMin { get; set; } = 18f;
        public float fontSizeMax { get; set; } = 72f;
        public bool enableAutoSizing { get; set; }
        public FontStyles fontStyle { get; set; }
        public FontWeight fontWeight { get; set; } = FontWeight.Regular;
        public TextAlignmentOptions alignment { get; set; } = TextAlignmentOptions.TopLeft;
        public HorizontalAlignmentOptions horizontalAlignment { get; set; } = HorizontalAlignmentOptions.Left;
        public VerticalAlignmentOptions verticalAlignment { get; set; } = VerticalAlignmentOptions.Top;
        public bool enableWordWrapping { get; set; } = true;
        public TextWrappingModes textWrappingMode { get; set; } = TextWrappingModes.Normal;
        public TextOverflowModes overflowMode { get; set; }
        public bool richText { get; set; } = true;
        public bool isRightToLeftText { get; set; }
        public bool autoSizeTextContainer { get; set; }
        public bool enableKerning { get; set; } = true;
        public bool extraPadding { get; set; }
        public bool parseCtrlCharacters { get; set; } = true;
        public bool isOrthographic { get; set; } = true;
        public bool havePropertiesChanged { get; set; }
        public float characterSpacing { get; set; }
        public float wordSpacing { get; set; }
        public float lineSpacing { get; set; }
        public float paragraphSpacing { get; set; }
        public Vector4 margin { get; set; }
        public int maxVisibleCharacters { get; set; } = 99999;
        public int maxVisibleWords { get; set; } = 99999;
        public int maxVisibleLines { get; set; } = 99999;
        public int firstVisibleCharacter { get; set; }
        public int pageToDisplay { get; set; } = 1;
        public Color32 faceColor { get; set; } = new Color32(255, 255, 255, 255);
        public Color32 outlineColor { get; set; } = new Color32(0, 0, 0, 255);
        public float outlineWidth { get; set; }
        public bool enableVertexGradient { get; set; }
        public bool overrideColorTags { get; set; }
        public float alpha { get => color.a; set { var c = color; c.a = value; color = c; } }
        public bool isTextOverflowing => false;
        public bool isTextTruncated => false;
        public virtual float preferredWidth => TextMetrics.Width(GetParsedText(), m_FontSize);
        public virtual float preferredHeight => TextMetrics.Height(GetParsedText(), m_FontSize, 1f);
        public float renderedWidth => Math.Min(preferredWidth, rectTransform != null ? rectTransform.rect.width : preferredWidth);
        public float renderedHeight => Math.Min(preferredHeight, rectTransform != null ? rectTransform.rect.height : preferredHeight);
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(renderedWidth, renderedHeight, 0f));
        public Bounds textBounds => bounds;
        public TMP_TextInfo textInfo { get { if (m_InfoDirty || m_TextInfo == null) ForceMeshUpdate(); return m_TextInfo; } }

        public Vector2 GetPreferredValues() => new Vector2(preferredWidth, preferredHeight);
        public Vector2 GetPreferredValues(float width, float height) => GetPreferredValues();
        public Vector2 GetPreferredValues(string text) => new Vector2(TextMetrics.Width(Strip(text), m_FontSize), TextMetrics.Height(Strip(text), m_FontSize, 1f));
        public Vector2 GetRenderedValues() => new Vector2(renderedWidth, renderedHeight);
        public Vector2 GetRenderedValues(bool onlyVisibleCharacters) => GetRenderedValues();

        static readonly Regex s_Tags = new Regex("<[^<>]*>");
        static readonly Regex s_Links = new Regex("<link=\"?([^\">]*)\"?>(.*?)</link>", RegexOptions.Singleline);
        string Strip(string s) => richText ? s_Tags.Replace(s ?? "", "") : s ?? "";
        public string GetParsedText() => Strip(m_text);

        // Rebuilds textInfo from the text (characters, words, lines by '\n', links).
        public void ForceMeshUpdate() => ForceMeshUpdate(false, false);
        public virtual void ForceMeshUpdate(bool ignoreActiveState, bool forceTextReparsing = false)
        {
            m_InfoDirty = false;
            var info = m_TextInfo ??= new TMP_TextInfo(this);
            string parsed = GetParsedText();
            info.characterCount = parsed.Length;
            info.characterInfo = new TMP_CharacterInfo[parsed.Length];
            int line = 0, spaces = 0;
            var lines = new List<TMP_LineInfo>();
            int lineStart = 0;
            for (int i = 0; i < parsed.Length; i++)
            {
                char c = parsed[i];
                info.characterInfo[i] = new TMP_CharacterInfo { character = c, index = i, lineNumber = line, isVisible = !char.IsWhiteSpace(c) };
                if (c == ' ') spaces++;
                if (c == '\n') { lines.Add(Line(lineStart, i)); lineStart = i + 1; line++; }
            }
            if (parsed.Length > 0) lines.Add(Line(lineStart, parsed.Length - 1));
            info.lineInfo = lines.ToArray();
            info.lineCount = lines.Count;
            info.spaceCount = spaces;
            var words = parsed.Split(new[] { ' ', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            info.wordCount = words.Length;
            var links = new List<TMP_LinkInfo>();
            if (richText)
                foreach (Match m in s_Links.Matches(m_text ?? ""))
                    links.Add(new TMP_LinkInfo { textComponent = this, m_Id = m.Groups[1].Value, m_Text = Strip(m.Groups[2].Value), linkIdLength = m.Groups[1].Value.Length, linkTextLength = Strip(m.Groups[2].Value).Length });
            info.linkInfo = links.ToArray();
            info.linkCount = links.Count;
            info.pageCount = 1;
            havePropertiesChanged = false;
        }
        static TMP_LineInfo Line(int first, int last) => new TMP_LineInfo { firstCharacterIndex = first, lastCharacterIndex = last, characterCount = last - first + 1, visibleCharacterCount = last - first + 1 };

        public void SetText(string sourceText) => text = sourceText;
        public void SetText(string sourceText, bool syncTextInputBox) => text = sourceText;
        public void SetText(StringBuilder sourceText) => text = sourceText?.ToString();
        public void SetText(char[] sourceText) => text = new string(sourceText);
        public void SetCharArray(char[] sourceText) => text = new string(sourceText);
        public void SetText(string format, float arg0) => text = Format(format, arg0);
        public void SetText(string format, float arg0, float arg1) => text = Format(format, arg0, arg1);
        public void SetText(string format, float arg0, float arg1, float arg2) => text = Format(format, arg0, arg1, arg2);

        // TMP's format: {i} or {i:d} where d is the number of decimals.
        static string Format(string format, params float[] args) => Regex.Replace(format ?? "", @"\{(\d)(?::(\d))?\}", m =>
        {
            int i = m.Groups[1].Value[0] - '0';
            if (i >= args.Length) return m.Value;
            return m.Groups[2].Success ? args[i].ToString("F" + m.Groups[2].Value, CultureInfo.InvariantCulture) : args[i].ToString(CultureInfo.InvariantCulture);
        });

        public void UpdateMeshPadding() { }
        public void UpdateVertexData() { }
        public virtual void ClearMesh() { }
        public virtual void UpdateGeometry(Mesh mesh, int index) { }
        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
    }

    public class TextMeshProUGUI : TMP_Text, ILayoutElement
    {
        public float minWidth => 0f;
        public float flexibleWidth => -1f;
        public float minHeight => 0f;
        public float flexibleHeight => -1f;
        public int layoutPriority => 0;
    }

    [RequireComponent(typeof(MeshRenderer))]
    public class TextMeshPro : TMP_Text
    {
        public Renderer renderer => GetComponent<Renderer>();
        public int sortingOrder { get => renderer.sortingOrder; set => renderer.sortingOrder = value; }
        public int sortingLayerID { get => renderer.sortingLayerID; set => renderer.sortingLayerID = value; }
    }

    public static class TMP_TextUtilities
    {
        public static int FindIntersectingLink(TMP_Text text, Vector3 position, Camera camera) => -1;
        public static int FindIntersectingCharacter(TMP_Text text, Vector3 position, Camera camera, bool visibleOnly) => -1;
        public static int FindIntersectingWord(TMP_Text text, Vector3 position, Camera camera) => -1;
        public static bool IsIntersectingRectTransform(RectTransform rectTransform, Vector3 position, Camera camera) =>
            RectTransformUtility.RectangleContainsScreenPoint(rectTransform, position, camera);
    }

    public class TMP_InputField : Selectable, ISubmitHandler, IPointerClickHandler
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        public enum LineType { SingleLine, MultiLineSubmit, MultiLineNewline }
        public enum InputType { Standard, AutoCorrect, Password }
        public enum CharacterValidation { None, Digit, Integer, Decimal, Alphanumeric, Name, Regex, EmailAddress, CustomValidator }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SelectionEvent : UnityEvent<string> { }
        [Serializable] public class TextSelectionEvent : UnityEvent<string, int, int> { }
        [Serializable] public class TouchScreenKeyboardEvent : UnityEvent<TouchScreenKeyboard.Status> { }
        public delegate char OnValidateInput(string text, int charIndex, char addedChar);

        [SerializeField] string m_Text = "";
        [SerializeField] int m_CharacterLimit;
        [SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent(), m_OnSubmit = new SubmitEvent();
        [SerializeField] SelectionEvent m_OnSelect = new SelectionEvent(), m_OnDeselect = new SelectionEvent();
        [SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        [SerializeField] TMP_Text m_TextComponent;
        [SerializeField] Graphic m_Placeholder;
        bool m_Focused;

        protected TMP_InputField() { }

        public SubmitEvent onEndEdit { get => m_OnEndEdit; set => m_OnEndEdit = value; }
        public SubmitEvent onSubmit { get => m_OnSubmit; set => m_OnSubmit = value; }
        public SelectionEvent onSelect { get => m_OnSelect; set => m_OnSelect = value; }
        public SelectionEvent onDeselect { get => m_OnDeselect; set => m_OnDeselect = value; }
        public OnChangeEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
        public OnValidateInput onValidateInput { get; set; }
        public TMP_Text textComponent { get => m_TextComponent; set => m_TextComponent = value; }
        public Graphic placeholder { get => m_Placeholder; set => m_Placeholder = value; }
        public RectTransform textViewport { get; set; }
        public int characterLimit { get => m_CharacterLimit; set { m_CharacterLimit = Math.Max(0, value); SetText(m_Text, true); } }
        public ContentType contentType { get; set; }
        public LineType lineType { get; set; }
        public InputType inputType { get; set; }
        public CharacterValidation characterValidation { get; set; }
        public bool readOnly { get; set; }
        public bool richText { get; set; } = true;
        public bool multiLine => lineType != LineType.SingleLine;
        public bool isFocused => m_Focused;
        public bool resetOnDeActivation { get; set; } = true;
        public bool restoreOriginalTextOnEscape { get; set; } = true;
        public bool onFocusSelectAll { get; set; } = true;
        public float pointSize { get; set; } = 14f;
        public TMP_FontAsset fontAsset { get; set; }
        public int caretPosition { get; set; }
        public int stringPosition { get => caretPosition; set => caretPosition = value; }
        public int selectionAnchorPosition { get; set; }
        public int selectionFocusPosition { get; set; }
        public int selectionStringAnchorPosition { get; set; }
        public int selectionStringFocusPosition { get; set; }
        public Color caretColor { get; set; } = Color.black;
        public Color selectionColor { get; set; }
        public string text { get => m_Text; set => SetText(value, true); }
        public void SetTextWithoutNotify(string input) => SetText(input, false);

        void SetText(string value, bool notify)
        {
            value ??= "";
            if (m_CharacterLimit > 0 && value.Length > m_CharacterLimit) value = value.Substring(0, m_CharacterLimit);
            if (m_Text == value) return;
            m_Text = value;
            if (m_TextComponent != null) m_TextComponent.text = value;
            if (m_Placeholder != null) m_Placeholder.enabled = value.Length == 0;
            caretPosition = value.Length;
            if (notify) m_OnValueChanged.Invoke(value);
        }

        public void ActivateInputField() { if (IsActive() && IsInteractable()) m_Focused = true; }
        public void DeactivateInputField(bool clearSelection = false)
        {
            if (!m_Focused) return;
            m_Focused = false;
            m_OnEndEdit.Invoke(m_Text);
        }
        public void ForceLabelUpdate() { if (m_TextComponent != null) m_TextComponent.text = m_Text; }
        public void MoveTextEnd(bool shift) => caretPosition = m_Text.Length;
        public void MoveTextStart(bool shift) => caretPosition = 0;
        public void MoveToEndOfLine(bool shift, bool ctrl) => caretPosition = m_Text.Length;
        public void MoveToStartOfLine(bool shift, bool ctrl) => caretPosition = 0;
        public override void OnSelect(BaseEventData eventData) { base.OnSelect(eventData); m_OnSelect.Invoke(m_Text); ActivateInputField(); }
        public override void OnDeselect(BaseEventData eventData) { DeactivateInputField(); m_OnDeselect.Invoke(m_Text); base.OnDeselect(eventData); }
        public virtual void OnPointerClick(PointerEventData eventData) => ActivateInputField();
        public virtual void OnSubmit(BaseEventData eventData)
        {
            if (!IsActive() || !IsInteractable()) return;
            m_OnSubmit.Invoke(m_Text);
            DeactivateInputField();
        }
        // Host helper: types characters as the player would.
        public void TypeText(string chars)
        {
            if (readOnly) return;
            foreach (char ch in chars ?? "")
            {
                char c = onValidateInput != null ? onValidateInput(m_Text, m_Text.Length, ch) : ch;
                if (c == '\0') continue;
                if ((contentType == ContentType.IntegerNumber || characterValidation == CharacterValidation.Digit) && !char.IsDigit(c) && !(c == '-' && m_Text.Length == 0)) continue;
                text = m_Text + c;
            }
        }
    }
}

namespace UnityEngine
{
    public class TouchScreenKeyboard
    {
        public enum Status { Visible, Done, Canceled, LostFocus }
        public static bool isSupported => false;
    }
}
