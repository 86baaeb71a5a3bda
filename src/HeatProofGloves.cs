/*
 * Reports unlocked in the Baking game state, otherwise uses the stored flag.
 */
public class HeatProofGloves : BasicPerk
{
  public override bool IsUnlock
  {
    get
    {
      return GameManager.Me.GameState.HasFlag(GameState.Baking) || base.IsUnlock;
    }
  }
}
