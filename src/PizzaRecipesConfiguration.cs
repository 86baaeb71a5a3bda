/*
 * Every pizza and sauce recipe of the add-on, in the order the screens list them.
 */
using System.Collections.Generic;
using System.Linq;
using Pizza;
using UnityEngine;

public class PizzaRecipesConfiguration : ScriptableObject
{
    public List<PizzaRecipeBase> Recipes = new List<PizzaRecipeBase>();

    public List<PizzaRecipeBase> GetRecipes(PizzaRecipeType type)
    {
        return Recipes.Where(recipe => recipe.RecipeType == type).ToList();
    }
}
