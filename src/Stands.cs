/*
 * The customer stands; before serving their clocks run faster, and serving brings them back to
 * normal speed.
 */
using UnityEngine;

public class Stands : MonoBehaviour
{
    public float TimeAcceleration = 1f;

    public void DecreaseTimeAcceleration(bool toNormal)
    {
        TimeAcceleration = toNormal ? 1f : Mathf.Max(1f, TimeAcceleration / 2f);
    }
}
