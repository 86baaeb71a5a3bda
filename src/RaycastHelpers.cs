/*
 * Ray casts that look for a component of a given type on what they hit.
 */
using System;
using UnityEngine;

public static class RaycastHelpers
{
    /// <summary>
    /// Casts from the origin along the direction; true when the nearest hit carries a T and the
    /// discard method (if any) does not turn it away. The hit point is given either way, or the
    /// origin when nothing is hit.
    /// </summary>
    public static bool TryHitFromPosition<T>(Vector3 origin, Vector3 direction, float maxDistance, int layerMask,
        Func<GameObject, bool> discardMethod, out T found, out Vector3 hitPosition) where T : class
    {
        found = null;
        hitPosition = origin;
        if (!Physics.Raycast(origin, direction, out RaycastHit hit, maxDistance, layerMask))
        {
            return false;
        }

        hitPosition = hit.point;
        if (discardMethod != null && discardMethod(hit.collider.gameObject))
        {
            return false;
        }

        found = hit.collider.GetComponentInParent<T>();
        return found != null;
    }

    /// <summary>Casts from the main camera through the screen position.</summary>
    public static bool TryHitFromScreenPosition<T>(Vector3 screenPosition, float maxDistance, int layerMask,
        Func<GameObject, bool> discardMethod, out T found, out Vector3 hitPosition) where T : class
    {
        Ray ray = Camera.main.ScreenPointToRay(screenPosition);
        return TryHitFromPosition(ray.origin, ray.direction, maxDistance, layerMask, discardMethod, out found, out hitPosition);
    }
}
