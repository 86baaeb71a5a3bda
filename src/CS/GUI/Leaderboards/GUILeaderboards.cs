namespace CS.GUI.Leaderboards
{
    /// <summary>
    /// The leaderboards' menu screen.
    /// </summary>
    public class GUILeaderboards : GUISingleInitWindow
    {
    }
}
