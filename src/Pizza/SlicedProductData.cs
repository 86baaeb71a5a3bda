/*
 * A product that can go into a bain-marie in one way, and the product that way makes of it.
 */
using System;

namespace Pizza
{
    [Serializable]
    public class SlicedProductData
    {
        public int ProductID;
        public BemarInsidesType Type;
        public int ResultProductID;
    }
}
