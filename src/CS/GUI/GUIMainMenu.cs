/*
 * The main menu's screen.
 */
namespace CS.GUI
{
    public class GUIMainMenu : GUIGenericWindow
    {
        public void Show()
        {
            OpenWindow();
        }
    }
}
