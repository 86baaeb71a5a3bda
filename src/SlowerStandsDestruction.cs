/// <summary>
/// Multiplier is 1 minus MainValues[UpgradeLevel]; 0.25 gives 0.75.
/// </summary>
public class SlowerStandsDestruction : BasicSkill
{
  public float GetMultipler() => 1f - this.MainValues[this.UpgradeLevel];
}
