/*
 * Collector whose trigger reports items to the drawer as not fitting, which blocks the drawer from
 * closing.
 */
using UnityEngine;

public class DrawerInvalidItemCollector : DrawerItemCollector
{
    protected override void AddItemToDrawer(MovablePhysics item)
    {
        drawer.AddInvalidItemToDrawer(item);
    }

    protected override void RemoveItemFromDrawer(MovablePhysics item)
    {
        drawer.RemoveInvalidItemFromDrawer(item);
    }
}
