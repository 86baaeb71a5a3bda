/*
 * The pizza recipes the player knows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Pizza
{
    [Serializable]
    public class PizzaRecipesManager
    {
        /// <summary>
        /// GetKnownSauceRecipes returns this list itself, so a caller's changes land here.
        /// </summary>
        [SerializeField] private List<int> knownSauceRecipes = new List<int>();

        public List<int> GetKnownSauceRecipes()
        {
            return knownSauceRecipes;
        }

        public PizzaRecipeBase GetRecipe(PizzaRecipeType type, int id)
        {
            // Null when no recipe of this kind has the ID, such as 0 for an unknown sauce mix.
            return Game.Configurations.Pizza.Recipes.GetRecipes(type).Find(recipe => recipe.ID == id);
        }
    }
}
