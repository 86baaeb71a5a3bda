/*
 * Opens the screens that a kitchen adds to the game's interface.
 */
using System;
using CS.GUI;

public class UIFacade
{
    /// <summary>The baking kitchen's tutorials window, set while that kitchen is loaded.</summary>
    public GUISingleInitWindow BakingTutorialsWindow { get; set; }

    /// <summary>Set while the baking kitchen's in-game tutorial shows a step.</summary>
    public bool IsShowingBakingInGameTutorial { get; set; }

    public void ShowBakingTutorialsWindow(Action onClose)
    {
        BakingTutorialsWindow.Show(onClose, null);
    }
}
