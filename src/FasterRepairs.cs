/// <summary>
/// Returns 1 minus MainValues[UpgradeLevel], e.g. 0.4 gives 0.6.
/// </summary>
public class FasterRepairs : BasicSkill
{
  public float GetMultipler() => 1f - this.MainValues[this.UpgradeLevel];
}
