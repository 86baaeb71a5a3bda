using UnityEngine;

/// <summary>
/// Marks a collider that only foresees collisions; it is not a part of the thing it belongs to.
/// </summary>
public class CollisionPredictionController : MonoBehaviour
{
}
