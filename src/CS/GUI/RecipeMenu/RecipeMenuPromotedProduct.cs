/*
 * One of the day's promoted products in the recipe menu builder: it marks the bonus while a
 * selected recipe needs the product, and its button filters the available recipes by it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI.RecipeMenu
{
    public class RecipeMenuPromotedProduct : MonoBehaviour
    {
        [SerializeField] private AutoLocalizedText productName;
        [SerializeField] private GameObject bonusMark;
        [SerializeField] private GameObject filterMark;
        [SerializeField] private Button filterButton;

        public int ProductID { get; private set; } = -1;

        private void Awake()
        {
            filterButton.onClick.AddListener(() => GUIMenuSelection.Me.GUIRecipeMenuCreationView.AvailableRecipesPanel.ApplyNewFilter(this));
        }

        public void SetPromotedProduct(int productID)
        {
            ProductID = productID;
            productName.text = "product_" + productID;
        }

        public void SetPromotedProductBonus(bool on)
        {
            bonusMark.SetActive(on);
        }

        public void SetFilterValue(bool on)
        {
            filterMark.SetActive(on);
        }
    }
}
