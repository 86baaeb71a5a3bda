/*
 * A product piece made for decorating a pizza (a slice, a whole piece, a spice or grated
 * topping). Its baking goodness is the heat its pizza has taken.
 */
using Pizza.Decoration;
using UnityEngine;

namespace Pizza
{
    public class PizzaDecorationProduct : MonoBehaviour, IPizzaDecorationProduct
    {
        [SerializeField] private int productID;
        [SerializeField] private float gramsQuantity;
        [SerializeField] private PizzaDecorationProductType productType;
        [SerializeField] private Collider mainCollider;
        [SerializeField] private MeshRenderer mainMeshRenderer;

        public int ProductID => productID;
        public float GramsQuantity => gramsQuantity;
        public GameObject ProductGameObject => gameObject;
        public Collider MainCollider => mainCollider;
        public Renderer MainMeshRenderer => mainMeshRenderer;
        public PizzaDecorationProductType ProductType => productType;

        public float GetThermalGoodness(GoodnesType goodnesType)
        {
            var heatTaker = GetComponentInParent<PizzaHeatTakerComponent>();
            return heatTaker != null ? heatTaker.TakenHeat : 0f;
        }
    }
}
