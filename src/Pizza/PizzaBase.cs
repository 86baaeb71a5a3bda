/*
 * A rolled pizza base, with its name, icon, ingredients and the heat it has taken.
 */
using UnityEngine;

namespace Pizza
{
    public class PizzaBase : Clickable
    {
        [SerializeField] private string localizationKey = "pizza_base";
        [SerializeField] private Sprite icon;
        [SerializeField] private Color primaryColor = Color.white;
        /// <summary>
        /// Size and PizzaSize both return this one field.
        /// </summary>
        [SerializeField] private PizzaSize size;

        public string LocalizationKey => localizationKey;
        public PizzaSize Size => size;
        public PizzaSize PizzaSize => size;
        /// <summary>
        /// Each access looks the component up again on this same GameObject; it is null when the
        /// object has none, and PizzaHelpers then refuses to attach products.
        /// </summary>
        public PizzaIngredientsComponent PizzaIngredientsComponent => GetComponent<PizzaIngredientsComponent>();
        public PizzaHeatTakerComponent PizzaHeatTakerComponent => GetComponent<PizzaHeatTakerComponent>();

        protected override void sendInfoToHoverWindow()
        {
            CS.GUI.GUIKitchen.Me.hoverWindow.Show(this);
        }

        /// <summary>
        /// The icon comes back with its tint through the out parameter; the tint is white unless
        /// set.
        /// </summary>
        public Sprite GetIcon(out Color primaryColor)
        {
            primaryColor = this.primaryColor;
            return icon;
        }
    }
}
