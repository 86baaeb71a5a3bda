/*
 * The slot in the player's hand: what the player holds lies here.
 */
using UnityEngine;

public class PlayerHandSpawnPoint : SpawnPoint
{
    /// <summary>Where the held item's pivot goes, in the hand's space.</summary>
    public Vector3 itemPivotTarget;
}
