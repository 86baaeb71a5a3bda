/*
 * A plain object the player can carry and place (a fan, a decoration); it is saved where it stands
 * unless its saving is blocked.
 */
public class DummyMovable : MovableTool
{
    /// <summary>Set on objects that are not kept in saves.</summary>
    public bool SaveIsBlocked { get; set; }

    protected override void sendInfoToHoverWindow()
    {
        CS.GUI.GUIKitchen.Me.hoverWindow.Show(this);
    }

    public virtual void Start()
    {
    }

    public override MovableSave SaveMovable()
    {
        return SaveIsBlocked ? null : new DummySave().Set(this);
    }
}
