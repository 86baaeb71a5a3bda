/*
 * A bottle of liquid that pours its mass out; the rate it pours at follows what is left.
 */
using UnityEngine;

public class InfiniteFluidProduct : InfiniteProduct
{
    [SerializeField] private float mass = 1f;
    [SerializeField] private float pourRate = 0.1f;

    /// <summary>Mass poured per second now; none once empty.</summary>
    public float TransmissionRate { get; private set; }

    public override int Quantity => Mathf.CeilToInt(mass);

    public float GetMass() => mass;

    protected override void Start()
    {
        base.Start();
        TransmissionRate = mass > 0f ? pourRate : 0f;
    }

    /// <summary>Pours for the time; returns the mass that came out.</summary>
    public float Pour(float seconds)
    {
        float poured = Mathf.Min(mass, TransmissionRate * seconds);
        mass -= poured;
        ChangeTransmissionRate();
        return poured;
    }

    public virtual void ChangeTransmissionRate()
    {
        TransmissionRate = mass > 0f ? pourRate : 0f;
    }
}
