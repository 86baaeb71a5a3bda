/*
 * The game's configuration assets, as the game manager points at them.
 */
using UnityEngine;

public class Configurations : ScriptableObject
{
    public CommonConfiguration Common;
    public Shelter.ShelterConfiguration Shelter;
}
