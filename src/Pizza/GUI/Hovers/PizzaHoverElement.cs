/*
 * One ingredient row in a hover list. Fill binds it to a product group or a sauce. Refresh, which
 * also runs every frame from Update, redraws the name, amount, icon and thermal bars from that
 * binding and from the live Count and Products.
 */
using System.Collections.Generic;
using CS.GUI;
using UnityEngine;
using UnityEngine.UI;

namespace Pizza.GUI.Hovers
{
    public class PizzaHoverElement : MonoBehaviour
    {
        [SerializeField] private AutoLocalizedTextMeshProUGUI productName;
        [SerializeField] private TMPro.TextMeshProUGUI productCount;
        [SerializeField] private GameObject thermalSlider;
        [SerializeField] private Image icon;
        [SerializeField] private Image selectedFrame;
        [SerializeField] private Image greenFill;
        [SerializeField] private Image redFill;

        [SerializeField] private CustomColoredProduct sauceCustomIcon;
        [SerializeField] private bool ignoreNotSpiceMultiply;

        private ProductGroup group;
        public List<IPizzaDecorationProduct> Products { get; set; }
        /// <summary>
        /// Free means inactive, so taking a row activates it and freeing it hides it.
        /// </summary>
        public bool IsFree
        {
            get => !gameObject.activeSelf;
            set => gameObject.SetActive(!value);
        }
        public int ProductID { get; private set; }
        public float Count { get; set; }

        private void Awake()
        {
            Count = 0;
        }

        private void Update()
        {
            Refresh();
        }

        public void Fill(ProductGroup productGroup)
        {
            IsFree = false;
            group = productGroup;
            ProductID = productGroup.id;
            Refresh();
        }

        /// <summary>
        /// Clears the group, so the per-frame Refresh leaves a sauce row as set here. A known
        /// recipe supplies the icon, and an unknown mix shows the custom icon tinted with the
        /// sauce colour.
        /// </summary>
        public void Fill(PizzaSauceStats sauce)
        {
            group = null;
            var recipe = Game.Services.GetService<PizzaService>().RecipesManager.GetRecipe(PizzaRecipeType.SauceRecipe, sauce.RecipeID);
            if (recipe != null)
            {
                sauceCustomIcon.SetActive(false);
                icon.sprite = recipe.RecipeIcon;
            }
            else
            {
                sauceCustomIcon.SetActive(true);
                sauceCustomIcon.SetColor(sauce.GetColor());
            }
            productName.text = sauce.LocalizationKey;
        }

        /// <summary>
        /// Averages each piece's baking goodness weighted by its grams: 40 g at 80 and 10 g at 130
        /// give (3200 + 1300) / 50 = 90. With no pieces it returns 0.
        /// </summary>
        public float GetThermalGoodness()
        {
            if (Products == null || Products.Count == 0)
            {
                return 0;
            }
            float goodness = 0;
            float gramsQuantity = 0;
            foreach (var product in Products)
            {
                var quantity = product.GramsQuantity;
                goodness += product.GetThermalGoodness(GoodnesType.ThermalBaking) * quantity;
                gramsQuantity += quantity;
            }
            goodness /= gramsQuantity;
            return goodness;
        }

        public void UpdateThermal()
        {
            if (greenFill != null && redFill != null)
            {
                var goodness = GetThermalGoodness();
                // Green fills over goodness 0 to 100 and red over 100 to 200. A goodness of 90
                // gives green 0.9 and red 0, and 130 gives green 1 and red 0.3.
                var green = Mathf.Clamp(goodness, 0, 100) * 0.01f;
                var red = Mathf.Clamp(goodness - 100, 0, 100) * 0.01f;
                greenFill.fillAmount = green;
                redFill.fillAmount = red;
            }
        }

        public void Refresh()
        {
            if (group != null)
            {
                productName.gameObject.SetActive(true);
                // The key is assigned only when it differs, so the label is not rewritten every
                // frame.
                if (productName.text != "product_" + ProductID.ToString())
                    productName.text = "product_" + ProductID.ToString();
                if (group.type.Is(ProductType.Liquid) || group.type.Is(ProductType.Spice))
                {
                    // Liquids and spices show the count rounded up, so 12.3 displays as 13.
                    productCount.text = PresentationUtils.GetProductCountString(group, Mathf.Ceil(Count), "", ignoreNotSpiceMultiply);
                }
                else
                {
                    productCount.text = PresentationUtils.GetProductCountString(group, Count, "", ignoreNotSpiceMultiply);
                }
                if (thermalSlider != null)
                {
                    // Spices get no thermal bar, and their thermal values are never computed.
                    thermalSlider.SetActive(!group.type.Is(ProductType.Spice));
                }

                if(icon)
                {
                    icon.sprite = group.icon;
                    icon.enabled = icon.sprite != null;
                }
                if (!group.type.Is(ProductType.Spice))
                    UpdateThermal();
            }
        }
    }
}
