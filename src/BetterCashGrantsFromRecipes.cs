/// <summary>
/// Cash multiplier is 1 plus MainValues at the level, e.g. 0.1 gives 1.1.
/// </summary>
public class BetterCashGrantsFromRecipes : BasicSkill
{
  public float GetMultipler() => 1f + this.MainValues[this.UpgradeLevel];
}
