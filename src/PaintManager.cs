/*
 * The paint (stains, splashes) on the kitchen's materials; resetting gives every painted material
 * its clean look back.
 */
using System.Collections.Generic;
using UnityEngine;

public class PaintManager : Singleton<PaintManager>
{
    private readonly Dictionary<Renderer, Color> cleanColors = new Dictionary<Renderer, Color>();

    public int PaintedCount => cleanColors.Count;

    public void Paint(Renderer target, Color color)
    {
        if (!cleanColors.ContainsKey(target))
        {
            cleanColors[target] = target.material.color;
        }

        target.material.color = color;
    }

    public void ResetAllMaterials()
    {
        foreach (KeyValuePair<Renderer, Color> painted in cleanColors)
        {
            if (painted.Key != null)
            {
                painted.Key.material.color = painted.Value;
            }
        }

        cleanColors.Clear();
    }
}
