/// <summary>
/// Returns 1 minus the current level's entry; 0.3 yields 0.7.
/// </summary>
public class BetterProductPrices : BasicSkill
{
  public float GetMultipler() => 1f - this.MainValues[this.UpgradeLevel];
}
