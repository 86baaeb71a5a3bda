/*
 * The main menu scene's screens.
 */
using CS.GUI.GameModes;

namespace CS.GUI
{
    /// <summary>
    /// Holds the main menu and game modes screens, and swaps from the main menu to the game modes
    /// screen.
    /// </summary>
    public class GUIMenu : Singleton<GUIMenu>
    {
        public GUIMainMenu MainMenuUI;
        public GUIGameModesWindow GameModesUI;

        public void OpenGameModes()
        {
            MainMenuUI.gameObject.SetActive(false);
            GameModesUI.Show(null, null);
        }
    }
}
