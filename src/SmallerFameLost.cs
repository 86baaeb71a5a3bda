/// <summary>
/// Returns 1 minus the level's entry, e.g. 0.1 gives 0.9.
/// </summary>
public class SmallerFameLost : BasicSkill
{
  public float GetMultipler() => 1f - this.MainValues[this.UpgradeLevel];
}
