/// <summary>
/// StrikeCounter grows on each recipe ending with enough stars and resets otherwise; once it
/// reaches the Constants threshold, the multiplier is 1 plus the level's value.
/// </summary>
public class BetterFameOnStrike : BasicSkill
{
  public int StrikeCounter;

  public void ReportEndRecipe(int starCount)
  {
    if (Constants.Me.MinimalStarCountForStrike <= starCount)
      ++this.StrikeCounter;
    else
      this.StrikeCounter = 0;
  }

  public float GetMultipler()
  {
    float multipler = 1f;
    if (this.StrikeCounter >= Constants.Me.MinimalStrikeCounterForAddFame)
      multipler += this.MainValues[this.UpgradeLevel];
    return multipler;
  }
}
