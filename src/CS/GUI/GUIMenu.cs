/*
 * The main menu scene's screens.
 */
namespace CS.GUI
{
    public class GUIMenu : Singleton<GUIMenu>
    {
        public GUIMainMenu MainMenuUI;
    }
}
