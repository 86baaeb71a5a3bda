/*
 * Holds a standard icon and a custom icon whose image can be tinted or given a sprite. SetActive
 * shows or hides the custom icon and, when toggleStandardIcon is set, gives the standard icon the
 * opposite state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Pizza.GUI.Hovers
{
    [System.Serializable]
    public class CustomColoredProduct
    {
        #region UI elemetns
        [SerializeField] Image targetImage;

        [SerializeField] GameObject standardIcon;
        [SerializeField] GameObject customIcon;
        #endregion

        public void SetActive(bool active, bool toggleStandardIcon = true)
        {
            // Passing false leaves the standard icon as it is; the hover panels call
            // SetActive(false, false) to hide only the custom icon.
            if (toggleStandardIcon)
            {
                standardIcon.SetActive(!active);
            }

            customIcon.SetActive(active);
        }

        public void SetColor(Color color)
        {
            targetImage.color = color;
        }

        public void SetIcon(Sprite sprite)
        {
            targetImage.sprite = sprite;
        }
    }
}
