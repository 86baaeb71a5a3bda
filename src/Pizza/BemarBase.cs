/*
 * A bain-marie of one product at the decoration counter: it holds an amount up to its capacity,
 * gives one portion per use, and shows itself in the decoration panels.
 */
using Pizza.Decoration;
using Pizza.GUI;
using UnityEngine;

namespace Pizza
{
    /// <summary>
    /// Holds a product amount that decorating draws down: each placement on a pizza takes one
    /// portion. Once less than one portion is left, it counts as empty and the decoration panels
    /// show it disabled. The panels read its amounts rounded to whole numbers.
    /// </summary>
    public class BemarBase : Tool, IPizzaDecorationInputProvider, IUIPizzaDecorateElement
    {
        [SerializeField] private int productId;
        [SerializeField] private PizzaDecorationInputSystemType inputSystemType;
        [SerializeField] protected float amount;
        [SerializeField] protected float capacity;
        [SerializeField] private float portion = 1f;
        private BemarContains bemarContains;

        public float Amount => amount;
        public float Capacity => capacity;
        /// <summary>
        /// Made on first read and then reused, so every caller gets the same wrapper.
        /// </summary>
        public BemarContains BemarContains => bemarContains ?? (bemarContains = new BemarContains(this));
        /// <summary>
        /// With portion 1 and amount 0.5 this is already true, so a leftover smaller than a portion
        /// counts as empty.
        /// </summary>
        public bool IsEmpty => amount < portion;

        public int DecorationProductId => productId;
        public PizzaDecorationInputSystemType DecorationInputSystemType => inputSystemType;

        public bool DecorateEnabled => !IsEmpty;
        public virtual string DecorateNameKey => "product_" + productId;
        public virtual Sprite DecorateIcon => TemporalSingleton<ProductsManager>.Me.GetProductGroup(productId)?.icon;
        public virtual bool DecorateUseCustomIcon => false;
        public virtual Color DecorateIconColor => Color.white;
        /// <summary>
        /// Format "0" rounds to a whole number, so 2.6 shows as 3.
        /// </summary>
        public string DecorateInBemarValue => amount.ToString("0");
        public string DecorateBemarCapacity => capacity.ToString("0");
        public string DecorateInHandValue => portion.ToString("0");

        protected override void sendInfoToHoverWindow()
        {
            CS.GUI.GUIKitchen.Me.hoverWindow.Show(this);
        }

        public void AfterOnPizzaPlace()
        {
            Take(portion);
        }

        public void Take(float taken)
        {
            // Floors at zero: amount 0.5 minus 1 gives 0, not -0.5.
            amount = Mathf.Max(0f, amount - taken);
        }
    }
}
