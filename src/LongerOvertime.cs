/// <summary>
/// Returns 1 + MainValues[UpgradeLevel]; an entry of 0.5 gives 1.5.
/// </summary>
public class LongerOvertime : BasicSkill
{
  public float GetMultipler() => 1f + this.MainValues[this.UpgradeLevel];
}
