/*
 * A product that can go into a bain-marie in one way.
 */
using System;

namespace Pizza
{
    [Serializable]
    public class SlicedProductData
    {
        public int ProductID;
        public BemarInsidesType Type;
    }
}
