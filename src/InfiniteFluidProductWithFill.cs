/*
 * Shows how much liquid is left by scaling, and optionally moving, a fill object. Start records
 * the starting mass, and every ChangeTransmissionRate call refreshes the fill. The refresh blends
 * between the empty and full settings by the ratio of current mass to starting mass, and hides the
 * fill once that ratio reaches zero.
 */
using UnityEngine;

public class InfiniteFluidProductWithFill : InfiniteFluidProduct
{
    [SerializeField] private GameObject Fill = default;

    /// <summary>
    /// Axes set to 1 here follow the fill ratio; axes set to 0 keep the fill's current local scale.
    /// </summary>
    [SerializeField] private Vector3 scaleMask = Vector3.up;

    [SerializeField] private bool changePosition = default;
    [SerializeField] private Transform fillFullPosition = default;
    [SerializeField] private Transform fillEmptyPosition = default;

    [SerializeField] private Vector3 fillFullScale = Vector3.one;
    [SerializeField] private Vector3 fillEmptyScale = Vector3.zero;

    private float startingProductValue;

    protected override void Start()
    {
        base.Start();
        startingProductValue = GetMass();
    }

    public override void ChangeTransmissionRate()
    {
        base.ChangeTransmissionRate();
        SetFillHeight();
    }

    public void SetFillHeight()
    {
        float ratio = GetMass() / startingProductValue;

        if(changePosition)
            Fill.transform.position = Vector3.Lerp(fillEmptyPosition.position, fillFullPosition.position, ratio);

        // Example: mask (0,1,0), full (1,1,1), empty (0,0,0), current scale (2,3,2), ratio 0.25
        // (starting mass 200, now 50). The target is (2,1,2) and the empty end is (2,0,2), so the
        // lerp gives (2,0.25,2).
        Vector3 targetScale = Vector3.Scale(fillFullScale, scaleMask) + Vector3.Scale(Fill.transform.localScale, Vector3.one - scaleMask);

        Vector3 newScale = Vector3.Lerp(Vector3.Scale(fillEmptyScale, scaleMask) + Vector3.Scale(Fill.transform.localScale, Vector3.one - scaleMask), targetScale, ratio);

        Fill.transform.localScale = newScale;

        // Nothing here turns the fill back on once it has been hidden.
        if (ratio <= 0)
            Fill.SetActive(false);
    }
}
