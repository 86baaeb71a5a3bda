/*
 * A movable's physical side: the rigidbody that moves it, its renderers, whether it is kinematic
 * in the hand and on a table, the point it hangs by, and the slot it lies in now.
 */
using UnityEngine;

public class MovablePhysics : MonoBehaviour
{
    public bool kinematicInHand = true;
    public bool kinematicOnTable;

    public System.Collections.Generic.List<Collider> colliders => new System.Collections.Generic.List<Collider>(GetComponentsInChildren<Collider>(true));
    public Transform hookPoint;

    private Rigidbody moveRigidbody;

    public Rigidbody MoveRigidbody
    {
        get
        {
            if (moveRigidbody == null)
            {
                moveRigidbody = GetComponentInChildren<Rigidbody>(true);
            }

            return moveRigidbody;
        }
    }

    public Renderer[] Renderers => GetComponentsInChildren<Renderer>(true);

    public Renderer CurrentRenderer => GetComponentInChildren<Renderer>();

    public SpawnPoint SpawnPoint { get; private set; }

    /// <summary>Laid in a slot: it rests there.</summary>
    public void OnRegisterToSpawnPoint(SpawnPoint spawnPoint)
    {
        SpawnPoint = spawnPoint;
        if (MoveRigidbody != null)
        {
            MoveRigidbody.velocity = Vector3.zero;
            MoveRigidbody.angularVelocity = Vector3.zero;
        }
    }

    public void OnUnregisterFromSpawnPoint(SpawnPoint spawnPoint)
    {
        if (SpawnPoint == spawnPoint)
        {
            SpawnPoint = null;
        }
    }
}
