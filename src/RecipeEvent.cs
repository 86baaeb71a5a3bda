/*
 * A game event tied to one order, such as a special guest's dish.
 */
using System;

[Serializable]
public class RecipeEvent
{
    public Recipe recipe;

    public void SetRecipe(RecipesManager.RecipeStart recipeStart)
    {
        recipe = recipeStart.recipe;
    }
}
