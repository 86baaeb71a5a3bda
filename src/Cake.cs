/*
 * A baked cake in the kitchen: its id among the kitchen's things, the hashtags its ingredients and
 * decorations give it with their intensity, its layers (cakes stacked on it) and its outline.
 */
using System.Collections.Generic;
using System.Linq;
using CS.Cakes;
using UnityEngine;

public class Cake : Clickable
{
    public int id;
    /// <summary>How the cake is best baked.</summary>
    public Baking.BakingParameters BakingParameters;
    public int CurrentRoundedPortionCount;

    private int globalId;
    private CakeStackingComponent stackingComponent;

    /// <summary>The cake's hashtags with their intensity.</summary>
    public Dictionary<string, float> Hashtags { get; } = new Dictionary<string, float>();

    /// <summary>Given on first use and kept for the cake's life.</summary>
    public int GlobalId
    {
        get
        {
            if (globalId == 0)
            {
                globalId = Game.SaveLoadManager.GetGlobalId();
            }

            return globalId;
        }
    }

    public CakeStackingComponent StackingComponent => stackingComponent != null ? stackingComponent : stackingComponent = GetComponent<CakeStackingComponent>();

    public bool OutlineShown { get; private set; }
    public int OutlineColor { get; private set; }

    /// <summary>
    /// The strongest hashtags, as many as the configuration counts as a cake's own, strongest
    /// first.
    /// </summary>
    public Dictionary<string, float> GetTopHashtags()
    {
        return Hashtags.OrderByDescending(x => x.Value)
            .Take(Game.Configurations.Baking.HashtagsConfiguration.TopHashtagsCount)
            .ToDictionary(x => x.Key, x => x.Value);
    }

    /// <summary>The configured complexity for the cake's number of layers.</summary>
    public string GetCakeComplexity()
    {
        List<string> complexities = Game.Configurations.Baking.CakeComplexities;
        return complexities[Mathf.Min(StackingComponent.Layers, complexities.Count) - 1];
    }

    public void ShowCustomOutline(bool show, int color)
    {
        OutlineShown = show;
        OutlineColor = color;
    }

    public void HideOutline()
    {
        OutlineShown = false;
    }

    public bool IsOutlined()
    {
        return OutlineShown;
    }
}
