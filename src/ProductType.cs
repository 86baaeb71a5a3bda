/*
 * What kind of product a product group is; a group may be of several kinds.
 */
using System;

[Flags]
public enum ProductType
{
    None = 0,
    Solid = 1,
    Liquid = 2,
    Spice = 4,
    LooseProduct = 8,
}
