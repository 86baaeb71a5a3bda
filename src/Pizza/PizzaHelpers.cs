/*
 * Helpers for putting things on pizzas.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Pizza
{
    public static class PizzaHelpers
    {
        /// <summary>Puts the piece at the position and attaches it to the pizza's ingredients.</summary>
        public static bool TryAttachDecorationItemToPizza(PizzaBase pizza, IPizzaDecorationProduct product, Vector3 position)
        {
            var ingredients = pizza != null ? pizza.PizzaIngredientsComponent : null;
            if (ingredients == null || product == null)
            {
                return false;
            }

            product.ProductGameObject.transform.position = position;
            ingredients.AttachProduct(product);
            return true;
        }
    
        /// <summary>
        /// The sauce these products make: the known sauce recipe of exactly these products, else an
        /// unknown mix (recipe 0). Null, with the reason, when there is nothing in it.
        /// </summary>
        public static PizzaSauceStats CreateSauce(Dictionary<int, float> ingredients, out string error, bool onlyKnown, bool unlockRecipe)
        {
            error = null;
            if (ingredients.Values.Sum() <= 0f)
            {
                error = "DLC_Pizza_sauce_no_ingredients";
                return null;
            }

            var recipe = Game.Configurations.Pizza.Recipes.Recipes.FirstOrDefault(r => r.RecipeType == PizzaRecipeType.SauceRecipe
                && r.Ingredients.Count == ingredients.Count && r.Ingredients.Keys.All(ingredients.ContainsKey));
            return new PizzaSauceStats
            {
                RecipeID = recipe != null ? recipe.ID : 0,
                Grams = ingredients.Values.Sum(),
                Ingredients = new Dictionary<int, float>(ingredients),
            };
        }
}
}
