/*
 * Hover panel for a sauce machine. Show records the machine, frees the pooled rows, fills the
 * header and attached bemar info, lists one row per ingredient in the machine's container and sets
 * the empty-state objects. A timer started in Awake refreshes, ten times a second, a preview of
 * the sauce the current ingredients would make, shown only while the PizzaioloEyePizzaPerk is
 * unlocked. The fold drives the ingredient list through its Refreshing event, subscribed in Show
 * and removed in Hide. Update hides the panel when no machine is tracked.
 */
using System.Collections.Generic;
using System.Linq;
using Baking.GUI.Hovers;
using Pizza;
using CS.GUI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Pizza.GUI.Hovers
{
    public class TermomixHover : GUIObjectHover
    {
        [SerializeField] private float scrollSpeed = 10;
        [SerializeField] private AutoLocalizedTextMeshProUGUI headerText;
        [SerializeField] private Image headerIcon;
        [SerializeField] private ContainerHoverElement productPrefab;
        [SerializeField] private RectTransform contentTransform;
        [SerializeField] private Scrollbar scrollbar;
        [SerializeField] protected Image headerShadow;
        [SerializeField] protected Image contentBackground;
        [SerializeField] protected GameObject insertProductsInfo;
        [SerializeField] protected GameObject products;
        [SerializeField] protected GameObject tooglePanel;
        [SerializeField] protected GameObject sauceOutput;
        [SerializeField] protected HoverFold fold;
        private List<ContainerHoverElement> spawnedProducts = new List<ContainerHoverElement>();
        [SerializeField] private BemarContainsInfo bemarContainsInfo;
        [SerializeField] private AutoLocalizedTextMeshProUGUI sauceText;
        [SerializeField] private AutoLocalizedTextMeshProUGUI noSauceText;
        [SerializeField] private Image sauceIcon;
        [SerializeField] private Image noSauceIcon;
        [SerializeField] private CustomColoredProduct customIcon;
        protected PizzaSauceMachine HoveredMachine;

        /// <summary>
        /// Returns the first inactive pooled row, or creates one, keeps it in the pool and parents
        /// it under the content without keeping its world position.
        /// </summary>
        private ContainerHoverElement FreeRow
        {
            get
            {
                ContainerHoverElement row = spawnedProducts.FirstOrDefault(x => x.IsFree);
                if(row != null)
                    return row;

                row = Instantiate(productPrefab);
                spawnedProducts.Add(row);
                row.transform.SetParent(contentTransform, false);
                return row;
            }
        }

        protected List<ContainerHoverElement> visibleProducts => spawnedProducts.Where(x => !x.IsFree).ToList();

        private void Awake()
        {
            // Runs the preview refresh every 0.1 s after a 0.1 s delay, separately from Update.
            InvokeRepeating(nameof(UpdateSauceOutput), 0.1f, 0.1f);
        }

        private void UpdateSauceOutput()
        {
            // The preview stays hidden unless the perk exists and is unlocked.
            var targetVisible = false;
            if(SkillSystem.TryGetPerk(out PizzaioloEyePizzaPerk perk))
            {
                targetVisible = perk.IsUnlock;
            }
            sauceOutput.SetActive(targetVisible);
            if(targetVisible && HoveredMachine != null)
            {
                if(Game.Services.TryGetService(out PizzaService pizzaService) && pizzaService.RecipesManager != null)
                {
                    // Computes sauce stats from the machine's current ingredients; the error text
                    // is not read.
                    var stats = PizzaHelpers.CreateSauce(HoveredMachine.Container.CurrentIngredients,out string error, false, false);
                    // A null result or an empty machine shows the no-sauce text and icon instead.
                    if(stats != null && !HoveredMachine.IsEmpty)
                    {
                        var recipe = pizzaService.RecipesManager.GetRecipe(PizzaRecipeType.SauceRecipe, stats.RecipeID);
                        sauceText.gameObject.SetActive(true);
                        noSauceText.gameObject.SetActive(false);
                        sauceIcon.gameObject.SetActive(true);
                        noSauceIcon.gameObject.SetActive(false);
                        // A mix matching no recipe gets the custom icon tinted with the sauce
                        // colour, and a known recipe supplies the sauce icon.
                        if(recipe == null)
                        {
                            customIcon.SetActive(true);
                            customIcon.SetColor(stats.GetColor());
                        }
                        else
                        {
                            customIcon.SetActive(false);
                            sauceIcon.sprite = recipe.RecipeIcon;
                        }
                        sauceText.text = stats.LocalizationKey;
                    }
                    else
                    {
                        sauceText.gameObject.SetActive(false);
                        noSauceText.gameObject.SetActive(true);
                        sauceIcon.gameObject.SetActive(false);
                        noSauceIcon.gameObject.SetActive(true);
                        customIcon.SetActive(false, false);
                    }
                    // If the pizza service or its recipe manager is missing, the preview is left
                    // as it was.
                    return;
                }
            }
            else
            {
                // Reached when the perk is locked or no machine is tracked, and resets the preview
                // to the no-sauce placeholders.
                sauceText.gameObject.SetActive(false);
                noSauceText.gameObject.SetActive(true);
                sauceIcon.gameObject.SetActive(false);
                noSauceIcon.gameObject.SetActive(true);
            }
        }
        
        protected override void Update()
        {
            base.Update();
            if(scrollbar.isActiveAndEnabled)
                FakeCanvasPointer.ControlVerticalScroll(scrollbar, scrollSpeed, false, true);
            if(HoveredMachine == null)
            {
                Hide();
                return;
            }
            
            // The fold toggle and its hint appear only while the container holds ingredients.
            if(!HoveredMachine.Container.IsEmpty)
            {
                var hintTranslationId = !fold.Fold 
                    ? "DLC_Pizza_hover_show_more" 
                    : "DLC_Pizza_hover_show_less";

                HandleHoverContentInput(fold.ChangeFold);
                Game.Input.ChangePickMode.ShowUIHint(hintTranslationId);
            }
        }
        
        protected virtual void UpdateContainerInfo(PizzaSauceMachine machine)
        {
            // The header text is the machine's localization key, which the label translates.
            headerText.text = machine.LocalizationID;
            bemarContainsInfo.ShowBemar(machine.CurrentAttachedBemar);
        }

        public virtual void Show(PizzaSauceMachine machine)
        {
            fold.Refreshing += Fold_Refreshing;
            gameObject.SetActive(true);
            HoveredMachine = machine;

            ClearWindow();
            UpdateContainerInfo(machine);
            PrepareProductsToShow(machine);

            // Rows are freed and rebuilt before anything is counted, so the background, panel
            // toggle and header shadow reflect only this machine. The shadow shows when there are
            // no rows.
            if(contentBackground != null)
                contentBackground.gameObject.SetActive(visibleProducts.Count > 0);
            
            fold.Refresh();
            tooglePanel.SetActive(visibleProducts.Count > 0);
            headerShadow.gameObject.SetActive(visibleProducts.Count == 0);
            // An empty container shows the insert-products prompt in place of the product list.
            insertProductsInfo.SetActive(machine.Container.IsEmpty);
            products.SetActive(!machine.Container.IsEmpty);
            RefreshShowIngredeints(true);
        }

        protected void Fold_Refreshing()
        {
            RefreshShowIngredeints(false);
        }

        /// <summary>
        /// With the fold open, a call from Show keeps the rows just built, while a call from the
        /// Refreshing event rebuilds them. With the fold closed, every pooled row is deactivated.
        /// </summary>
        protected void RefreshShowIngredeints(bool atShwo)
        {
            if(fold.Fold)
            {
                if(!atShwo)
                {
                    ClearWindow();
                    PrepareProductsToShow(HoveredMachine);
                }
            }
            else
            {
                foreach(var item in spawnedProducts)
                    item.gameObject.SetActive(false);
            }
        }
        
        public override void Hide()
        {
            if(IsShown)
            {
                base.Hide();
                ClearWindow();
            }

            // Unsubscribes even when the panel was not shown.
            fold.Refreshing -= Fold_Refreshing;
        }

        protected void ClearWindow()
        {
            foreach(var row in spawnedProducts) row.IsFree = true;
        }

        private void PrepareProductsToShow(PizzaSauceMachine machine)
        {
            // Each ingredient ID in the container becomes one row showing the amount stored for
            // it. With no container, nothing is listed.
            if(machine.Container != null)
            {
                foreach(var product in machine.Container.CurrentIngredients)
                {
                    var productId = product.Key;
                    var productGroup = ProductsManager.Me.GetProductGroup(productId);
                    PrepareRow(productGroup, product.Value);
                }
            }
        }

        private void PrepareRow(ProductGroup productGroup, float quantity)
        {
            ContainerHoverElement row = FreeRow;
            row.IsFree = false;
            row.Count = quantity;
            row.Fill(productGroup);
        }
    }
}
