/// <summary>
/// Returns 1 plus the current level's MainValues entry as a multiplier.
/// </summary>
public class BetterCookingPointGrantsFromRecipes : BasicSkill
{
  public float GetMultipler() => 1f + this.MainValues[this.UpgradeLevel];
}
