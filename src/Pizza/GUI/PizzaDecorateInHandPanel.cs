/*
 * Fills the panel for the decoration element currently held, with its localized name, icon,
 * bain-marie count and in-hand count. For sauce elements with a custom icon, it also tints the
 * sauce overlay. The decorate window calls Show or Hide each time its selection changes or it
 * refreshes.
 */
using TMPro;
using Pizza.GUI.Hovers;
using UnityEngine;
using UnityEngine.UI;
 
namespace Pizza.GUI
{
    public class PizzaDecorateInHandPanel : MonoBehaviour
    {
        #region Serialize Fields
        [SerializeField]
        AutoLocalizedTextMeshProUGUI elementName;
 
        [SerializeField]
        TextMeshProUGUI inBemarCount;
 
        [SerializeField]
        TextMeshProUGUI inHandCount;
 
        [SerializeField]
        Image icon;
 
        [SerializeField]
        CustomColoredProduct sauceCustomIcon;
        #endregion
 
        #region Virtual Method
        public void Show(IUIPizzaDecorateElement element)
        {
            gameObject.SetActive(true);
 
            // The name key is resolved here, unlike in the hover panel, which assigns its key
            // straight to its label.
            elementName.text = Localization.Get(element.DecorateNameKey);
            icon.sprite = element.DecorateIcon;
 
            if (element.DecorateUseCustomIcon)
            {
                sauceCustomIcon.SetActive(true, true);
                sauceCustomIcon.SetColor(element.DecorateIconColor);
            }
            else
            {
                // The overlay is cleared explicitly, so a tint from an earlier sauce does not
                // remain when a topping is shown.
                sauceCustomIcon.SetActive(false, true);
            }
 
            inBemarCount.text = element.DecorateInBemarValue;
            // Shows the in-hand count where the hover panel would show capacity.
            inHandCount.text = element.DecorateInHandValue;
        }
 
        public void Hide()
        {
            gameObject.SetActive(false);
        }
        #endregion
    }
}
