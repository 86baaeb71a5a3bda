/// <summary>
/// Returns 1 - MainValues[UpgradeLevel]; an entry of 0.2 gives 0.8.
/// </summary>
public class LighterTasteJudgment : BasicSkill
{
  public float GetMultipler() => 1f - this.MainValues[this.UpgradeLevel];
}
