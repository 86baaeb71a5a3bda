/*
 * Hover panel for either a whole product or a product part shown with the parts around it. Each
 * public Show sets which of the two is tracked, points the header and thermal view at it and sets
 * the price panel. The shared protected Show then activates the panel and draws the tastes and the
 * grate, slice and whole-use icons. Update shows the pick-up or buy hint and hides the panel once
 * neither a product nor a part is tracked.
 */
using System.Collections.Generic;
using Baking.GUI.Hovers;
using TMPro;
using CS.GUI;
using UnityEngine;
using UnityEngine.UI;

namespace Pizza.GUI.Hovers
{
    public class ProductHover : GUIObjectHover
    {
        public bool Initialized { get; private set; }
        public int CurrentTabIndex { get; private set; }

        public ProductPart HoveredPart { get; private set; } = null;
        public Product HoveredProduct { get; private set; } = null;
        public List<ProductPart> OtherParts { get; private set; } = null;
        [SerializeField] private ProductHoverHeader header;
        [SerializeField] private GUIHoverProductThermalState thermal;
        [SerializeField] private TextMeshProUGUI productSpawnerCountLabel;
        [SerializeField] private GameObject productSpawnerCountPanel;
        [SerializeField] private Scrollbar scrollbar;
        [SerializeField] private Image greenBar;
        [SerializeField] private Image redBar;
        [SerializeField] private ProductHoverTasteView tasteView;
        [SerializeField] private List<Image> propertyIcons;
        [SerializeField] private Color propertyDisabledColor;
        [SerializeField] private Color propertyEnabledColor;
        [SerializeField] private GameObject spiceSizeSelector;
        [SerializeField] private GameObject pricePanel;
        [SerializeField] private TMP_Text priceValue;

        protected void Show()
        {
            gameObject.SetActive(true);
            ShowTastes();
            ShowProperties();
        }

        /// <summary>
        /// A whole product gets no thermal view. Its price is shown rounded to a whole number by
        /// F0, unless it is an infinite product.
        /// </summary>
        public void Show(Product product)
        {
            HoveredPart = null;
            HoveredProduct = product;
            thermal.gameObject.SetActive(false);
            header.SetTrackedProduct(product);
            spiceSizeSelector.SetActive(false);
            if (product.Is<InfiniteProduct>())
            {
                pricePanel.SetActive(false);
            }
            else
            {
                pricePanel.SetActive(true);
                priceValue.SetText(PresentationUtils.GetPrice(product).ToString("F0"));
            }
            Show();
        }

        /// <summary>
        /// A part carries no price but does show the thermal view, and both the thermal view and
        /// the header also receive the other parts.
        /// </summary>
        public void Show(ProductPart part, List<ProductPart> others)
        {
            HoveredPart = part;
            HoveredProduct = null;
            OtherParts = others;
            thermal.gameObject.SetActive(true);
            thermal.SetTrackedProductPart(part, others);
            header.SetTrackedProductPart(part, others);
            spiceSizeSelector.SetActive(false);
            pricePanel.SetActive(false);
            Show();
        }

        public override void Hide()
        {
            if(IsShown)
            {
                base.Hide();
                header.SetTrackedProductPart(null, null);
                thermal.SetTrackedProductPart(null, null);
            }
        }

        private void ShowTastes()
        {
            // Tastes are drawn only for a part, together with its neighbouring parts.
            if(HoveredPart != null)
            {
                tasteView.Show(HoveredPart, OtherParts);
            }
        }

        private void ShowProperties()
        {
            if(HoveredPart != null || HoveredProduct != null)
            {
                // Uses the part's ID when a part is tracked, otherwise the product's.
                var productID = HoveredPart != null ? HoveredPart.ID : HoveredProduct.ID;
                // The entries are, in order, whether the product can be grated, sliced or used
                // whole. They match the first three property icons by index, so propertyIcons
                // needs at least three entries.
                var properties = new bool[3] {
                    Game.Configurations.Pizza.SlicedProducts.TryFindSlicedProductData(productID, BemarInsidesType.Grated, out var _),
                    Game.Configurations.Pizza.SlicedProducts.TryFindSlicedProductData(productID, BemarInsidesType.Sliced, out var _),
                    Game.Configurations.Pizza.SlicedProducts.TryFindSlicedProductData(productID, BemarInsidesType.Whole, out var _)
                };

                for(int i = 0; i < 3; i++)
                {
                    propertyIcons[i].color = properties[i] ? propertyEnabledColor : propertyDisabledColor;
                }
            }
            else
            {
                for(int i = 0; i < 3; i++)
                {
                    propertyIcons[i].color = propertyDisabledColor;
                }
            }
        }
        
        protected override void Update()
        {
            base.Update();
            // Infinite and canned products are tested first so they get the pick-up hint, and any
            // other product gets the buy hint.
            if((Game.KitchenServices.KitchenInput.CurrentHovered is InfiniteProduct or CannedProduct))
            {
                Game.Input.LeftClick.ShowUIHint("tut_pickup");
            }
            else if(Game.KitchenServices.KitchenInput.CurrentHovered is Product)
            {
                Game.Input.LeftClick.ShowUIHint("tut_buyprod");
            }
            if(scrollbar.isActiveAndEnabled)
                FakeCanvasPointer.ControlVerticalScroll(scrollbar, 10.0f, false, true);

            // Hides itself once both tracked references are null.
            if(HoveredProduct == null && HoveredPart == null)
            {
                Hide();
            }
        }
    }
}
