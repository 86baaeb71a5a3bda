/*
 * Perk whose description shows the Space key and which stops the player running when it is locked.
 */
using UnityEngine;

public class QuickSteps : BasicPerk
{
  public override bool IsUnlock
  {
    get => base.IsUnlock;
    protected set
    {
      base.IsUnlock = value;
      if (this.IsUnlock)
        return;
      Player.Me?.ClearIsRuning();
    }
  }

  /// <summary>
  /// Usable only with no active mop, movement enabled, and no active checkout stand.
  /// </summary>
  public bool CanUsePerk()
  {
    return !Mop.IsActive && Game.KitchenServices.KitchenInput.PlayerMovementEnabled && (CheckoutStand.Me == null || !CheckoutStand.Me.isActive);
  }

  public override string GetDescription()
  {
      return string.Format(base.GetDescription (), LanleTix.Singleton<TextIconsBank>.Me.GetButtonSprite ("Space", 1f));
  }
}
