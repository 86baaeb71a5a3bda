/*
 * Puts the input buttons' icons into a localized text: each [button] in it becomes the button's
 * sprite tag, e.g. "Press [Space]" gives the text with the Space key's icon.
 */
using System.Text.RegularExpressions;

namespace Shelter.GUI
{
    public static class LocalizationHelpers
    {
        public static string GetTextFilledWithSprites(string text)
        {
            return Regex.Replace(text, @"\[([^\]]+)\]", m => TextIconsBank.Me.GetButtonSprite(m.Groups[1].Value, 1f));
        }
    }
}
