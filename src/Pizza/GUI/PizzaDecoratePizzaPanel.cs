/*
 * Lists what is on the pizza being decorated and marks which decoration spots hold pizzas. Show
 * updates the spot icons and the sauce row, then rebuilds the product list. It marks every pooled
 * row free and refills one row per product ID, with the grams summed across all attached pieces.
 * Rows are instantiated only when no free row exists, and they are reused afterwards. Update lets
 * joystick players toggle and drive vertical scrolling of the list.
 */
using System.Collections.Generic;
using System.Linq;
using Pizza.Decoration;
using Pizza.GUI.Hovers;
using UnityEngine;
using UnityEngine.UI;
 
namespace Pizza.GUI
{
    public class PizzaDecoratePizzaPanel : MonoBehaviour
    {
        #region Serialize Fields
        [SerializeField]
        float scrollSpeed = 10f;
 
        [SerializeField]
        List<Image> spotImages;
 
        [SerializeField]
        Sprite noPizzaInSpotSprite;
 
        [SerializeField]
        Sprite pizzaInSpotSprite;
 
        [SerializeField]
        Sprite pizzaInCurrentSpotSprite;
 
        [SerializeField]
        PizzaHoverElement sauceElement;
 
        [SerializeField]
        PizzaHoverElement productPrefab;
 
 
        [SerializeField]
        RectTransform contentTransform;
 
        [SerializeField]
        Scrollbar scrollbar;
        #endregion
 
        #region Attributes
        PizzaDecorationFlowManager pizzaDecorationFlowManager;
 
        /// <summary>
        /// Returns a free pooled row, or instantiates a new one under the content transform and
        /// adds it to the pool.
        /// </summary>
        PizzaHoverElement FreeRow
        {
            get
            {
                var rowUI = spawnedProducts.FirstOrDefault(x => x.IsFree);
                if (rowUI != null)
                {
                    return rowUI;
                }
 
                rowUI = Instantiate(productPrefab);
                spawnedProducts.Add(rowUI);
 
                // Passing false keeps the prefab's local layout values rather than its world
                // position.
                rowUI.transform.SetParent(contentTransform, false);
 
                return rowUI;
            }
        }
 
        List<PizzaHoverElement> spawnedProducts = new List<PizzaHoverElement>();
        /// <summary>
        /// Builds a new list on every access.
        /// </summary>
        protected List<PizzaHoverElement> visibleProducts => spawnedProducts.Where(x => !x.IsFree).ToList();
        #endregion
 
        #region Unity Event Method
        private void Start()
        {
            // The flow manager is looked up in Start, so Update and Show expect the kitchen
            // services to be ready by then.
            pizzaDecorationFlowManager = Game.KitchenServices.ObjectContainer.GetObject<PizzaDecorationFlowManager>();
        }
 
        private void Update()
        {
            SetIsScrollable();
            if (scrollbar.isActiveAndEnabled && Game.Input.PhoneScrollable)
            {
                // Scrolling is skipped only when the topping tool is the active input and the
                // decoration view controller is the current view. In every other case, the
                // scrollbar takes the scroll input.
                if (!(pizzaDecorationFlowManager.PizzaDecorationViewController.CurrentInputSystem is PizzaDecorationToppingComponent)
                    || !(pizzaDecorationFlowManager.CurrentDecorationView is PizzaDecorationViewController))
                    FakeCanvasPointer.ControlVerticalScroll(scrollbar, scrollSpeed);
            }
        }
        #endregion
        void SetIsScrollable()
        {
            // The toggle applies only to joystick control.
            if (!Game.Input.JoystickControl)
                return;

            // The key passed for the button follows the current scroll state, so it names the
            // action that a press would perform.
            string buttonString = Game.Input.PhoneScrollable ? "DLC_Pizza_DisableRecipeScrolling" : "DLC_Pizza_EnableRecipeScrolling";
            if (Baking.GUI.PhoneUI.PhoneController.Me?.PinnedElement != null && Game.Input.LeftShoulderButton.GetButtonDown(buttonString: buttonString))
            {
                // Needs both a pinned phone element and a left-shoulder press in the same frame.
                Game.Input.PhoneScrollable = !Game.Input.PhoneScrollable;
            }
        }
 
        #region Public Method
        public void Show(PizzaBase pizza, PizzaDough dough)
        {
            var decorationSpots = pizzaDecorationFlowManager.DecorationSpots;
            // Indexes decorationSpots by the spot image index, so there must be at least as many
            // spots as images.
            for (int i = 0; i < spotImages.Count; i++)
            {
                if (decorationSpots[i].CurrentPizza != null)
                {
                    // The pizza being shown gets its own sprite, so it stands out from other
                    // occupied spots.
                    spotImages[i].sprite = decorationSpots[i].CurrentPizza == pizza ? pizzaInCurrentSpotSprite : pizzaInSpotSprite;
                }
                else
                {
                    spotImages[i].sprite = noPizzaInSpotSprite;
                }
            }
 
            if (pizza != null && pizza.PizzaIngredientsComponent.PizzaSauceStats != null)
            {
                sauceElement.gameObject.SetActive(true);
                sauceElement.Fill(pizza.PizzaIngredientsComponent.PizzaSauceStats);
            }
            else
            {
                sauceElement.gameObject.SetActive(false);
            }
 
            // Rows are only marked free here. The ones still needed are claimed again in
            // PrepareProductsToShow.
            ClearWindow();
            PrepareProductsToShow(pizza);
        }
 
        void ClearWindow()
        {
            foreach (var row in spawnedProducts)
            {
                row.IsFree = true;
            }
        }
        #endregion
 
        void PrepareProductsToShow(PizzaBase pizza)
        {
            if (pizza != null)
            {
                // Sums grams by product ID. Example: pieces with ID 7 at 30 g and 20 g, and ID 9
                // at 15 g, give {7: 50, 9: 15} and two rows.
                Dictionary<int, float> productInfo = new Dictionary<int, float>();
                foreach (var product in pizza.PizzaIngredientsComponent.AttachedProducts)
                {
                    if (!productInfo.ContainsKey(product.ProductID))
                    {
                        productInfo.Add(product.ProductID, 0);
                    }
 
                    productInfo[product.ProductID] += product.GramsQuantity;
                }
 
                foreach (var product in productInfo)
                {
                    var productGroup = WIUtils.TemporalSingleton<ProductsManager>.Me.GetProductGroup(product.Key);
                    // The row also receives every attached piece of that product. In the example,
                    // the ID 7 row gets both pieces.
                    PrepareRow(productGroup, product.Value, pizza.PizzaIngredientsComponent.AttachedProducts.Where(p => p.ProductID == product.Key).ToList());
                }
            }
        }
 
        void PrepareRow(ProductGroup productGroup, float quantity, List<IPizzaDecorationProduct> products)
        {
            // A row that showed this product before is reused, so a product keeps its row between
            // refreshes. Otherwise a free row is taken.
            var row = spawnedProducts.FirstOrDefault(p => p.ProductID == productGroup.id) ?? FreeRow;
            row.IsFree = false;
            row.Count = quantity;
            row.Fill(productGroup);
            row.Products = products;
        }
    }
}
