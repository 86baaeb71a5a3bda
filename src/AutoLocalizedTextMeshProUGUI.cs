/*
 * A TextMesh Pro label whose text is set as a localization key and shown in the player's language.
 */
using TMPro;

public class AutoLocalizedTextMeshProUGUI : TextMeshProUGUI
{
    public override string text
    {
        get => base.text;
        set => base.text = Localization.Get(value);
    }
}
