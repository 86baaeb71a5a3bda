/// <summary>
/// Returns 1 + MainValues[UpgradeLevel]; 0.25 at the current level yields 1.25.
/// </summary>
public class BetterFameRewards : BasicSkill
{
  public float GetMultipler() => 1f + this.MainValues[this.UpgradeLevel];
}
