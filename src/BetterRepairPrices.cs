/// <summary>
/// Returns 1 minus the level's MainValues entry, e.g. 0.15 gives 0.85.
/// </summary>
public class BetterRepairPrices : BasicSkill
{
  public float GetMultipler() => 1f - this.MainValues[this.UpgradeLevel];
}
