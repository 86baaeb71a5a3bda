namespace CS.GUI
{
    /// <summary>
    /// The cooking school's menu screen.
    /// </summary>
    public class GUICookSchool : GUISingleInitWindow
    {
    }
}
