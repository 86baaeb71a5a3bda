/*
 * Keeps the kitchen's movables known after they are made, and keeps a movable's loose parts (those
 * listed to leave the hand's hierarchy) together with it as it moves.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class MovableBackup
{
    private static readonly List<GameObject> backups = new List<GameObject>();

    public static void AddBackup(GameObject movable, bool replace)
    {
        if (replace || !backups.Contains(movable))
        {
            backups.Remove(movable);
            backups.Add(movable);
        }
    }

    /// <summary>Takes the movable's loose parts out of its hierarchy, where they stay in place.</summary>
    public static void NullMovableParents(IMovable movable)
    {
        if (movable.NullParentWhenInHand == null)
        {
            return;
        }

        foreach (Transform part in movable.NullParentWhenInHand)
        {
            if (part != null)
            {
                part.SetParent(null, true);
            }
        }
    }

    /// <summary>Brings the movable's moving body back onto the movable itself.</summary>
    public static void CollapseMovable(IMovable movable)
    {
        Rigidbody body = movable.PhysicsController.MoveRigidbody;
        if (body != null)
        {
            body.transform.position = movable.gameObject.transform.position;
            body.transform.rotation = movable.gameObject.transform.rotation;
        }
    }

    /// <summary>The component of the type on the object or above it, interfaces too.</summary>
    public static T TryGetComponent<T>(GameObject gameObject) where T : class
    {
        return gameObject == null ? null : gameObject.GetComponentInParent<T>();
    }
}
