/// <summary>
/// Multiplier of 1 plus MainValues at UpgradeLevel; 0.2 gives 1.2.
/// </summary>
public class LongerPreparationPhaseTime : BasicSkill
{
  public float GetMultipler() => 1f + this.MainValues[this.UpgradeLevel];
}
