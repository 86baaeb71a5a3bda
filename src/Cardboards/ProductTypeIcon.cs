using System;
using UnityEngine;

namespace Cardboards
{
    /// <summary>
    /// The icon of a kind of product.
    /// </summary>
    [Serializable]
    public class ProductTypeIcon
    {
        public DishProductType ProductType;
        public Sprite icon;
    }
}
