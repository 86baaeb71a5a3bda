/*
 * The configuration shared by every kitchen.
 */
using UnityEngine;

public class CommonConfiguration : ScriptableObject
{
    public ProductsConfiguration Products;
    public InputManagerConfiguration InputManager;
    public RecipesConfiguration Recipes;
}
