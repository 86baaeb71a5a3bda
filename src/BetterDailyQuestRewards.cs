/// <summary>
/// Multiplier of 1 plus MainValues[UpgradeLevel]; level 0 uses entry 0.
/// </summary>
public class BetterDailyQuestRewards : BasicSkill
{
  public float GetMultipler() => 1f + this.MainValues[this.UpgradeLevel];
}
