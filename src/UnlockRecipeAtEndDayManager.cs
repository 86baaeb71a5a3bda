/*
 * The recipes offered at the end of a day: locked recipes whose fame the player has reached, as
 * many as the end-of-day window shows at most. Unlocking one makes it known.
 */
using System.Collections.Generic;
using System.Linq;

public class UnlockRecipeAtEndDayManager : TemporalSingleton<UnlockRecipeAtEndDayManager>
{
    public List<Recipe> GetRecipesToOffer()
    {
        return TemporalSingleton<RecipesManager>.Me.lockedRecipes
            .Where(r => r.UnlockFame <= PlayerStats.Me.fameLevel)
            .Take(Constants.Me.MaxRecipesCountInUnlockRecipeAtEndDayManager)
            .ToList();
    }

    public bool ShouldShowWindow()
    {
        return GetRecipesToOffer().Count > 0;
    }

    public void UnlockRecipe(Recipe recipe)
    {
        RecipesManager recipes = TemporalSingleton<RecipesManager>.Me;
        recipes.lockedRecipes.Remove(recipe);
        recipes.knownRecipes.Add(recipe);
    }
}
