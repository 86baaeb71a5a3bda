/*
 * One ingredient slot of a recipe's page: the product's icon and name, or an empty slot.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Baking.GUI.PhoneUI.Bakedex
{
    public class RecipeIngredientElement : MonoBehaviour
    {
        [SerializeField] private Image iconImage;
        [SerializeField] private AutoLocalizedTextMeshProUGUI nameLabel;
        [SerializeField] private GameObject filledPresentation;
        [SerializeField] private GameObject emptyPresentation;

        public void SetVisible(bool visible)
        {
            gameObject.SetActive(visible);
        }

        /// <summary>Shows the product; the name is its localization key.</summary>
        public void SetData(Sprite icon, string nameKey)
        {
            iconImage.sprite = icon;
            nameLabel.text = nameKey;
            filledPresentation.SetActiveWithNullCheck(true);
            emptyPresentation.SetActiveWithNullCheck(false);
        }

        public void SetEmpty()
        {
            iconImage.sprite = null;
            nameLabel.text = string.Empty;
            filledPresentation.SetActiveWithNullCheck(false);
            emptyPresentation.SetActiveWithNullCheck(true);
        }
    }
}
