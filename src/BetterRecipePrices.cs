/// <summary>
/// Multiplier shrinks with level: 1 minus MainValues at UpgradeLevel.
/// </summary>
public class BetterRecipePrices : BasicSkill
{
  public float GetMultipler() => 1f - this.MainValues[this.UpgradeLevel];
}
