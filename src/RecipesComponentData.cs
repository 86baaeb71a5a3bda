/*
 * How recipes are described to the player: the colours of their description texts.
 */
using System.Collections.Generic;
using UnityEngine;

public class RecipesComponentData
{
    public enum TextColor
    {
        Green,
        Red,
    }

    public static class RecipeDescription
    {
        public static readonly Dictionary<TextColor, Color> Colors = new Dictionary<TextColor, Color>
        {
            { TextColor.Green, new Color(0.33f, 0.8f, 0.3f) },
            { TextColor.Red, new Color(0.9f, 0.25f, 0.2f) },
        };
    }
}
