/*
 * A product object lying in the kitchen.
 */
using UnityEngine;

public class Product : Clickable
{
    public ProductGroup group;

    public int ID => group.id;

    /// <summary>Whether this product is of the kind, or carries it as a component.</summary>
    public bool Is<T>() => this is T || GetComponent<T>() != null;

    protected override void sendInfoToHoverWindow()
    {
        CS.GUI.GUIKitchen.Me.hoverWindow.Show(this);
    }
}
