/*
 * Helpers for putting things on pizzas.
 */
using UnityEngine;

namespace Pizza
{
    public static class PizzaHelpers
    {
        /// <summary>Puts the piece at the position and attaches it to the pizza's ingredients.</summary>
        public static bool TryAttachDecorationItemToPizza(PizzaBase pizza, IPizzaDecorationProduct product, Vector3 position)
        {
            var ingredients = pizza != null ? pizza.PizzaIngredientsComponent : null;
            if (ingredients == null || product == null)
            {
                return false;
            }

            product.ProductGameObject.transform.position = position;
            ingredients.AttachProduct(product);
            return true;
        }
    }
}
