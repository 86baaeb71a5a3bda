/*
 * Makes decoration pieces from the piece prefabs it holds, one per product ID.
 */
using System.Collections.Generic;
using Pizza;
using UnityEngine;

namespace Pizza.Decoration
{
    /// <summary>
    /// Finds the prefab whose ProductID matches and clones it at the given position and rotation.
    /// When a parent is given, the clone is put under it and keeps its world pose. An ID with no
    /// prefab gives null.
    /// </summary>
    public class PizzaDecorationProductFactory : PizzaDecorationProductFactoryBase
    {
        [SerializeField] private List<PizzaDecorationProduct> prefabs = new List<PizzaDecorationProduct>();

        public override IPizzaDecorationProduct CreateProduct(int productId, Transform parent, Vector3 position, Quaternion rotation)
        {
            // If two prefabs share an ID, the first in the list wins.
            var prefab = prefabs.Find(p => p.ProductID == productId);
            if (prefab == null)
            {
                return null;
            }

            var product = Instantiate(prefab, position, rotation);
            // The clone is switched on even if the prefab was saved inactive.
            product.gameObject.SetActive(true);
            if (parent != null)
            {
                product.transform.SetParent(parent, true);
            }

            return product;
        }
    }
}
