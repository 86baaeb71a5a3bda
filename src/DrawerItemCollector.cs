/*
 * Tracks movable items inside a trigger volume and tells the linked drawer, through subclass
 * hooks, when one enters or leaves. A per-item count of overlapping colliders makes multi-collider
 * items report only once each way. Disabling the collector reports every tracked item as gone.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class DrawerItemCollector : MonoBehaviour
{
    [SerializeField]
    protected Drawer drawer;

    readonly Dictionary<MovablePhysics, int> items = new Dictionary<MovablePhysics, int>();

    protected abstract void AddItemToDrawer(MovablePhysics item);
    protected abstract void RemoveItemFromDrawer(MovablePhysics item);

    private void OnDisable()
    {
        foreach (var pair in items)
        {
            RemoveItemFromDrawer(pair.Key);
        }
        items.Clear();
    }

    private void OnTriggerEnter(Collider other)
    {
        MovablePhysics item = other.GetComponentInParent<MovablePhysics>();
        if (item == null)
        {
            return;
        }

        // Colliders carrying a CollisionPredictionController are ignored on enter and exit;
        // product parts held by a skewer are not counted in.
        if (other.GetComponent<CollisionPredictionController>() != null)
        {
            return;
        }

        ProductPart productPart = item.GetComponent<ProductPart>();
        if (productPart != null && productPart.OwnerSkewer != null)
        {
            return;
        }

        // For example, an item with two colliders enters twice, count 1 then 2, and only the first
        // enter reports it. Leaving takes the count to 1 then 0, and only the 0 reports removal.
        if (!items.ContainsKey(item))
        {
            items.Add(item, 1);
            AddItemToDrawer(item);
            return;
        }
        items[item]++;
    }

    private void OnTriggerExit(Collider other)
    {
        MovablePhysics item = other.GetComponentInParent<MovablePhysics>();
        if (item == null)
        {
            return;
        }

        if (other.GetComponent<CollisionPredictionController>() != null)
        {
            return;
        }

        if (!items.ContainsKey(item))
        {
            return;
        }

        items[item]--;
        if (items[item] == 0)
        {
            items.Remove(item);
            RemoveItemFromDrawer(item);
        }
    }
}
