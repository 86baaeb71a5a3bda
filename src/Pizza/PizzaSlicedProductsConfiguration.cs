/*
 * The ways each product can go into a bain-marie.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pizza
{
    [Serializable]
    public class PizzaSlicedProductsConfiguration
    {
        /// <summary>
        /// One entry for each product and each way it can go in.
        /// </summary>
        public List<SlicedProductData> SlicedProducts = new List<SlicedProductData>();

        /// <summary>
        /// Both the product and the bain-marie kind must match, and the first match wins; with no
        /// match, data is null and the result is false.
        /// </summary>
        public bool TryFindSlicedProductData(int productId, BemarInsidesType type, out SlicedProductData data)
        {
            data = SlicedProducts.FirstOrDefault(x => x.ProductID == productId && x.Type == type);
            return data != null;
        }
    }
}
