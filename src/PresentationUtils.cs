using UnityEngine;

/// <summary>
/// Easing curves for the game's panels.
/// </summary>
public static class PresentationUtils
{
    /// <summary>
    /// Eases t (0 to 1) with a sine raised to the power, holding 0 over the first margin and 1 over
    /// the last margin of the range.
    /// </summary>
    public static float SinPow01WithMargins(float t, float power, float startMargin, float endMargin)
    {
        float inner = Mathf.InverseLerp(startMargin, 1f - endMargin, t);
        return Mathf.Pow(Mathf.Sin(inner * Mathf.PI * 0.5f), power);
    }
}
