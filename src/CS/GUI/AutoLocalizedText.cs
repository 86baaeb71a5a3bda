/*
 * A UI text whose text is set as a localization key and shown in the player's language.
 */
using UnityEngine.UI;

namespace CS.GUI
{
    public class AutoLocalizedText : Text
    {
        public override string text
        {
            get => base.text;
            set => base.text = Localization.Get(value);
        }
    }
}
