/*
 * Runs a hover window for a hovered warming container. Show subscribes to the fold's refresh event
 * and stores the container. It frees old rows and fills the header and contents info. It then
 * builds one row per sauce ingredient, refreshes the fold and toggles the panels. Rows come from a
 * pool: FreeRow reuses a row marked free or creates a new one under the content transform, and
 * ClearWindow only marks rows free. Each frame, Update scrolls, hides the window when no container
 * is set, and for sauces handles the fold toggle input and its hint. Hide removes the event
 * subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Baking.GUI.Hovers;
using CS.GUI;
using UnityEngine;
using UnityEngine.UI;

namespace Pizza.GUI.Hovers
{
    public class BemarHover : GUIObjectHover
    {
        /// <summary>
        /// Set by Show; while it is null, Update hides the window every frame.
        /// </summary>
        private BemarBase HoveredBemar;

        #region Descriptor

        [SerializeField] private AutoLocalizedTextMeshProUGUI headerText;
        [SerializeField] private AutoLocalizedTextMeshProUGUI productOrSauceText;

        [SerializeField] private Image headerIcon;
        [SerializeField] private Image productOrSauceImage;

        [SerializeField] private CustomColoredProduct customIcon;

        #endregion

        #region Products list

        [SerializeField] private float scrollSpeed = 10;
        [SerializeField] private TMPro.TMP_Text bemarCurrentQuantityText;
        [SerializeField] private TMPro.TMP_Text bemarMaxQuantityText;

        #endregion

        #region Products list

        [SerializeField] private ContainerHoverElement productPrefab;

        [SerializeField] private RectTransform contentTransform;

        [SerializeField] private UnityEngine.UI.Scrollbar scrollbar;

        [SerializeField] private Image headerShadow;
        [SerializeField] private Image contentBackground;

        [SerializeField] private GameObject productContent;
        [SerializeField] private GameObject windowContent;
        [SerializeField] private GameObject tooglePanel;

        [SerializeField] private HoverFold fold;

        #endregion

        #region Logic

        private List<ContainerHoverElement> spawnedProducts = new List<ContainerHoverElement>();

        private ContainerHoverElement FreeRow
        {
            get
            {
                // The first free row is reused; rows are never destroyed, so the pool only grows
                // to the largest count shown.
                var free = spawnedProducts.FirstOrDefault(x => x.IsFree);
                if (free != null)
                {
                    return free;
                }
                else
                {
                    ContainerHoverElement product = UnityEngine.Object.Instantiate(productPrefab);
                    spawnedProducts.Add(product);
                    product.transform.SetParent(contentTransform, false);
                    return product;
                }
            }
        }

        private List<ContainerHoverElement> visibleProducts
        {
            get
            {
                // A new list is built on each access; it counts the rows currently in use.
                return spawnedProducts.Where(x => !x.IsFree).ToList();
            }
        }

        #endregion

        protected override void Update()
        {
            base.Update();

            // Scroll input only drives the scrollbar while it is active and enabled.
            if(scrollbar.isActiveAndEnabled)
            {
                FakeCanvasPointer.ControlVerticalScroll(scrollbar, scrollSpeed, false, true);
            }

            if(HoveredBemar == null)
            {
                Hide();
                return;
            }

            if (HoveredBemar.BemarContains.PizzaSauceStats != null)
            {
                // When folded the hint offers "show more", and when unfolded it offers "show
                // less".
                var key = !fold.Fold ? "DLC_Pizza_hover_show_more" : "DLC_Pizza_hover_show_less";
                // ChangeFold is passed as the action to run when the hover content input fires.
                HandleHoverContentInput(fold.ChangeFold);

                Game.Input.ChangePickMode.ShowUIHint(key);
            }
        }

        private void UpdateBemarInfo(BemarBase bemar)
        {
            // The header text is a localization key built from the container's id.
            headerText.text = $"dummy_{bemar.id}";
            Sprite icon = null;
            Sprite placesIcon = null;

            PresentationUtils.GetIcon(bemar, out icon, out placesIcon);

            headerIcon.sprite = icon;

            // A sauce takes its icon from the matching known recipe, or a tinted custom icon when
            // none matches; its quantities are formatted in grams.
            if(bemar.BemarContains.PizzaSauceStats != null)
            {
                var recipeBase = Game.Services.GetService<PizzaService>().RecipesManager.GetRecipe(PizzaRecipeType.SauceRecipe, bemar.BemarContains.PizzaSauceStats.RecipeID);

                if (recipeBase != null)
                {
                    customIcon.SetActive(false, true);
                    productOrSauceImage.sprite = recipeBase.RecipeIcon;
                }
                else
                {
                    customIcon.SetActive(true, true);
                    customIcon.SetColor(bemar.BemarContains.PizzaSauceStats.GetColor());
                }

                productOrSauceText.text = bemar.BemarContains.PizzaSauceStats.LocalizationKey;
                bemarCurrentQuantityText.text = PresentationUtils.GetProductCountString(bemar.BemarContains.CurrentGramsWeight,
                    true, false, "", true);
                bemarMaxQuantityText.text = PresentationUtils.GetProductCountString(bemar.BemarContains.CurrentContainsMaximumGramsWeight,
                                        true, false, "", true);
            }
            else if(!bemar.BemarContains.IsEmpty)
            {
                customIcon.SetActive(false, true);
                productOrSauceText.text = $"product_{bemar.BemarContains.CurrentContainsIDToCreate}";
                // A plain product takes its name from CurrentContainsIDToCreate, but its icon and
                // quantities from the group for CurrentContainsID; if no group is found those keep
                // their old values.
                var match = ProductsManager.Me.GetProductGroup(bemar.BemarContains.CurrentContainsID);

                if(match != null)
                {
                    productOrSauceImage.sprite = match.icon;

                    bemarCurrentQuantityText.text = PresentationUtils.GetProductCountString(match,
                        bemar.BemarContains.CurrentGramsWeight, "", true);
                    bemarMaxQuantityText.text = PresentationUtils.GetProductCountString(match,
                        bemar.BemarContains.CurrentContainsMaximumGramsWeight, "", true);
                }
            }

        }

        public void Show(BemarBase bemar)
        {
            // This subscription is paired with the unsubscription in Hide.
            fold.Refreshing += Fold_Refreshing;
            gameObject.SetActive(true);
            HoveredBemar = bemar;
            // Rows are freed before PrepareProductsToShow so the previous container's rows are
            // reused rather than added to.
            ClearWindow();
            UpdateBemarInfo(bemar);
            PrepareProductsToShow(bemar);
            // Refresh raises Refreshing, so RefreshShowIngredeints(false) runs here. When folded
            // it frees and rebuilds the rows; otherwise it deactivates every row object.
            fold.Refresh();
            windowContent.SetActive(!bemar.BemarContains.IsEmpty);
            // The fold toggle is offered only for a sauce that produced at least one row.
            tooglePanel.SetActive(HoveredBemar.BemarContains.PizzaSauceStats != null && visibleProducts.Count > 0);
            // The header shadow shows only when no rows are in use.
            headerShadow.gameObject.SetActive(visibleProducts.Count == 0);

            productContent.SetActive(!bemar.BemarContains.IsEmpty && HoveredBemar.BemarContains.PizzaSauceStats != null);
            // With atShwo true the rows are not rebuilt again; in the unfolded state they are
            // still hidden.
            RefreshShowIngredeints(true);
        }

        private void Fold_Refreshing()
        {
            RefreshShowIngredeints(false);
        }

        private void RefreshShowIngredeints(bool atShwo)
        {
            if (fold.Fold)
            {
                // A rebuild happens only when the fold itself changes, because Show has already
                // built the rows.
                if(!atShwo)
                {
                    ClearWindow();
                    PrepareProductsToShow(HoveredBemar);
                }
            }
            else
            {
                foreach (var item in spawnedProducts)
                {
                    item.gameObject.SetActive(false);
                }
            }
        }

        public override void Hide()
        {
            // The base hide and row clearing run only when the window is shown, but the
            // unsubscription runs every time.
            if (IsShown)
            {
                base.Hide();
                ClearWindow();
            }

            fold.Refreshing -= Fold_Refreshing;
        }

        private void ClearWindow()
        {
            foreach (var product in spawnedProducts)
            {
                product.IsFree = true;
            }
        }
        private void PrepareProductsToShow(BemarBase bemar)
        {
            if (bemar.BemarContains.PizzaSauceStats != null)
            {
                var ingredients = bemar.BemarContains.PizzaSauceStats.Ingredients;

                var totalQuantity = bemar.BemarContains.PizzaSauceStats.Quantity;

                foreach (var ingredient in ingredients)
                {
                    int productID = ingredient.Key;
                    var productGroup = ProductsManager.Me.GetProductGroup(productID);

                    // Each ingredient's share of the sauce quantity is scaled to the current
                    // weight and rounded. For example, 30 out of 120 with 400 g in the container
                    // gives 0.25 × 400 = 100.
                    var quntity = Mathf.Round((ingredient.Value / totalQuantity) * bemar.BemarContains.CurrentGramsWeight);
                    PrepareRow(productGroup, quntity);
                }
            }
        }

        private void PrepareRow(ProductGroup productGroup, float quantity)
        {
            // FreeRow may create a row; marking it in use before filling keeps the next FreeRow
            // call from returning the same row.
            ContainerHoverElement row = FreeRow;
            row.IsFree = false;
            row.Count = quantity;

            row.Fill(productGroup);
        }
    }
}
