/*
 * A piece of a product (a slice, a chunk) lying in the kitchen.
 */
using UnityEngine;

public class ProductPart : MovableTool
{
    public int ID => stats.productID;

    /// <summary>The piece's mass, as its rigidbody holds it.</summary>
    public float GetMass() => PhysicsController.MoveRigidbody.mass;

    protected override void sendInfoToHoverWindow()
    {
        CS.GUI.GUIKitchen.Me.hoverWindow.Show(this);
    }

    /// <summary>Set on the pieces that fell out of a broken package.</summary>
    public bool FromBrokenPackage;

    /// <summary>The skewer the piece is on, if any.</summary>
    public GameObject OwnerSkewer;

    /// <summary>What it is, how much, how cooked, flavoured and warm.</summary>
    public ProductPartStats stats = new ProductPartStats();
}
