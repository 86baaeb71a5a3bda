/// <summary>
/// Multiplier of 1 minus MainValues[UpgradeLevel]; 0.05 gives 0.95.
/// </summary>
public class BetterSpicePrices : BasicSkill
{
  public float GetMultipler() => 1f - this.MainValues[this.UpgradeLevel];
}
