/// <summary>
/// Multiplier of 1 minus the level's value, e.g. 0.2 gives 0.8.
/// </summary>
public class BetterDecorationPrices : BasicSkill
{
  public float GetMultipler() => 1f - this.MainValues[this.UpgradeLevel];
}
