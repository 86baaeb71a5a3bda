/*
 * Shows one tracked ingredient row that compares a measured amount with a recipe target. SetData
 * must run first: it stores the ingredient ID and the target, then sets the name key, the icon and
 * the target label. UpdateTrackedValue then formats the current amount and restyles the row. The
 * row takes the normal style below a tolerance band, the error style above it and the highlight
 * style inside it.
 */
using System.Collections.Generic;
using CS.GUI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Pizza.GUI.PhoneUI
{
    [AddComponentMenu("UI Pizza Tracked Ingredient")]
    public class TrackedIngredientsListElement : MonoBehaviour
    {
        [Header("Ingredient Data")]
        [SerializeField] private Image ingredientIconImage;
        [SerializeField] private AutoLocalizedTextMeshProUGUI ingredientNameLabel;
        
        [Header("Bottom Panel")]
        [SerializeField] private Image backgroundImage;
        
        [SerializeField] private TextMeshProUGUI ingredientCurrentQuantityLabel;
        
        [SerializeField] private TextMeshProUGUI ingredientCurrentQuantityTypeLabel;
        [SerializeField] private TextMeshProUGUI ingredientTargetQuantityLabel;
        [SerializeField] private TextMeshProUGUI ingredientTargetQuantityTypeLabel;
        
        [SerializeField] private Image trackedStateIconImage;

        [Header("UI Style")]
        [SerializeField] private GUIStylesheet elementStylesheet;
        [SerializeField] private GUIStylesheet elementBackgroundStylesheet;


        public int IngredientID { get; private set; }
        public float IngredientTargetQuantity { get; private set; }

        /// <summary>
        /// The key is the product ID and the value is the target quantity; both are kept for the
        /// later tracked-value updates.
        /// </summary>
        public void SetData(KeyValuePair<int, float> ingredient)
        {
            IngredientID = ingredient.Key;
            IngredientTargetQuantity = ingredient.Value;

            // set ingredient name and icon on the left panel
            ingredientNameLabel.text = $"product_{IngredientID}";

            var productGroup = ProductsManager.Me.GetProductGroup(IngredientID);
            
            PresentationUtils.GetIcon(productGroup, out var icon, out _);
            ingredientIconImage.sprite = icon;
            // The product group's liquid and spice flags choose the formatting, and sulfix comes
            // back as the unit label shown beside the number.
            var quantity = PresentationUtils.GetProductCountString(out var sulfix, ingredient.Value, productGroup.type.Is(ProductType.Liquid), productGroup.type.Is(ProductType.Spice));
            ingredientTargetQuantityLabel.text = quantity;
            ingredientTargetQuantityTypeLabel.text = sulfix;
        }

        public void UpdateTrackedValue(float trackedIngredientQuantity)
        {
            var productGroup = ProductsManager.Me.GetProductGroup(IngredientID);
            
            // show tracked value for selected ingredient
            var quantity = PresentationUtils.GetProductCountString(out var sulfix, trackedIngredientQuantity, productGroup.type.Is(ProductType.Liquid), productGroup.type.Is(ProductType.Spice));
            ingredientCurrentQuantityLabel.text = quantity;
            ingredientCurrentQuantityTypeLabel.text = sulfix;
            
            // change color and sprite
            if (QuantityIsUnderTargetValue(trackedIngredientQuantity))
            {
                ingredientCurrentQuantityLabel.color = elementStylesheet.normalColor;
                trackedStateIconImage.sprite = elementStylesheet.normalSprite;
                backgroundImage.color = elementBackgroundStylesheet.normalColor;
            }
            else if (QuantityIsOverTargetValue(trackedIngredientQuantity))
            {
                ingredientCurrentQuantityLabel.color = elementStylesheet.errorColor;
                trackedStateIconImage.sprite = elementStylesheet.errorSprite;
                backgroundImage.color = elementBackgroundStylesheet.errorColor;
            }
            else
            {
                ingredientCurrentQuantityLabel.color = elementStylesheet.highlightColor;
                trackedStateIconImage.sprite = elementStylesheet.highlightSprite;
                backgroundImage.color = elementBackgroundStylesheet.highlightColor;
            }
        }

        private bool QuantityIsUnderTargetValue(float trackedIngredientQuantity)
        {
            // The tolerance is a percentage of the target, so a target of 0 collapses the band to
            // 0 and any positive tracked value counts as over.
            return trackedIngredientQuantity < IngredientTargetQuantity -
                (IngredientTargetQuantity * Game.Configurations.Pizza.Constants.ProcentageTresholdForRecipeApp / 100f);
        }

        private bool QuantityIsOverTargetValue(float trackedIngredientQuantity)
        {
            return trackedIngredientQuantity > IngredientTargetQuantity + 
                (IngredientTargetQuantity * Game.Configurations.Pizza.Constants.ProcentageTresholdForRecipeApp / 100f);
        }
    }
}
