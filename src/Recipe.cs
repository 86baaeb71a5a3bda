/*
 * A dish the kitchen can be ordered: its id, the products it needs, how much work it is and how
 * long a customer waits for it. The recipes the player knows are templates; each order is a copy
 * of one whose timer runs while it is served.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Recipe : ScriptableObject
{
    public int ID;
    public List<int> neededProducts = new List<int>();
    public int WorkloadIntensity;
    public int UnlockFame;
    public Sprite image;

    /// <summary>The recipe this one is upgraded to; -1 when it has no upgrade.</summary>
    public int UpgradeID = -1;

    /// <summary>0 for a base recipe, one more for each upgrade above it.</summary>
    public int Tier;

    /// <summary>Cooking points the recipe costs to buy, or an upgrade to upgrade to.</summary>
    public int Price;

    /// <summary>The game content (base game or add-on) the recipe belongs to.</summary>
    public string contentID = "base";

    public bool IsBaseTier => Tier == 0;

    /// <summary>Whether the player may cancel an order of this recipe.</summary>
    public bool IsCancelable = true;

    /// <summary>Seconds a customer waits for the dish before the order runs out.</summary>
    public float timeInSeconds = 180f;

    /// <summary>Changes asked for on this order; a pinned template has none.</summary>
    public List<string> recipeModifiers;

    /// <summary>Whether the player is told when this order is discarded.</summary>
    public bool ShouldDiscardNotification = true;

    /// <summary>Whether this order is the fame juror's.</summary>
    public bool IsJurorRecipe;

    public float EstimatedTime { get; private set; }
    public float currentTime;

    public float RemainingTime => EstimatedTime - currentTime;

    /// <summary>Seconds as minutes and seconds, e.g. 75 as "1:15" and -5 as "-0:05".</summary>
    public static string TimeToMinuteString(float seconds)
    {
        int whole = Mathf.CeilToInt(Mathf.Abs(seconds));
        return (seconds < 0 ? "-" : "") + (whole / 60) + ":" + (whole % 60).ToString("00");
    }

    /// <summary>The parts of the dish, each with the steps that make it.</summary>
    public List<Recipes.DishComponentData> components = new List<Recipes.DishComponentData>();

    /// <summary>The products the dish needs; each kind once when asked for distinct ones.</summary>
    public List<int> GetRecipeNeededProducts(bool distinct = false)
    {
        return distinct ? neededProducts.Distinct().ToList() : neededProducts;
    }

    public string GetContentID()
    {
        return contentID;
    }

    public bool IsUpgradable()
    {
        return UpgradeID != -1;
    }

    /// <summary>Whether the player's fame level and cooking points allow buying this recipe.</summary>
    public bool CanBeUnlocked()
    {
        return UnlockFame <= PlayerStats.Me.fameLevel && PlayerStats.Me.cookingPoints >= Price;
    }

    /// <summary>A new order of this recipe, its timer set to the wait time the player's skills allow.</summary>
    public Recipe CreateOrder()
    {
        Recipe order = Instantiate(this);
        order.EstimatedTime = timeInSeconds * (SkillSystem.GetSkill<LongerRecipeTime>()?.GetMultipler() ?? 1f);
        order.currentTime = 0f;
        return order;
    }

    public void ResetTime()
    {
        currentTime = 0f;
    }

    public void AddTime(float seconds)
    {
        currentTime -= seconds;
    }
}
