/// <summary>
/// Tip multiplier is 1 plus the level's MainValues entry, e.g. 0.5 gives 1.5.
/// </summary>
public class BetterTips : BasicSkill
{
  public float GetMultipler() => 1f + this.MainValues[this.UpgradeLevel];
}
