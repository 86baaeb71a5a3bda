/*
 * Which products are unlocked from the start, and which products unlock together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ProductsConfiguration : ScriptableObject
{
    [Serializable]
    public class Connection
    {
        public int productId;
        public List<int> connectedIds = new List<int>();
    }

    public List<int> UnlockedAtStartProductsIDs = new List<int>();
    public List<ProductGroup> Groups = new List<ProductGroup>();
    public List<Connection> connections = new List<Connection>();

    /// <summary>
    /// Gathers the connected ids from every connection whose productId matches, so several entries
    /// for one product are merged and repeated ids are kept. A product with no entry yields an
    /// empty sequence.
    /// </summary>
    public IEnumerable<int> GetConnectedProducts(int id)
    {
        return connections.Where(c => c.productId == id).SelectMany(c => c.connectedIds);
    }
}
