/// <summary>
/// Price multiplier is 1 - MainValues[UpgradeLevel], so 0.1 gives 0.9.
/// </summary>
public class BetterLiquidPrices : BasicSkill
{
  public float GetMultipler() => 1f - this.MainValues[this.UpgradeLevel];
}
