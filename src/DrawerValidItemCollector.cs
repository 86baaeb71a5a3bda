/*
 * Collector whose trigger reports items to the drawer as contents that ride along when it closes.
 */
using UnityEngine;

public class DrawerValidItemCollector : DrawerItemCollector
{
    protected override void AddItemToDrawer(MovablePhysics item)
    {
        drawer.AddItemToDrawer(item);
    }

    protected override void RemoveItemFromDrawer(MovablePhysics item)
    {
        drawer.RemoveItemFromDrawer(item);
    }
}
