/*
 * The price of a thing the player buys, by its bundle kind and ID.
 */
using System;

[Serializable]
public class ItemPrice
{
    public AssetBundleType type;
    public int id;
    public float price;
}
