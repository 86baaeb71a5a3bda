/*
 * Supplies the sauce tab's list: it takes the configured sauce-type recipes and keeps those whose
 * ID appears among the player's known sauce recipes, in configuration order.
 */
using System.Linq;
using Baking.GUI.PhoneUI;
using UnityEngine;

namespace Pizza.GUI.PhoneUI
{
    [AddComponentMenu("UI Pizza Sauce Panel")]
    public class SauceRecipesTabView : RecipesListViewTab
    {
        protected override System.Collections.Generic.List<PizzaRecipeBase> GetTargetRecipes()
        {
            return Game.Configurations.Pizza.Recipes.GetRecipes(PizzaRecipeType.SauceRecipe).Where(
                recipe => Game.Services.GetService<PizzaService>().RecipesManager.GetKnownSauceRecipes().Contains(recipe.ID)).ToList();
        }
    }
}
