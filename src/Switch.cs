/*
 * A kitchen fixture the player switches by clicking (doors, drawers). It keeps how many times it
 * was switched (Mode), steps the player back when it would hit them, and saves its state.
 */
using UnityEngine;

public abstract class Switch : Tool, ISaveable
{
    [Header("Switch")]
    public Transform PointToMovePlayer;
    public float DistanceToMove;

    public int Mode { get; set; }

    /// <summary>The transform whose rotation the save keeps.</summary>
    public virtual Transform TransformRotateSaveFor => transform;

    public int SavePriority => 0;

    public abstract ISavePack SaveYourself();

    protected virtual void OnDestroy()
    {
        Game.SaveLoadManager.UnregisterFromSave(this);
    }

    /// <summary>Moves the player to the point when they stand nearer than the distance.</summary>
    protected void MovePlayerWhenIsTooClose(Transform point, float distance)
    {
        if (point != null && Player.Me != null && Vector3.Distance(Player.Me.transform.position, transform.position) < distance)
        {
            Player.Me.transform.position = point.position;
        }
    }

    /// <summary>As MovePlayerWhenIsTooClose, measured on the floor; the player keeps their height.</summary>
    protected void MovePlayerWhenIsTooCloseIgnoringYAxis(Transform point, float distance)
    {
        if (point == null || Player.Me == null)
        {
            return;
        }

        Vector3 player = Player.Me.transform.position;
        Vector3 offset = player - transform.position;
        offset.y = 0f;
        if (offset.magnitude < distance)
        {
            Player.Me.transform.position = new Vector3(point.position.x, player.y, point.position.z);
        }
    }
}
