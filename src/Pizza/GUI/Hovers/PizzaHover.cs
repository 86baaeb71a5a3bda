/*
 * Keeps a hover panel in step with one pizza. Show records the pizza, frees every pooled
 * ingredient row, fills the header and bake details, then takes one row per distinct topping and
 * sets up the separate sauce row. Rows come from a pool that grows when needed, and a row counts
 * as free while it is inactive. The fold decides whether rows are listed, and its Refreshing event
 * (subscribed in Show, removed in Hide) rebuilds or hides them. Update hides the panel once no
 * pizza is tracked and offers the fold toggle while the pizza has toppings.
 */
using System.Collections.Generic;
using System.Linq;
using Baking.GUI.Hovers;
using CS.GUI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Pizza.GUI.Hovers
{
    public class PizzaHover : GUIObjectHover
    {
        [SerializeField] private float scrollSpeed = 10;
        [SerializeField] AutoLocalizedTextMeshProUGUI headerText;
        [SerializeField] Image headerIcon;
        [SerializeField] PizzaHoverElement productPrefab;
        [SerializeField] RectTransform contentTransform;
        [SerializeField] Scrollbar scrollbar;
        [SerializeField] protected GameObject tooglePanel;
        [SerializeField] Baking.GUI.Hovers.ContainerHoverCakeInfo cakeInfo;
        [SerializeField] PizzaHoverHeader header;
        [SerializeField] protected HoverFold fold;
        [SerializeField] private PizzaHoverElement sauceElement;
        [SerializeField] private PizzaDoughHoverDetails PizzaDoughHoverDetails;
        [SerializeField] private List<GameObject> toogleWithIngredients = new List<GameObject>();
        private List<PizzaHoverElement> spawnedProducts = new List<PizzaHoverElement>();
        protected PizzaBase HoveredPizza;

        /// <summary>
        /// Returns the first inactive pooled row. If none is free, it instantiates one, adds it to
        /// the pool and parents it under the content with worldPositionStays false, so it keeps the
        /// prefab's local layout.
        /// </summary>
        private PizzaHoverElement FreeRow
        {
            get
            {
                PizzaHoverElement row = spawnedProducts.FirstOrDefault(x => x.IsFree);
                if(row != null)
                    return row;

                row = Instantiate(productPrefab);
                spawnedProducts.Add(row);
                row.transform.SetParent(contentTransform, false);
                return row;
            }
        }

        /// <summary>
        /// Builds a new list on each access from the rows that are active at that moment.
        /// </summary>
        protected List<PizzaHoverElement> visibleProducts => spawnedProducts.Where(x => !x.IsFree).ToList();

        protected override void Update()
        {
            base.Update();
            if (scrollbar.isActiveAndEnabled)
                FakeCanvasPointer.ControlVerticalScroll(scrollbar, scrollSpeed, false, true);
            if(HoveredPizza == null)
            {
                Hide();
                return;
            }

            // The fold hint and toggle input appear only when toppings exist, so a pizza with
            // sauce alone gets neither.
            if(HoveredPizza.PizzaIngredientsComponent.AttachedProducts.Count > 0)
            {
                var hintTranslationId = !fold.Fold
                    ? "DLC_Pizza_hover_show_more"
                    : "DLC_Pizza_hover_show_less";

                HandleHoverContentInput(fold.ChangeFold);

                // Gamepad players see the hint on the left shoulder button and others on the
                // pick-mode key. It reads show more while the fold is closed and show less while
                // it is open.
                if(Game.Input.JoystickControl)
                    Game.Input.LeftShoulderButton.ShowUIHint(hintTranslationId);
                else
                    Game.Input.ChangePickMode.ShowUIHint(hintTranslationId);
            }
        }
        
        private void UpdatePizzaInfo(PizzaBase pizza)
        {
            headerText.text = pizza.LocalizationKey;
            headerIcon.sprite = pizza.GetIcon(out Color color);
            headerIcon.color = color;
            cakeInfo?.Show(PizzaOven.GetPizzaBakeTime(), 0f, 0f);
            PizzaDoughHoverDetails?.Show(pizza != null, pizza?.PizzaSize ?? PizzaSize.Big);
        }

        public virtual void Show(PizzaBase pizza)
        {
            fold.Refreshing += Fold_Refreshing;
            gameObject.SetActive(true);
            HoveredPizza = pizza;

            // The pool is freed before rows are taken again, and the fold is refreshed only after
            // the rows exist. This way the panel toggle below counts only this pizza's rows.
            ClearWindow();
            UpdatePizzaInfo(pizza);
            PrepareProductsToShow(pizza);
            fold.Refresh();

            tooglePanel.SetActive(visibleProducts.Count > 0);
            header.SetTrackedPizza(HoveredPizza);
            RefreshShowIngredeints(true);
        }

        private void Fold_Refreshing()
        {
            RefreshShowIngredeints(false);
        }

        /// <summary>
        /// With the fold open, a call from Show keeps the rows just prepared, while a call from the
        /// Refreshing event frees and rebuilds them. With the fold closed, every row is
        /// deactivated, which also marks it free.
        /// </summary>
        private void RefreshShowIngredeints(bool atShwo)
        {
            if(fold.Fold)
            {
                if(!atShwo)
                {
                    ClearWindow();
                    PrepareProductsToShow(HoveredPizza);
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

            // Runs even when the panel was not shown, so the fold subscription and the header's
            // tracked pizza are always dropped, and the header then draws zero heat.
            fold.Refreshing -= Fold_Refreshing;
            header.SetTrackedPizza(null);
        }

        private void ClearWindow()
        {
            foreach(var row in spawnedProducts) row.IsFree = true;
        }

        private void ToggleIngredientsObjects(bool active)
        {
            toogleWithIngredients.ForEach(data => data.SetActive(active));
        }

        private void PrepareProductsToShow(PizzaBase pizza)
        {
            // Sums grams per product ID so repeated pieces share one row. For example, two pieces
            // of one product at 30 g and 20 g give a single 50 g row.
            var productQuantityPairs = new Dictionary<int, float>();
            foreach(var ingredient in pizza.PizzaIngredientsComponent.AttachedProducts)
            {
                if(!productQuantityPairs.ContainsKey(ingredient.ProductID)) productQuantityPairs.Add(ingredient.ProductID, 0);
                productQuantityPairs[ingredient.ProductID] += ingredient.GramsQuantity;
            }

            var existsSauce = pizza != null && pizza.PizzaIngredientsComponent.PizzaSauceStats != null;
            // The ingredient objects stay visible when there is a sauce, even with no toppings.
            ToggleIngredientsObjects(productQuantityPairs.Count > 0 || existsSauce);
            if(existsSauce)
            {
                sauceElement.gameObject.SetActive(true);
                // The sauce row sits outside the pool, so ClearWindow never frees it and it is
                // toggled here instead.
                sauceElement.Fill(pizza.PizzaIngredientsComponent.PizzaSauceStats);
            }
            else
            {
                sauceElement.gameObject.SetActive(false);
            }
            foreach(var product in productQuantityPairs)
            {
                var productGroup = ProductsManager.Me.GetProductGroup(product.Key);
                // Each row also gets the pieces of its product, which it uses to average thermal
                // state weighted by grams.
                PrepareRow(productGroup, product.Value, pizza.PizzaIngredientsComponent.AttachedProducts.Where(p => p.ProductID == product.Key).ToList());
            }
        }

        private void PrepareRow(ProductGroup productGroup, float quantity, List<IPizzaDecorationProduct> products)
        {
            PizzaHoverElement row = FreeRow;
            row.IsFree = false;
            // Count is set before Fill because Fill refreshes the row and formats whatever count
            // it finds.
            row.Count = quantity;
            row.Fill(productGroup);
            row.Products = products;
        }

        /// <summary>
        /// Takes a pooled row and fills it from the group alone, leaving Count and Products as the
        /// row last held them.
        /// </summary>
        private void PrepareRow(ProductGroup productGroup)
        {
            PizzaHoverElement row = FreeRow;
            row.IsFree = false;
            row.Fill(productGroup);
        }
    }
}
