/*
 * A product piece that can lie on a pizza: its product ID, grams, object, collider and renderer,
 * kind, and how well it is baked.
 */
using Pizza.Decoration;
using UnityEngine;

namespace Pizza
{
    public interface IPizzaDecorationProduct
    {
        int ProductID { get; }
        float GramsQuantity { get; }
        GameObject ProductGameObject { get; }
        Collider MainCollider { get; }
        Renderer MainMeshRenderer { get; }
        PizzaDecorationProductType ProductType { get; }

        float GetThermalGoodness(GoodnesType goodnesType);
    }
}
