/*
 * Makes decoration product pieces by product ID.
 */
using Pizza;
using UnityEngine;

namespace Pizza.Decoration
{
    /// <summary>
    /// Turns a product ID into a decoration piece, with subclasses doing the making. The short
    /// overload makes an unparented piece at the world origin with no rotation.
    /// </summary>
    public abstract class PizzaDecorationProductFactoryBase : MonoBehaviour
    {
        public abstract IPizzaDecorationProduct CreateProduct(int productId, Transform parent, Vector3 position, Quaternion rotation);

        public IPizzaDecorationProduct CreateProduct(int productId)
        {
            return CreateProduct(productId, null, Vector3.zero, Quaternion.identity);
        }
    }
}
