/*
 * Replaces a recipe with a fresh draw at the player's fame level and the same workload intensity,
 * then spends the daily use.
 */
using BC.GamingPlatforms;
using UnityEngine;

public class RerollPerk : OncePerDayPerk
{
  public void Execute(Recipe toReroll)
  {
    if (!this.IsUnlock)
    {
      Debug.Log("Perk not unlocked");
    }
    else
    {
      if (toReroll != null)
      {
        RecipesManager.RecipeStart recipeStart =
          LanleTix.TemporalSingleton<RecipesManager>.Me.TryDrawRecipe(
            Constants.Me.GetFameLevelInfo(PlayerStats.Me.fameLevel), toReroll.WorkloadIntensity);
        // Swaps only when a draw came back with a different recipe; the REROLLS stat still rises
        // for any non-null recipe, and the daily use is spent even for null.
        if (recipeStart != null && recipeStart.recipe.ID != toReroll.ID)
        {
          if (toReroll.IsJurorRecipe)
            EventsManager.Me.SetJurorRecipe(recipeStart);
          else
            EventsManager.Me.GetRecipeEvent(toReroll)?.SetRecipe(recipeStart);
          LanleTix.TemporalSingleton<RecipesManager>.Me.SwitchRecipes(recipeStart, toReroll);
        }

        GamingPlatformManager.StatsAchievements.IncrementStatForAchievements("REROLLS", 1);
      }

      this.PerkUsed();
    }
  }
}
