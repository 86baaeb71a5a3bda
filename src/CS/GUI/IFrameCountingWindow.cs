namespace CS.GUI
{
    /// <summary>
    /// A window that records the frames in which it last opened and closed.
    /// </summary>
    public interface IFrameCountingWindow
    {
    }
}
