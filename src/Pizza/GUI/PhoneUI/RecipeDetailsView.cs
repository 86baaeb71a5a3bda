/*
 * The pizza recipes app's details view: the recipe's name and icon, and a row per ingredient with
 * the amount it needs. While it is open, each row tracks how much of its product lies on the pizza
 * at the decoration spot the player is at.
 */
using System.Collections.Generic;
using System.Linq;
using Baking.GUI.PhoneUI;
using CS.GUI;
using Pizza.Decoration;
using UnityEngine;
using UnityEngine.UI;

namespace Pizza.GUI.PhoneUI
{
    public class RecipeDetailsView : MobileAppView
    {
        [System.Serializable]
        public class IngredientsListUI : UIContentPanel<RecipeDetailsView, TrackedIngredientsListElement, KeyValuePair<int, float>>
        {
            protected override void SetData(TrackedIngredientsListElement uiElement, KeyValuePair<int, float> dataElement)
            {
                uiElement.SetData(dataElement);
            }
        }

        [SerializeField] private AutoLocalizedTextMeshProUGUI recipeName;
        [SerializeField] private Image recipeIcon;
        [SerializeField] private IngredientsListUI ingredientsList;

        public void PrepareRecipeDetails(PizzaRecipeBase recipe)
        {
            recipeName.text = recipe.LocalizationKey;
            recipeIcon.sprite = recipe.RecipeIcon;
            ingredientsList.UpdateView(new List<KeyValuePair<int, float>>(recipe.Ingredients));
        }

        private void Update()
        {
            var pizza = Game.KitchenServices?.ObjectContainer.GetObject<PizzaDecorationFlowManager>()?.CurrentSpot?.CurrentPizza;
            if (pizza == null)
            {
                return;
            }

            foreach (var row in ingredientsList.DisplayedElements)
            {
                row.UpdateTrackedValue(pizza.PizzaIngredientsComponent.AttachedProducts.Where(p => p.ProductID == row.IngredientID).Sum(p => p.GramsQuantity));
            }
        }
    }
}
