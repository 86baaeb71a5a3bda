/// <summary>
/// Returns 1 plus the current level's value; 0.15 yields 1.15.
/// </summary>
public class LongerRecipeTime : BasicSkill
{
  public float GetMultipler() => 1f + this.MainValues[this.UpgradeLevel];
}
