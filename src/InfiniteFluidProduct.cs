/*
 * A bottle of liquid; nothing in this code pours from it, so its mass stays as set.
 */
using UnityEngine;

public class InfiniteFluidProduct : InfiniteProduct
{
    [SerializeField] private float mass = 1f;

    public override int Quantity => Mathf.CeilToInt(mass);

    public float GetMass() => mass;

    /// <summary>What a pour calls as the mass changes; the bottle with a fill shows it.</summary>
    public virtual void ChangeTransmissionRate()
    {
    }
}
