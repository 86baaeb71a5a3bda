/*
 * Fills a panel with the name, icon, bain-marie count and capacity of the decoration element under
 * the pointer. For sauce elements that use a custom icon, it also turns on the tinted sauce
 * overlay. The element's text values are already strings and are copied in without formatting.
 */
using TMPro;
using Pizza.GUI.Hovers;
using UnityEngine;
using UnityEngine.UI;

namespace Pizza.GUI
{
    public class PizzaDecorateHoverPanel : MonoBehaviour
    {
        #region Serialize Fields
        [SerializeField]
        AutoLocalizedTextMeshProUGUI elementName;

        [SerializeField]
        TextMeshProUGUI inBemarCount;

        [SerializeField] 
        TextMeshProUGUI bemarCapacity;
        
        [SerializeField]
        Image icon;

        [SerializeField]
        CustomColoredProduct sauceCustomIcon;
        #endregion

        #region Virtual Method
        public void Show(IUIPizzaDecorateElement element)
        {
            gameObject.SetActive(true);

            // The raw key is assigned to this label. The in-hand panel passes its key through
            // Localization.Get first.
            elementName.text = element.DecorateNameKey;
            icon.sprite = element.DecorateIcon;

            if (element.DecorateUseCustomIcon)
            {
                // The overlay is switched off for elements without a custom icon, so a tint left
                // from the previous element never stays on.
                sauceCustomIcon.SetActive(true, true);
                sauceCustomIcon.SetColor(element.DecorateIconColor);
            }
            else
            {
                sauceCustomIcon.SetActive(false, true);
            }

            inBemarCount.text = element.DecorateInBemarValue;
            bemarCapacity.text = element.DecorateBemarCapacity;
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
        #endregion
    }
}
