/*
 * The rules of the day's custom menu: how many products are promoted and how many recipes a menu holds.
 */
using UnityEngine;

public class MenuSelectionSettings : ScriptableObject
{
    public int MinAvailablePromotedProducts = 3;

    /// <summary>The fewest recipes a menu may start the day with.</summary>
    public int MinRecipesInMenu = 3;
}
