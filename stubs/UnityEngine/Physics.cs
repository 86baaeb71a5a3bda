// Stand-in for UnityEngine's colliders, Rigidbody, Physics and LayerMask (Unity engine, not available here):
// values only, no simulation; a ray query hits the bounds of colliders, the other queries find nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }
public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

public class Collider : Component
{
    public bool enabled { get; set; } = true;
    public bool isTrigger { get; set; }
    /// <summary>
    /// A plain Collider has zero-size bounds here, so raycasts and triggers skip it; Unity gives
    /// every collider its real world-space box.
    /// </summary>
    public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
}
public class BoxCollider : Collider
{
    public Vector3 center { get; set; }
    public Vector3 size { get; set; } = Vector3.one;
    /// <summary>
    /// Rotation is ignored here, since size is only scaled by lossyScale, whereas Unity's bounds
    /// enclose the rotated box.
    /// </summary>
    public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale));
}

public class Rigidbody : Component
{
    public Vector3 velocity { get; set; }
    public Vector3 angularVelocity { get; set; }
    public float mass { get; set; } = 1f;
    public bool isKinematic { get; set; }
    public Vector3 position { get => transform.position; set => transform.position = value; }
    public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
    public void MovePosition(Vector3 p) => transform.position = p;
    public void MoveRotation(Quaternion r) => transform.rotation = r;
    public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
    {
        if (isKinematic) return;
        velocity += mode == ForceMode.Impulse ? f / mass : mode == ForceMode.VelocityChange ? f : f * Time.fixedDeltaTime / (mode == ForceMode.Force ? mass : 1f);
    }
    /// <summary>
    /// The position is ignored, so no torque arises, unlike in Unity.
    /// </summary>
    public void AddForceAtPosition(Vector3 f, Vector3 p, ForceMode mode = ForceMode.Force) => AddForce(f, mode);
}

public struct ContactPoint
{
}
public class Collision
{
}

public static class Physics
{
    public const int DefaultRaycastLayers = -5;
    public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) => Raycast(ray.origin, ray.direction, out hit, maxDistance, layerMask, queryTriggerInteraction);
    // Casts against the bounds of the enabled colliders of active objects; the nearest one is hit. As in the
    // engine, a collider that holds the ray's start is not hit.
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
    {
        hit = default;
        Vector3 dir = direction.normalized;
        float best = maxDistance;
        foreach (Collider c in Object.FindObjectsOfType<Collider>())
        {
            Bounds b = c.bounds;
            if (!c.enabled || b.size == Vector3.zero || b.Contains(origin) || (layerMask & (1 << c.gameObject.layer)) == 0 || (c.isTrigger && queryTriggerInteraction == QueryTriggerInteraction.Ignore)) continue;
            float near = 0f, far = float.MaxValue;
            bool missed = false;
            for (int i = 0; i < 3 && !missed; i++)
            {
                if (Mathf.Abs(dir[i]) < 1e-6f) { missed = origin[i] < b.min[i] || origin[i] > b.max[i]; continue; }
                float t1 = (b.min[i] - origin[i]) / dir[i], t2 = (b.max[i] - origin[i]) / dir[i];
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
                missed = near > far;
            }
            if (missed || near > best) continue;
            best = near;
            // The normal is the reversed ray direction, not the surface normal Unity reports.
            hit = new RaycastHit { point = origin + dir * near, distance = near, collider = c, normal = -dir };
        }
        return hit.collider != null;
    }
    public static RaycastHit[] BoxCastAll(Vector3 center, Vector3 halfExtents, Vector3 direction, Quaternion orientation, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) => new RaycastHit[0];
    static readonly Dictionary<Collider, HashSet<Collider>> s_Overlaps = new Dictionary<Collider, HashSet<Collider>>();

    // Once a frame: the trigger colliders (with a size) tell the behaviours on their object which
    // solid colliders began or ceased to overlap their bounds (OnTriggerEnter, OnTriggerExit).
    internal static void StepTriggers()
    {
        Collider[] all = Object.FindObjectsOfType<Collider>();
        var seen = new HashSet<Collider>();
        foreach (Collider trigger in all)
        {
            if (!trigger.isTrigger || !trigger.enabled || trigger.bounds.size == Vector3.zero) continue;
            seen.Add(trigger);
            var now = new HashSet<Collider>();
            foreach (Collider c in all)
                if (c != trigger && c.enabled && !c.isTrigger && c.bounds.size != Vector3.zero && trigger.bounds.Intersects(c.bounds)) now.Add(c);
            s_Overlaps.TryGetValue(trigger, out var before);
            foreach (Collider c in now) if (before == null || !before.Contains(c)) SendTrigger(trigger, "OnTriggerEnter", c);
            if (before != null) foreach (Collider c in before) if (!now.Contains(c) && c != null) SendTrigger(trigger, "OnTriggerExit", c);
            s_Overlaps[trigger] = now;
        }
        foreach (Collider gone in new List<Collider>(s_Overlaps.Keys)) if (!seen.Contains(gone)) s_Overlaps.Remove(gone);
    }

    static void SendTrigger(Collider trigger, string message, Collider other)
    {
        // Only enabled behaviours on the trigger's own object get the message, and no Rigidbody is
        // needed; Unity sends it to disabled behaviours too, also tells the other collider's
        // object, and needs a Rigidbody on one side.
        foreach (MonoBehaviour mb in trigger.GetComponents<MonoBehaviour>())
            if (mb.enabled) Engine.Call(mb, Engine.FindMethod(mb.GetType(), message, true), new object[] { other });
    }

    internal static void ResetState() => s_Overlaps.Clear();
}

[Serializable]
public struct LayerMask
{
    static readonly List<string> s_Names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
    // Unknown names get the next free layer (from 8 up), so a name maps to the same layer for the whole run.
    public static int NameToLayer(string name)
    {
        if (string.IsNullOrEmpty(name)) return -1;
        int i = s_Names.IndexOf(name);
        if (i >= 0) return i;
        if (s_Names.Count >= 32) return -1;
        s_Names.Add(name);
        return s_Names.Count - 1;
    }
    public static int GetMask(params string[] names)
    {
        int m = 0;
        foreach (var n in names) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
        return m;
    }
}
