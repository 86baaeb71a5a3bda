namespace CS.GUI
{
    /// <summary>
    /// The buttons a pause menu can offer.
    /// </summary>
    public enum GUIPauseMenuButtonType
    {
        Resume,
        SaveGame,
        LoadGame,
        LoadTutorial,
        Settings,
        BackToGameModes,
        BackToMenu,
        FoodNetworkTutorial,
        BakingTutorials,
        ExitGame,
    }
}
