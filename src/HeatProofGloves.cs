/*
 * Reports unlocked in the Baking game state, otherwise uses the stored flag.
 */
using System;

public class HeatProofGloves : BasicPerk
{
  public override bool IsUnlock
  {
    get
    {
      return GameManager.Me.GameState.HasFlag((Enum) GameState.Baking) || base.IsUnlock;
    }
  }
}
