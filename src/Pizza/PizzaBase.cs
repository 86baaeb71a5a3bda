/*
 * A rolled pizza base, with its name, icon, ingredients and the heat it has taken.
 */
using UnityEngine;

namespace Pizza
{
    public class PizzaBase : MonoBehaviour
    {
        [SerializeField] private string localizationKey = "pizza_base";
        [SerializeField] private Sprite icon;
        [SerializeField] private Color primaryColor = Color.white;
        [SerializeField] private PizzaSize size;

        public string LocalizationKey => localizationKey;
        public PizzaSize Size => size;
        public PizzaIngredientsComponent PizzaIngredientsComponent => GetComponent<PizzaIngredientsComponent>();
        public PizzaHeatTakerComponent PizzaHeatTakerComponent => GetComponent<PizzaHeatTakerComponent>();

        public Sprite GetIcon(out Color primaryColor)
        {
            primaryColor = this.primaryColor;
            return icon;
        }
    }
}
