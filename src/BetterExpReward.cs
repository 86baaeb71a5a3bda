/// <summary>
/// Experience per star is the Constants default at level 0, otherwise MainValues truncated to int,
/// shown as plain numbers.
/// </summary>
public class BetterExpReward : BasicSkill
{
  public int GetExpPerStar()
  {
    return this.UpgradeLevel == 0 ? Constants.Me.RecipesExperiencePerStar : (int) this.MainValues[this.UpgradeLevel];
  }

  public override string GetDescription(bool inScreenGUI)
  {
    return this.PrepareDescription(inScreenGUI, BasicSkill.FloatToStringFormatOption.None);
  }
}
