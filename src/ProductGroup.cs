/*
 * A kind of product (tomato, flour …), as an asset: every product object of the kind points at it.
 */
using UnityEngine;

public class ProductGroup : ScriptableObject
{
    public int id;
    public ProductType type;
    public Sprite icon;
    /// <summary>One item of the product as it is sold: its amount.</summary>
    public ProductPartStats stats = new ProductPartStats();

    /// <summary>The product this one is the melted version of; none for most.</summary>
    public ProductGroup meltedVersionOf;
}
