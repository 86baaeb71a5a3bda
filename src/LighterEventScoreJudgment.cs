/// <summary>
/// Multiplier is 1 minus the current level's entry; 0.1 gives 0.9.
/// </summary>
public class LighterEventScoreJudgment : BasicSkill
{
  public float GetMultipler() => 1f - this.MainValues[this.UpgradeLevel];
}
