/// <summary>
/// Level 0 gives 1, otherwise 1 divided by the level's value, shown as "2x"-style text; 2 gives
/// 0.5.
/// </summary>
public class SlowerGettingBurnt : BasicSkill
{
  public float GetMultipler()
  {
    return this.UpgradeLevel == 0 ? 1f : 1f / this.MainValues[this.UpgradeLevel];
  }

  public override string GetDescription(bool inScreenGUI)
  {
    return this.PrepareDescription(inScreenGUI, BasicSkill.FloatToStringFormatOption.Multiplication);
  }
}
