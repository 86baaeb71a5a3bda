/*
 * An object the player can carry and move between spawn points exposes its current and previous
 * spawn points, its physics, where it may go and its identifiers. It also takes callbacks for
 * clicks, holds, scrolls, picking, dropping and each move's start and end, and gives the rotation
 * it should end a move with.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A thing the player can pick up and move between spawn points.
/// </summary>
public interface IMovable : IOwnerable, IClickable
{
    GameObject gameObject { get; }
    SpawnPoint OwnerSpawnPoint { get; set; }
    SpawnPoint PreviousSpawnPoint { get; set; }
    bool PhysicsEnabled { get; }
    MovablePhysics PhysicsController { get; }
    List<Transform> NullParentWhenInHand { get; }
    List<MovableDestination> PossibleDestinations { get; }
    Vector3 MoveToContainerPivot { get; }
    int UniqueId { get; }
    int AssetId { get; }
    int GlobalId { get; set; }
    void RegisterToSpawnPoint(SpawnPoint spawnPoint);
    void UnRegisterFromSpawnPoint();
    bool OnLeftHold();
    bool OnScroll(bool next);
    SpawnPoint OnPick(SpawnPoint where);
    SpawnPoint OnDrop(SpawnPoint where);
    void OnMoveStart(SpawnPoint to);
    void OnMoveEnd(SpawnPoint to, Vector3 offset);
    Quaternion GetMoveEndRotation(SpawnPoint spawnPoint);
}
