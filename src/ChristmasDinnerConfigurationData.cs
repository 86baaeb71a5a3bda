/*
 * The Christmas dinner mode's settings: its kitchen, and the range and default of its game time
 * and of its number of cardboards.
 */
using UnityEngine;

public class ChristmasDinnerConfigurationData : ScriptableObject
{
    public static ChristmasDinnerConfigurationData Instance => Game.Configurations.ChristmasDinner;

    public string KitchenID;
    public int MinGameTime;
    public int MaxGameTime;
    public int DefaultGameTime;
    public int MinCardboardsNumber;
    public int MaxCardboardsNumber;
    public int DefaultCardboardsNumber;
}
