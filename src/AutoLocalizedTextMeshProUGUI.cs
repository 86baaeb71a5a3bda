/*
 * A TextMesh Pro label whose text is set as a localization key and shown in the player's language.
 */
using TMPro;

public class AutoLocalizedTextMeshProUGUI : TextMeshProUGUI
{
    /// <summary>When off, a text set is shown as it is, already localized by its caller.</summary>
    public bool LocalizeText { get; set; } = true;

    public override string text
    {
        get => base.text;
        set => base.text = LocalizeText ? Localization.Get(value) : value;
    }
}
