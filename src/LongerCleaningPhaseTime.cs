/// <summary>
/// Multiplier is 1 plus the level's entry, e.g. 0.3 gives 1.3.
/// </summary>
public class LongerCleaningPhaseTime : BasicSkill
{
  public float GetMultipler() => 1f + this.MainValues[this.UpgradeLevel];
}
