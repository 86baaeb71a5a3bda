/*
 * Puts the icon of an input button into a text, as a sprite tag of the text's icon sheet.
 */
public class TextIconsBank : Singleton<TextIconsBank>
{
    public string GetButtonSprite(string button, float scale)
    {
        return $"<size={scale * 100f:0}%><sprite name=\"{button}\"></size>";
    }
}
