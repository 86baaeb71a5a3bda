/*
 * The player's standard kitchen actions, which can be locked as a whole.
 */
using CS.PlayerLogic;
using UnityEngine;

public class ActionsManager : Singleton<ActionsManager>
{
    public bool StandardActionsAreLocked;

    /// <summary>Puts what the player holds into the slot; the callback runs when it lies there.</summary>
    public void Drop(SpawnPoint where, OnMoveEndCallback callback)
    {
        IMovable movable = Player.Me.ActiveMovable;
        if (movable == null || StandardActionsAreLocked)
        {
            return;
        }

        Move(movable, movable.OnDrop(where), callback);
    }

    /// <summary>Takes the movable into the player's hand.</summary>
    public void Pick(IMovable movable)
    {
        if (StandardActionsAreLocked)
        {
            return;
        }

        Move(movable, movable.OnPick(Player.Me.HandSpawnPoint), null);
        Singleton<Hintorial>.Me?.Send(movable is ProductPart ? HintorialType.FirstPickProduct : HintorialType.FirstPickTool);
    }

    private void Move(IMovable movable, SpawnPoint to, OnMoveEndCallback callback)
    {
        movable.OwnerSpawnPoint?.UnregisterMovable(movable, to.InHand);
        movable.OnMoveStart(to);

        // The move ends at the slot, lifted by what already lies there.
        Vector3 offset = to.MoveOffset(movable);
        movable.gameObject.transform.position = to.WhereTo.position + offset;
        movable.gameObject.transform.rotation = movable.GetMoveEndRotation(to);
        movable.OnMoveEnd(to, offset);
        to.RegisterMovable(movable, false, false);
        callback?.Invoke();
    }
}
