/*
 * When unlocked, resets the given recipe's timer and spends the daily use, even if the recipe is
 * null.
 */
using UnityEngine;

public class ResetDishTimePerk : OncePerDayPerk
{
  public void Execute(Recipe toReset)
  {
    if (!this.IsUnlock)
    {
      Debug.Log("Perk not unlocked");
    }
    else
    {
      if (toReset != null)
        LanleTix.TemporalSingleton<RecipesManager>.Me.ResetRecipeTime(toReset);
      this.PerkUsed();
    }
  }
}
