/// <summary>
/// Returns 1 at level 0, else the reciprocal of MainValues, e.g. 4 gives 0.25.
/// </summary>
public class SlowerGettingCold : BasicSkill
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
