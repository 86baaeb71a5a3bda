namespace CS.GUI.TV
{
    /// <summary>
    /// What the TV shows: the grid of order icons, one recipe's details, or its video.
    /// </summary>
    public enum TVUIMode
    {
        IconGrid,
        RecipeInfo,
        Video,
    }
}
