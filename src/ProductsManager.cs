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

    /// <summary>The kind of product with the id, among the scene's products and the added ones.</summary>
    public ProductGroup GetProductGroup(int id)
    {
        if (productsInScene == null)
        {
            FindProductsInScene();
        }

        return productsInScene.Select(p => p.group).Concat(additionalStartingProducts).FirstOrDefault(g => g != null && g.id == id);
    }

    protected void InvokeUnlockProductEvent(int id)
    {
        ProductUnlocked?.Invoke(id);
    }
}
