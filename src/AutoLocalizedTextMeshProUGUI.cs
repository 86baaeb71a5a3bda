/*
 * A TextMesh Pro label whose text is set as a localization key and shown in the player's language.
 */
using TMPro;

public class AutoLocalizedTextMeshProUGUI : TextMeshProUGUI
{
    /// <summary>Off when the text set is already in the player's language.</summary>
    public bool LocalizeText { get; set; } = true;

    /// <summary>Whether the text takes the font of the language it is shown in.</summary>
    public bool LocalizeFont { get; set; }

    public override string text
    {
        get => base.text;
        set => base.text = LocalizeText ? Localization.Get(value) : value;
    }
}
