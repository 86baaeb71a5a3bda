/*
 * When unlocked, adds timeToAdd, 60 by default, to all current recipes and spends the daily use.
 */
using UnityEngine;

public class TimeEnhancerPerk : OncePerDayPerk
{
  [SerializeField] private float timeToAdd = 60f;

  public void Execute()
  {
    if (!this.IsUnlock)
    {
      Debug.Log("Perk not unlocked");
    }
    else
    {
      LanleTix.TemporalSingleton<RecipesManager>.Me.AddTimeToCurrentRecipes(this.timeToAdd);
      this.PerkUsed();
    }
  }
}
