/*
 * The game's configuration assets, as the game manager points at them.
 */
using UnityEngine;

public class Configurations : ScriptableObject
{
    public CommonConfiguration Common;
    public ChristmasDinnerConfigurationData ChristmasDinner;
    public BakingConfiguration Baking;
    public PizzaConfiguration Pizza;
    public MenuSelectionSettings MenuSelectionSettings;
    public Shelter.ShelterConfiguration Shelter;
}
