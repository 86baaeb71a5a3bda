/*
 * A kind of product (tomato, flour …), as an asset: every product object of the kind points at it.
 */
using UnityEngine;

public class ProductGroup : ScriptableObject
{
    public int id;
    public Sprite icon;
}
