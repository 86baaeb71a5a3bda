/*
 * The shared materials the game tints things with.
 */
using UnityEngine;

public class MaterialsConfiguration : ScriptableObject
{
    public Material GreenHologramMaterial;
    public Material RedHologramMaterial;
}
