/*
 * The base of a mode's product unlocks: the product objects of the scene, the products a kitchen
 * adds at the start, and the unlock event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public abstract class ProductsManager : TemporalSingleton<ProductsManager>
{
    public List<ProductGroup> additionalStartingProducts = new List<ProductGroup>();

    protected List<Product> productsInScene;

    public event Action<int> ProductUnlocked;

    public abstract List<int> GetAvailableProductsIDs();
    public abstract bool IsProductUnlocked(int id);
    public abstract void UnlockProduct(int id, bool notify = false);
    public abstract void ResetProducts();

    public ProductGroup GetProductGroup(int id)
    {
        return Game.Configurations.Common.Products.Groups.Find(group => group.id == id);
    }

    public void UnlockProducts(IEnumerable<int> ids, bool notify)
    {
        foreach (int id in ids)
        {
            UnlockProduct(id, notify);
        }
    }

    /// <summary>Collects every product object of the scene, hidden ones too.</summary>
    protected void FindProductsInScene()
    {
        productsInScene = FindObjectsOfType<Product>(true).ToList();
    }

    /// <summary>Whether the product is another product melted (melted cheese …).</summary>
    public bool IsProductMeltedVersionOfAnotherProduct(int id)
    {
        return GetProductGroup(id)?.meltedVersionOf != null;
    }

    protected void InvokeUnlockProductEvent(int id)
    {
        ProductUnlocked?.Invoke(id);
    }
}
