/*
 * A dispenser that gives its product without running out of pieces (a jar of spice, a bottle).
 */
using UnityEngine;

public class InfiniteProduct : Product
{
    /// <summary>How much it can still give; 0 once emptied.</summary>
    public virtual int Quantity => 1;

    protected virtual void Start()
    {
    }
}
