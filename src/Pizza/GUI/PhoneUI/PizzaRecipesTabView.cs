/*
 * Supplies the pizza tab's list: every configured pizza recipe, known or to be bought, in
 * configuration order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Pizza.GUI.PhoneUI
{
    [AddComponentMenu("UI Pizza Recipes Panel")]
    public class PizzaRecipesTabView : RecipesListViewTab
    {
        protected override List<PizzaRecipeBase> GetTargetRecipes()
        {
            return Game.Configurations.Pizza.Recipes.GetRecipes(PizzaRecipeType.PizzaRecipe);
        }
    }
}
