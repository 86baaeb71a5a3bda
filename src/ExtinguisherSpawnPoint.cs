/*
 * Rack for the extinguisher: an inactive extinguisher in hand can be hung here and an empty hand
 * can take it back, each with its own sound. While hanging, its rigidbody is kinematic, and it is
 * handed back to physics before the base unregisters it.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class ExtinguisherSpawnPoint : SpawnPoint
{
    public override void OnHover(bool over, bool beforeClick, bool lookForRange = true)
    {
        // Hover feedback appears only for an inactive extinguisher that CheckDestination accepts
        // for this point.
        if (Player.Me.ActiveMovable is Extinguisher && CheckDestination(Player.Me.ActiveMovable, this, false) &&
            !(Player.Me.ActiveMovable as Extinguisher).Active)
        {
            base.OnHover(over, beforeClick, lookForRange);
        }
    }

    public override void OnLeftClick()
    {
        if (Player.Me.ActiveMovable is Extinguisher)
        {
            if (!(Player.Me.ActiveMovable as Extinguisher).Active)
            {
                base.OnLeftClick();
                MasterAudio.PlaySound("ExtinguisherPut");
            }
        }
        else
        {
            // Picking up needs an item hanging here and nothing in the player's hand.
            if (spawn != null && Player.Me.ActiveMovable == null)
            {
                base.OnLeftClick();
                MasterAudio.PlaySound("ExtinguisherPick");
            }
        }
    }

    public override void RegisterMovable(IMovable toRegister, bool copy, bool pay, bool playSound = true, bool fromSave = false)
    {
        base.RegisterMovable(toRegister, copy, pay, playSound, fromSave);
        if (toRegister.PhysicsController.MoveRigidbody != null)
            toRegister.PhysicsController.MoveRigidbody.isKinematic = true;
    }

    public override IMovable UnregisterMovable(IMovable what, bool stayInHand = false)
    {
        if(what.PhysicsController.MoveRigidbody != null)
            what.PhysicsController.MoveRigidbody.isKinematic = false;
        return base.UnregisterMovable(what, stayInHand);
    }
}
