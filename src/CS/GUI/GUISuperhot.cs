namespace CS.GUI
{
    /// <summary>
    /// The special mode's menu screen.
    /// </summary>
    public class GUISuperhot : GUISingleInitWindow
    {
    }
}
