/*
 * A spot that gives out a movable by its ID, as the shop bundle holds it.
 */
using CS.GUI;
public class DummyMovableSpawner : Clickable
{
    public int DummyMovableToSpawnID;

    protected override void sendInfoToHoverWindow()
    {
        GUIKitchen.Me.hoverWindow.Show(this);
    }
}
