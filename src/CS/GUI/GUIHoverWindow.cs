/*
 * Shows one floating info panel at a time for whatever the pointer is over, positions it on the
 * canvas next to the item, and fades it in and out. Every public Show overload first returns if
 * clicks are locked, then records the item in CurrentDisplayed, picks a panel from the game-mode
 * flags and the item's type, places it with the private Show(hover, position) and then fills the
 * panel with the item. The panel is placed before it is filled because placement calls
 * HideImmediate, which hides every panel in allHovers. Update moves the panel each frame and
 * drives the fade from the smoothHide and visibilityPercent state that Show, Hide and
 * HideImmediate set. Show(Clickable) picks the overload that matches the runtime type of a
 * clickable by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Baking;
using Baking.GUI.Hovers;
using Pizza;
using Pizza.GUI.Hovers;
using Shelter;
using Shelter.Farm;
using Shelter.GUI.Hovers;
using Shelter.Mutants;
using UnityEngine;

namespace CS.GUI
{
    /// <summary>
    /// Owns every hover panel and keeps at most one of them placed at a time; only the panel stored
    /// in CurrentHover is kept inside the screen edges.
    /// </summary>
    public class GUIHoverWindow : MonoBehaviour
    {
        /// <summary>
        /// Fade-in rate in visibility units per unscaled second; fading out runs 1.3 times faster.
        /// With 2.5, fading in takes 0.4 s and fading out about 0.31 s.
        /// </summary>
        public float fadeSpeed = 2.5f;

        /// <summary>
        /// The item whose info is shown now. Hide compares its sender and the pointer's hovered
        /// items against this, so an overload that leaves it unchanged or sets it to another object
        /// changes when the panel fades out.
        /// </summary>
        public Clickable CurrentDisplayed { get; private set; }

        public GUIObjectHover CurrentHover { get; private set; }

        /// <summary>
        /// Indexes containerWindows with the rotating currentContainerWindowID, so it returns the
        /// window that most recently took a container in the standard mode.
        /// </summary>
        public GUIHoverInfoContainer LastDisplayedContainerHover => containerWindows[currentContainerWindowID];

        public Baking.GUI.Hovers.ContainerHover BakingContainerHover => bakingContainerHover;

        /// <summary>
        /// True while any registered panel is active and enabled. Update uses it to decide whether
        /// to fade in.
        /// </summary>
        public bool Shown =>
            allHovers.Any(x => x.isActiveAndEnabled);

        /// <summary>
        /// World position the panel follows; each placement sets it.
        /// </summary>
        Vector3 pos;

        /// <summary>
        /// Smoothed copy of pos that eases toward it while the panel is visible and jumps to it
        /// while the panel is nearly transparent.
        /// </summary>
        Vector3 interpolatedPos;

        /// <summary>
        /// Offset in canvas units added to the panel position, unless the current placement asked
        /// to ignore it.
        /// </summary>
        [SerializeField] Vector2 posOffset;

        [SerializeField] GUIHoverProduct productWindow;

        [SerializeField] GUIHoverToolBase toolWindow;

        /// <summary>
        /// Container window in use now, taken from containerWindows at currentContainerWindowID.
        /// </summary>
        GUIHoverInfoContainer containerWindow;

        /// <summary>
        /// Pool of standard-mode container windows. ShowBasicContainerHover moves to the next one
        /// in turn for each new container.
        /// </summary>
        [SerializeField] List<GUIHoverInfoContainer> containerWindows;

        [SerializeField] GUIHoverInfoStackBase stackWindow;

        [SerializeField] GUIHoverTaste tasteWindow;

        [Header("Baking")] [SerializeField] CakeCoveringDispenserHover cakeCoveringDispenserWindow;

        [SerializeField] DoughDispenserHover doughDispenserWindow;

        [SerializeField] LooseProductsDispenserHover looseProductsDispenserHover;

        [SerializeField] CakeCoveringToolHover cakeCoveringToolWindow;

        [SerializeField] FrostingContainerHover frostingContainerHover;

        [SerializeField] Baking.GUI.Hovers.ContainerHover bakingContainerHover;

        [SerializeField] Baking.GUI.Hovers.ProductHover bakingProductHover;

        [SerializeField] CakeHover bakingCakeHover;

        [SerializeField] DoughHover bakingDoughHover;

        [SerializeField] BakingOvenTemperatureValueHover bakingOvenTemperatureValueHover;

        [SerializeField] BakingOvenTimeValueHover bakingOvenTimeValueHover;
        
        [SerializeField] BakingOvenHover bakingOvenHover;

        [SerializeField] CookiesFormHover cookiesFormHover;
        [SerializeField] FigurineHover figurineHover;
        [SerializeField] FigurineHover figurineSpawnerHover;
                         
        [Header("Pizza")] [SerializeField] Pizza.GUI.Hovers.ProductHover pizzaProductHover;

        [SerializeField] Pizza.GUI.Hovers.ContainerHover pizzaContainerHover;

        [SerializeField] MixerHover pizzaMixerHover;

        [SerializeField] BemarHover pizzaBemarHover;

        [SerializeField] CutterHover pizzaCutterHover;

        [SerializeField] TermomixHover pizzaTermomixHover;

        [SerializeField] PizzaHover pizzaPizzaHover;

        [SerializeField] OvenHover pizzaOvenHover;

        [Header("Shelter")] [SerializeField] Shelter.GUI.Hovers.ProductHover shelterProductHover;

        [SerializeField] GUIHoverPlantPot shelterPlantPotHover;

        [SerializeField] CheckoutDishHover shelterCheckoutDishHover;

        [SerializeField] GUIHoverLimitedProduct shelterLimitedProduct;

        [SerializeField] Shelter.GUI.Hovers.ContainerHover shelterContainerHover;

        [SerializeField] GUIHoverRifle shelterRifleHover;

        [SerializeField] GUIPipetteHover shelterPipetteHover;

        [SerializeField] GUIHoverBooster shelterBoosterHover;

        [SerializeField] GUIHoverPlateStack shelterHoverPlateStack;
        [SerializeField] GUIHoverCustomSpawner shelterHoverCustomSpawner;

        [SerializeField] GUIHoverAmmoSpawner shelterAmmoSpawner;

        [SerializeField] GUIHoverMutantsPopulation shelterMutantsPopulation;

        [SerializeField] GUIHoverMonster shelterMonster;

        [Header("Other")]
        [SerializeField] CanvasGroup canvasGroup;

        /// <summary>
        /// Set when the standard product window last showed several parts. The next single-part
        /// Show then refills the window even if the same part is hovered.
        /// </summary>
        bool productsMultiselect;

        /// <summary>
        /// When set, Update lowers visibilityPercent until it reaches zero and then hides every
        /// panel. Any placement clears it.
        /// </summary>
        bool smoothHide;

        /// <summary>
        /// Fade level clamped to the range 0 to 1. Update turns it into the canvas group alpha.
        /// </summary>
        float visibilityPercent;

        /// <summary>
        /// Counts the frames a panel has been shown. Fade-in starts only after the count passes 2,
        /// and fading out resets it.
        /// </summary>
        int displayFrameDelay;

        /// <summary>
        /// Index into containerWindows. It wraps around the size of the list.
        /// </summary>
        int currentContainerWindowID;

        /// <summary>
        /// Set for one placement to drop posOffset, so the panel sits exactly at the given point.
        /// </summary>
        bool ignorePositionOffset;

        /// <summary>
        /// Every panel this window can show. Show, HideImmediate and Update scan this list.
        /// </summary>
        List<GUIObjectHover> allHovers;

        void Awake()
        {
            // Panels from all game modes go into one list, so one HideImmediate call clears them
            // whatever the mode.
            allHovers = new List<GUIObjectHover>
            {
                //Main
                productWindow,
                stackWindow,
                toolWindow,
                tasteWindow,

                //Baking
                cakeCoveringDispenserWindow,
                looseProductsDispenserHover,
                cakeCoveringToolWindow,
                bakingContainerHover,
                bakingProductHover,
                bakingCakeHover,
                doughDispenserWindow,
                bakingOvenTemperatureValueHover,
                bakingOvenTimeValueHover,
                bakingOvenHover,
                bakingDoughHover,
                cookiesFormHover,
                figurineHover,
                figurineSpawnerHover,
                frostingContainerHover,

                //Pizza
                pizzaProductHover,
                pizzaContainerHover,
                pizzaBemarHover,
                pizzaCutterHover,
                pizzaMixerHover,
                pizzaTermomixHover,
                pizzaPizzaHover,
                pizzaOvenHover,

                //Shelter
                shelterCheckoutDishHover,
                shelterPlantPotHover,
                shelterLimitedProduct,
                shelterContainerHover,
                shelterRifleHover,
                shelterPipetteHover,
                shelterProductHover,
                shelterBoosterHover,
                shelterHoverPlateStack,
                shelterHoverCustomSpawner,
                shelterAmmoSpawner,
                shelterMutantsPopulation,
                shelterMonster
            };
            // The pooled container windows are added as well so that they are hidden and counted
            // like the other panels.
            allHovers.AddRange(containerWindows);
            // Fields left unassigned in the inspector are dropped here, so a scene that lacks some
            // modes' panels does not break the Any and ForEach calls.
            allHovers.RemoveAll(x => x == null);
            // currentContainerWindowID is still 0 here, so the first pooled window becomes the
            // starting container window. An empty pool leaves containerWindow unset.
            if (containerWindows.Count > 0)
                containerWindow = containerWindows[currentContainerWindowID];
        }

        void Start()
        {
            // Runs after Awake has built allHovers, which HideImmediate needs, so every panel
            // starts hidden.
            HideImmediate();
        }

        void Update()
        {
            // Checked every frame, so panels stay hidden as long as the side menus must be hidden,
            // even if something keeps calling Show.
            if (GUIKitchen.Me.SideMenusShouldBeHidden)
                HideImmediate();

            // Runs before the fade step, so the snap-or-ease choice in UpdatePosition uses the
            // alpha from the previous frame.
            UpdatePosition();

            if (smoothHide)
            {
                // Unscaled time keeps the fade running when the game time scale is zero.
                visibilityPercent -= Time.unscaledDeltaTime * fadeSpeed * 1.3f;
                // Resets the count so that a later Show waits its frames again before fading in.
                displayFrameDelay = 0;
                if (visibilityPercent <= 0)
                {
                    // Once fully faded, every panel is hidden and smoothHide is cleared.
                    HideImmediate();
                }
            }
            else if (Shown)
            {
                // Counts frames since the panel appeared. Fade-in starts on the third frame, which
                // gives UpdatePosition frames to move the panel before it becomes visible.
                displayFrameDelay += 1;

                if (displayFrameDelay > 2)
                    visibilityPercent += Time.unscaledDeltaTime * fadeSpeed;
            }

            // Keeps the level in range, because both fade steps can pass 0 or 1 within a frame.
            visibilityPercent = Mathf.Clamp01(visibilityPercent);
            // The alpha is not linear in visibilityPercent; PresentationUtils.SinPow01WithMargins
            // maps it. UpdatePosition later reads this alpha to decide between snapping and
            // easing.
            canvasGroup.alpha = PresentationUtils.SinPow01WithMargins(visibilityPercent, 0.6f, 0f, 0.2f);
        }

        public void Show(Container container)
        {
            // Returns before anything changes, so a locked click leaves the current panel and
            // CurrentDisplayed as they were.
            if (Game.KitchenServices.KitchenInput.ClickLocked) return;
            // Cancels a fade-out that is running, so hovering the same container again keeps its
            // panel.
            smoothHide = false;

            CurrentDisplayed = container;

            // The game-mode checks run in the order Baking, Pizza, Shelter, so the first set flag
            // wins if several are set. If none is set, the standard pooled window is used.
            if (WIUtils.Singleton<GameManager>.Me.GameState.HasFlag(GameState.Baking))
            {
                ShowBakingContainerHover(container);
                return;
            }

            if (WIUtils.Singleton<GameManager>.Me.GameState.HasFlag(GameState.Pizza))
            {
                ShowPizzaContainerHover(container);
                return;
            }

            if (WIUtils.Singleton<GameManager>.Me.GameState.HasFlag(GameState.Shelter))
            {
                ShowShelterContainerHover(container);
                return;
            }

            ShowBasicContainerHover(container);
        }

        void ShowBasicContainerHover(Container container)
        {
            // Moves the window in use now to the container before it decides whether a fresh
            // pooled window is needed.
            Show(containerWindow, container.transform);
            // A new window is taken only when the current one is not already showing this
            // container and the taste window is not showing it. Hovering the same container
            // repeatedly therefore keeps the same window.
            if (!containerWindow.isActiveAndEnabled || containerWindow.HoveredContainer != container)
            {
                if (!tasteWindow.isActiveAndEnabled || tasteWindow.HoveredContainer != container)
                {
                    // Moves to the next pooled window in turn. With three windows, index 2 becomes
                    // (2 + 1) % 3 = 0.
                    currentContainerWindowID = (currentContainerWindowID + 1) % containerWindows.Count;
                    containerWindow = containerWindows[currentContainerWindowID];
                    containerWindow.Show(container, true);
                }
            }
        }

        void ShowBakingContainerHover(Container container)
        {
            // The container panel is skipped while the taste window shows this same container, so
            // it does not take over the taste view.
            if (!tasteWindow.isActiveAndEnabled || tasteWindow.HoveredContainer != container)
            {
                Show(bakingContainerHover, container.transform);
                bakingContainerHover.Show(container);
            }
        }

        void ShowShelterContainerHover(Container container)
        {
            // The checkout-dish lookup runs before the pipette test, although a pipette returns
            // before the result is used.
            var checkoutDish = Game.CurrentShelterGameService.CheckoutService.GetContainerCheckoutDish(container);
            if (container is Pipette pipette)
            {
                // A pipette goes to the private pipette overload, which places the pipette panel
                // at its rigidbody position.
                Show(pipette);
                return;
            }

            // A container tied to a checkout dish shows the dish panel; any other container shows
            // the plain shelter container panel.
            if (checkoutDish != null)
            {
                Show(shelterCheckoutDishHover, container.transform);
                shelterCheckoutDishHover.Show(checkoutDish);
            }
            else
            {
                Show(shelterContainerHover, container.transform);
                shelterContainerHover.Show(container);
            }
        }

        void ShowPizzaContainerHover(Container container)
        {
            if (!tasteWindow.isActiveAndEnabled || tasteWindow.HoveredContainer != container)
            {
                Show(pizzaContainerHover, container.transform);
                pizzaContainerHover.Show(container);
            }
        }

        public void Show(Product product)
        {
            if (Game.KitchenServices.KitchenInput.ClickLocked) return;
            CurrentDisplayed = product;

            if (WIUtils.Singleton<GameManager>.Me.GameState.HasFlag(GameState.Baking))
            {
                Show(bakingProductHover, product.transform.position);
                // The product panel is refilled only when it is not already showing this product,
                // so repeated hover calls do not rebuild it.
                if (!bakingProductHover.isActiveAndEnabled || bakingProductHover.HoveredProduct != product)
                    bakingProductHover.Show(product);
                return;
            }

            if (WIUtils.Singleton<GameManager>.Me.GameState.HasFlag(GameState.Pizza))
            {
                Show(pizzaProductHover, product.transform.position);
                if (!pizzaProductHover.isActiveAndEnabled || pizzaProductHover.HoveredProduct != product)
                    pizzaProductHover.Show(product);
                return;
            }

            if (WIUtils.Singleton<GameManager>.Me.GameState.HasFlag(GameState.Shelter))
            {
                // The limited-product panel becomes CurrentHover in all three branches below, so
                // its size is what UpdatePosition keeps inside the screen, even when another panel
                // shows the item.
                Show(shelterLimitedProduct, product.transform.position);
                // A limited product gets its own panel, an empty canned product goes to the tool
                // window, and any other product goes to the shelter product panel.
                if (product is LimitedProduct limitedProduct)
                    shelterLimitedProduct.Show(limitedProduct);
                else if (product is CannedProduct cp && cp.IsEmpty)
                    toolWindow.Show(cp);
                else
                    shelterProductHover.Show(product);
                return;
            }

            // Standard mode: place the general product window, then fill it only if it is not
            // already showing this product.
            Show(productWindow, product.transform.position);
            if (!productWindow.isActiveAndEnabled || productWindow.HoveredProduct != product)
                productWindow.ShowProduct(product);
        }

        public void Show(ProductPart part)
        {
            if (Game.KitchenServices.KitchenInput.ClickLocked) return;
            CurrentDisplayed = part;

            if (WIUtils.Singleton<GameManager>.Me.GameState.HasFlag(GameState.Baking))
            {
                Show(bakingProductHover, part.transform.position);
                if (!bakingProductHover.isActiveAndEnabled || bakingProductHover.HoveredPart != part)
                    bakingProductHover.Show(part, null);
                return;
            }

            if (WIUtils.Singleton<GameManager>.Me.GameState.HasFlag(GameState.Pizza))
            {
                Show(pizzaProductHover, part.transform.position);
                if (!pizzaProductHover.isActiveAndEnabled || pizzaProductHover.HoveredPart != part)
                    pizzaProductHover.Show(part, null);
                return;
            }

            if (WIUtils.Singleton<GameManager>.Me.GameState.HasFlag(GameState.Shelter))
            {
                Show(shelterProductHover, part.transform.position);
                // In shelter mode the part is always refilled, with no list of other parts.
                shelterProductHover.Show(part, null);

                return;
            }

            Show(productWindow, part.transform.position);
            // productsMultiselect forces a refill after a multi-part view, even when the same part
            // is hovered again, and is then cleared.
            if (!productWindow.isActiveAndEnabled || productWindow.HoveredPart != part || productsMultiselect)
            {
                productWindow.Show(part);
                productsMultiselect = false;
            }
        }

        public void Show(ProductPart part, List<ProductPart> others)
        {
            if (Game.KitchenServices.KitchenInput.ClickLocked) return;
            CurrentDisplayed = part;

            if (WIUtils.Singleton<GameManager>.Me.GameState.HasFlag(GameState.Baking))
            {
                Show(bakingProductHover, part.transform.position);
                // Each mode panel gets the hovered part together with the other selected parts and
                // is refilled on every call.
                bakingProductHover.Show(part, others);
                return;
            }

            if (WIUtils.Singleton<GameManager>.Me.GameState.HasFlag(GameState.Pizza))
            {
                Show(pizzaProductHover, part.transform.position);
                pizzaProductHover.Show(part, others);
                return;
            }

            if (WIUtils.Singleton<GameManager>.Me.GameState.HasFlag(GameState.Shelter))
            {
                Show(shelterProductHover, part.transform.position);
                shelterProductHover.Show(part, others);
                return;
            }

            Show(productWindow, part.transform.position);
            productWindow.Show(part, others);
            // Marks that the standard window now shows several parts, so the next single-part Show
            // for the same part rebuilds it.
            productsMultiselect = true;
        }

        public void Show(DummyMovable dm)
        {
            if (Game.KitchenServices.KitchenInput.ClickLocked)
                return;

            // In shelter mode, rifles, boosters and lures are passed to their own private
            // overloads, which set CurrentDisplayed themselves. Any other movable falls through to
            // the tool window.
            if (WIUtils.Singleton<GameManager>.Me.GameState.HasFlag(GameState.Shelter))
            {
                if (dm is Rifle rifle)
                {
                    Show(rifle);
                    return;
                }

                if (dm is Booster booster)
                {
                    Show(booster);
                    return;
                }

                if (dm is MutantsLure lure)
                {
                    Show(lure);
                    return;
                }
            }

            CurrentDisplayed = dm;
            // The panel follows the item's move rigidbody rather than its transform.
            Show(toolWindow, dm.PhysicsController.MoveRigidbody.position);
            toolWindow.Show(dm);
        }

        public void Show(DummyBakingForm dummyBakingForm)
        {
            if (Game.KitchenServices.KitchenInput.ClickLocked)
                return;

            CurrentDisplayed = dummyBakingForm;
            Show(cookiesFormHover, dummyBakingForm.PhysicsController.MoveRigidbody.position);
            cookiesFormHover.Show(dummyBakingForm);
        }

        public void Show(MovableTool tool)
        {
            if (Game.KitchenServices.KitchenInput.ClickLocked)
                return;

            // The local pos hides the field of the same name. It only computes the point passed to
            // the placement call.
            Vector3 pos = Vector3.zero;

            // The anchor is the mean of the collider bounds centres. For centres (0,1,0) and
            // (2,1,0) it is (1,1,0). A tool with no colliders falls back to its transform
            // position.
            if (tool.PhysicsController.colliders.Count > 0)
            {
                foreach (Collider c in tool.PhysicsController.colliders)
                    pos += c.bounds.center;

                pos /= tool.PhysicsController.colliders.Count;
            }
            else
            {
                pos = tool.transform.position;
            }

            CurrentDisplayed = tool;

            // In shelter mode a skewer is shown in the shelter container panel; every other tool
            // goes to the tool window.
            if (WIUtils.Singleton<GameManager>.Me.GameState.HasFlag(GameState.Shelter))
            {
                if (tool is Skewer skewer)
                {
                    Show(shelterContainerHover, pos);
                    shelterContainerHover.Show(skewer);
                    return;
                }
            }

            Show(toolWindow, pos);
            toolWindow.Show(tool);
        }

        public void Show(DecorationItem decorationItem)
        {
            if (Game.KitchenServices.KitchenInput.ClickLocked)
                return;
            
            CurrentDisplayed = decorationItem;
            Show(figurineHover, decorationItem.PhysicsController.MoveRigidbody.position);
            figurineHover.Show(decorationItem);
        }

        public void Show(DummyMovableSpawner dummyMovableSpawner)
        {
            if (Game.KitchenServices.KitchenInput.ClickLocked)
                return;
            
            CurrentDisplayed = dummyMovableSpawner;
            Show(figurineSpawnerHover, dummyMovableSpawner.transform.position);
            // Loads the spawner's prefab from the DUMMY asset bundle under its numeric ID as a
            // string and reads its DecorationItem component.
            var decorationItem = Game.AssetBundles
                .LoadAsset<GameObject>(AssetBundleType.DUMMY, dummyMovableSpawner.DummyMovableToSpawnID.ToString())
                .GetComponent<DecorationItem>();
            // The spawner panel is placed either way but is filled only when the prefab has a
            // DecorationItem.
            if (decorationItem != null)
                figurineSpawnerHover.Show(decorationItem);
        }

        public void Show(CustomSpawner cs)
        {
            if (Game.KitchenServices.KitchenInput.ClickLocked)
                return;
            CurrentDisplayed = cs;
            // The choice depends on whether a shelter game service exists, not on the game-state
            // flags that the other overloads check.
            if (Game.CurrentShelterGameService != null)
            {
                Show(shelterHoverCustomSpawner, cs.transform.position);
                shelterHoverCustomSpawner.Show(cs);
            }
            else
            {
                Show(toolWindow, cs.transform.position);
                // The template is shown only when it is a DummyMovable or a MovableTool. For any
                // other kind the tool window is placed but not filled.
                var clickable = cs.GetItemTemplate();
                if (clickable is DummyMovable dm)
                    toolWindow.Show(dm);
                else if (clickable is MovableTool mt)
                    toolWindow.Show(mt);
            }
        }

        public void Show(BakingFormDoughSlot bakingFormDoughSlot)
        {
            if (Game.KitchenServices.KitchenInput.ClickLocked) return;
            CurrentDisplayed = bakingFormDoughSlot;
            
            // The owning form decides the panel: a container baking form gets the baking container
            // panel and a dummy form gets the cookies-form panel.
            if (bakingFormDoughSlot.OwnerContainerBakingForm is ContainerBakingForm containerBakingForm)
            {
                Show(bakingContainerHover, bakingFormDoughSlot.transform.position);
                bakingContainerHover.Show(containerBakingForm);
                return;
            }
            if (bakingFormDoughSlot.OwnerContainerBakingForm is DummyBakingForm dummyBakingForm)
            {
                Show(cookiesFormHover, bakingFormDoughSlot.transform.position);
                cookiesFormHover.Show(dummyBakingForm);
            }
            else if (bakingFormDoughSlot.OwnerContainerBakingForm == null)
            {
                if (bakingFormDoughSlot.CurrentCake != null)
                {
                    Show(bakingCakeHover, bakingFormDoughSlot.transform.position);
                    bakingCakeHover.Show(bakingFormDoughSlot.CurrentCake);
                }
            }
        }

        public void Show(Stack stack)
        {
            if (Game.KitchenServices.KitchenInput.ClickLocked) return;
            CurrentDisplayed = stack;

            if (WIUtils.Singleton<GameManager>.Me.GameState.HasFlag(GameState.Shelter))
            {
                Show(shelterHoverPlateStack, stack.transform);
                shelterHoverPlateStack.Show(stack);
                return;
            }

            Show(stackWindow, stack.transform);
            stackWindow.Show(stack);
        }

        public void ShowTaste(Container container, Dictionary<int, float> tastes)
        {
            if (Game.KitchenServices.KitchenInput.ClickLocked) return;
            // The taste panel takes the per-key taste values as they are given.
            Show(tasteWindow, container.transform);
            tasteWindow.Show(container, tastes);
            CurrentDisplayed = container;
        }

        public void Show(CakeCoveringDispenser cakeCoveringDispenser)
        {
            if (Game.KitchenServices.KitchenInput.ClickLocked)
                return;

            Show(cakeCoveringDispenserWindow, cakeCoveringDispenser.transform);
            cakeCoveringDispenserWindow.Show(cakeCoveringDispenser);
            CurrentDisplayed = cakeCoveringDispenser;
        }

        public void Show(LooseProductsDispenser looseProductsDispenser)
        {
            if (Game.KitchenServices.KitchenInput.ClickLocked)
                return;
            Show(looseProductsDispenserHover, looseProductsDispenser.transform);
            looseProductsDispenserHover.Show(looseProductsDispenser);
            CurrentDisplayed = looseProductsDispenser;
        }

        public void Show(CakeCoveringDecorationTool cakeCoveringDecorationTool)
        {
            if (Game.KitchenServices.KitchenInput.ClickLocked)
                return;

            Show(cakeCoveringToolWindow, cakeCoveringDecorationTool.transform);
            cakeCoveringToolWindow.Show(cakeCoveringDecorationTool);
            CurrentDisplayed = cakeCoveringDecorationTool;
        }

        public void Show(FrostingContainer frostingContainer)
        {
            if (Game.KitchenServices.KitchenInput.ClickLocked)
                return;

            Show(frostingContainerHover, frostingContainer.transform);
            frostingContainerHover.Show(frostingContainer);
            CurrentDisplayed = frostingContainer;
        }

        public void Show(ToppingDecorationTool toppingDecorationTool)
        {
            if (Game.KitchenServices.KitchenInput.ClickLocked)
                return;

            Show(cakeCoveringToolWindow, toppingDecorationTool.transform);
            cakeCoveringToolWindow.Show(toppingDecorationTool);
            CurrentDisplayed = toppingDecorationTool;
        }

        public void Show(FillingDecorationTool fillingDecorationTool, float quantity)
        {
            if (Game.KitchenServices.KitchenInput.ClickLocked)
                return;

            Show(cakeCoveringToolWindow, fillingDecorationTool.transform);
            cakeCoveringToolWindow.Show(fillingDecorationTool, quantity);
            CurrentDisplayed = fillingDecorationTool;
        }

        public void Show(BakingDoughDispenser bakingDoughDispenser)
        {
            if (Game.KitchenServices.KitchenInput.ClickLocked)
                return;

            Show(doughDispenserWindow, bakingDoughDispenser.transform);
            doughDispenserWindow.Show(bakingDoughDispenser);
            CurrentDisplayed = bakingDoughDispenser;
        }

        public void Show(BakingOvenTemperatureInteractable bakingOvenTemperatureInteractable,
            Transform snapWorldPosition)
        {
            if (Game.KitchenServices.KitchenInput.ClickLocked)
                return;

            // The panel is placed at the given snap transform rather than at the interactable
            // itself.
            Show(bakingOvenTemperatureValueHover, snapWorldPosition);
            bakingOvenTemperatureValueHover.Show(bakingOvenTemperatureInteractable);
            CurrentDisplayed = bakingOvenTemperatureInteractable;
        }

        public void Show(BakingOvenTimerInteractable bakingOvenTimeInteractable, Transform snapWorldPosition)
        {
            if (Game.KitchenServices.KitchenInput.ClickLocked) return;

            Show(bakingOvenTimeValueHover, snapWorldPosition);
            bakingOvenTimeValueHover.Show(bakingOvenTimeInteractable);
            CurrentDisplayed = bakingOvenTimeInteractable;
        }

        public void Show(BakingOvenController bakingOvenController, Transform snapWorldPosition)
        {
            if (Game.KitchenServices.KitchenInput.ClickLocked)
                return;

            // The oven panel sits exactly at the snap point, with posOffset ignored.
            Show(bakingOvenHover, snapWorldPosition, ignorePositionOffset: true);

            bakingOvenHover.Show(bakingOvenController);
            // CurrentDisplayed is cleared, so Hide's sender check cannot match a real sender, and
            // the panel fades only through the hovered-item check.
            CurrentDisplayed = null;
        }

        public void Show(MeasuringCup measuringCup)
        {
            if (Game.KitchenServices.KitchenInput.ClickLocked)
                return;

            Show(cakeCoveringToolWindow, measuringCup.transform);
            cakeCoveringToolWindow.Show(measuringCup);
            CurrentDisplayed = measuringCup;
        }

        public void Show(RawDough rawDough)
        {
            if (Game.KitchenServices.KitchenInput.ClickLocked)
                return;

            Show(bakingDoughHover, rawDough.transform);
            bakingDoughHover.Show(rawDough);
            CurrentDisplayed = rawDough;
        }

        public void Show(Cake cake)
        {
            if (Game.KitchenServices.KitchenInput.ClickLocked)
                return;

            Show(bakingCakeHover, cake.transform);
            bakingCakeHover.Show(cake);
            CurrentDisplayed = cake;
        }

        public void Show(BemarBase bemar)
        {
            if (Game.KitchenServices.KitchenInput.ClickLocked) return;
            Show(pizzaBemarHover, bemar.transform);
            pizzaBemarHover.Show(bemar);
            CurrentDisplayed = bemar;
        }

        public void Show(PizzaDoughMachineMixerContainer mixer)
        {
            if (Game.KitchenServices.KitchenInput.ClickLocked) return;
            Show(pizzaMixerHover, mixer.transform);
            pizzaMixerHover.Show(mixer);
            CurrentDisplayed = mixer;
        }

        public void Show(CutterMachine cutterMachine)
        {
            if (Game.KitchenServices.KitchenInput.ClickLocked) return;
            Show(pizzaCutterHover, cutterMachine.transform);
            pizzaCutterHover.Show(cutterMachine);
            CurrentDisplayed = cutterMachine;
        }

        public void Show(PizzaSauceMachine termomix)
        {
            if (Game.KitchenServices.KitchenInput.ClickLocked) return;
            Show(pizzaTermomixHover, termomix.transform);
            pizzaTermomixHover.Show(termomix);
            CurrentDisplayed = termomix;
        }

        public void Show(PizzaBase pizza)
        {
            if (Game.KitchenServices.KitchenInput.ClickLocked) return;
            Show(pizzaPizzaHover, pizza.transform);
            pizzaPizzaHover.Show(pizza);
            CurrentDisplayed = pizza;
        }

        public void Show(PizzaOvenStand oven)
        {
            if (Game.KitchenServices.KitchenInput.ClickLocked) return;
            Show(pizzaOvenHover, oven.transform);
            pizzaOvenHover.Show(oven);
            CurrentDisplayed = oven;
        }

        public void Show(PlantPot plantPot)
        {
            if (Game.KitchenServices.KitchenInput.ClickLocked) return;
            Show(shelterPlantPotHover, plantPot.transform);
            shelterPlantPotHover.Show(plantPot);
            CurrentDisplayed = plantPot;
        }

        public void Show(LimitedProduct limitedProduct)
        {
            if (Game.KitchenServices.KitchenInput.ClickLocked) return;
            Show(shelterLimitedProduct, limitedProduct.transform);
            shelterLimitedProduct.Show(limitedProduct);
            CurrentDisplayed = limitedProduct;
        }

        /// <summary>
        /// Private, so Show(Clickable) cannot find it. A rifle reaches it through
        /// Show(DummyMovable) in shelter mode.
        /// </summary>
        void Show(Rifle rifle)
        {
            if (Game.KitchenServices.KitchenInput.ClickLocked)
                return;

            CurrentDisplayed = rifle;
            Show(shelterRifleHover, rifle.PhysicsController.MoveRigidbody.position);
            shelterRifleHover.Show(rifle);
        }

        /// <summary>
        /// Private and reached from ShowShelterContainerHover when a container is a Pipette.
        /// </summary>
        void Show(Pipette pipette)
        {
            if (Game.KitchenServices.KitchenInput.ClickLocked)
                return;

            CurrentDisplayed = pipette;
            Show(shelterPipetteHover, pipette.PhysicsController.MoveRigidbody.position);
            shelterPipetteHover.Show(pipette);
        }

        public void ShowAdditive(Pipette pipette, Transform target)
        {
            // Does nothing while the pipette panel is already shown. It places nothing itself and
            // leaves CurrentHover, CurrentDisplayed and the fade state unchanged.
            if (shelterPipetteHover.IsShown)
                return;
            shelterPipetteHover.ShowAdditive(pipette, target);
        }

        /// <summary>
        /// Private and reached from Show(DummyMovable) in shelter mode. Unlike the public
        /// overloads, it has no click-lock check.
        /// </summary>
        void Show(Booster booster)
        {
            CurrentDisplayed = booster;
            Show(shelterBoosterHover, booster.transform.position);
            shelterBoosterHover.Show(booster);
        }
        void Show(MutantsLure lure)
        {
            CurrentDisplayed = lure;
            Show(toolWindow, lure.transform.position);
            toolWindow.Show(lure);
        }

        /// <summary>
        /// Spawn spots and boosters share one panel, which the panel's own overloads tell apart.
        /// </summary>
        public void Show(BoosterSpawnSpot boosterSpawnSpot)
        {
            CurrentDisplayed = boosterSpawnSpot;
            Show(shelterBoosterHover, boosterSpawnSpot.transform.position);
            shelterBoosterHover.Show(boosterSpawnSpot);
        }

        /// <summary>
        /// The ammo panel's Show takes no argument; the spawner only decides where the panel sits.
        /// </summary>
        public void Show(AmmoSpawner ammoSpawner)
        {
            CurrentDisplayed = ammoSpawner;
            Show(shelterAmmoSpawner, ammoSpawner.transform);
            shelterAmmoSpawner.Show();
        }

        public void Show(PopulationInfoHoverable populationInfo)
        {
            CurrentDisplayed = populationInfo;
            Show(shelterMutantsPopulation, populationInfo.transform);
            shelterMutantsPopulation.Show();
        }

        public void Show(SeedlingMonster monster)
        {
            // The monster's owner is recorded, not the monster, so Hide matches its sender against
            // the owner.
            CurrentDisplayed = monster.Owner;
            Show(shelterMonster, monster.transform);
            shelterMonster.Show(monster);
        }

        void Show(GUIObjectHover guiObjectHover, Vector3 worldPosition, bool ignorePositionOffset = false)
        {
            // Becomes the panel whose size UpdatePosition keeps on screen from now on.
            CurrentHover = guiObjectHover;

            // Hides every panel first so that only one is ever visible. Callers must fill the
            // panel after this call, or HideImmediate would hide it.
            HideImmediate();
            // Set after HideImmediate, which clears it while a panel is shown.
            this.ignorePositionOffset = ignorePositionOffset;
            pos = worldPosition;
            // Placing at once, before activation, keeps the panel from drawing a frame at its
            // previous spot.
            UpdatePosition();
            gameObject.SetActive(true);
            // Cleared after HideImmediate so that a fade-out running before this placement cannot
            // continue.
            smoothHide = false;
        }

        void Show(GUIObjectHover guiObjectHover, Transform worldPosition, bool ignorePositionOffset = false) =>
            Show(guiObjectHover, worldPosition.position, ignorePositionOffset);

        public void Hide(Clickable sender)
        {
            // Works only when a panel is current and it does not ask to stay visible. A null
            // CurrentHover makes the comparison false, so nothing happens.
            if (CurrentHover?.ShouldForceVisible == false)
            {
                // Starts the fade when the sender is the displayed item, or when neither the first
                // nor the second hovered item is the displayed item.
                if (sender == CurrentDisplayed ||
                    (Game.KitchenServices.KitchenInput.CurrentHovered != CurrentDisplayed &&
                     Game.KitchenServices.KitchenInput.secondHovered != CurrentDisplayed))
                {
                    smoothHide = true;
                }
            }
        }

        public void HideImmediate()
        {
            // Works only if some panel reports itself shown, so repeated calls with nothing on
            // screen leave smoothHide and ignorePositionOffset unchanged.
            if (allHovers.Any(x => x.IsShown))
            {
                allHovers.ForEach(x => x.Hide());
                smoothHide = false;
                ignorePositionOffset = false;
            }
        }

        void UpdatePosition()
        {
            // The size of the canvas's RectTransform turns viewport fractions into canvas units.
            RectTransform canvas = GUIKitchen.Me.GetComponent<RectTransform>();
            // While the panel is almost transparent it jumps to the target, so a freshly shown
            // panel does not slide in from its previous place.
            if (canvasGroup.alpha < 0.15f)
            {
                interpolatedPos = pos;
            }
            else
            {
                // Moves 35% of the remaining distance each frame, so the speed depends on the
                // frame rate. A 100-unit gap shrinks to 65, then 42.25.
                interpolatedPos = Vector3.Lerp(interpolatedPos, pos, 0.35f);
            }

            Vector2 offset = ignorePositionOffset ? Vector2.zero : posOffset;
            // A viewport point runs from 0 to 1 across the screen, with the origin at the bottom
            // left.
            Vector2 viewportPoint = Camera.main.WorldToViewportPoint(interpolatedPos);

            float fitToLeftBorder, fitToRightBorder, fitToTopBorder, fitToBottomBorder;
            Vector2 posAdjust = Vector2.zero;
            if (CurrentHover != null)
            {
                // pos1 is the panel's top-left corner in canvas units from the bottom left, found
                // by adding the panel's own position and the offset to the scaled viewport point.
                // pos2 is the bottom-right corner.
                Vector2 pos1 = CurrentHover.Position + offset + viewportPoint * canvas.sizeDelta;
                Vector2 pos2 = pos1 + new Vector2(CurrentHover.Width, -CurrentHover.Height);

                fitToLeftBorder = -pos1.x;
                // Clamping between 0 and the absolute value keeps only a positive overflow. A
                // corner inside the canvas gives 0.
                fitToLeftBorder = Mathf.Clamp(fitToLeftBorder, 0f, Mathf.Abs(fitToLeftBorder));

                // Overflow past the right edge. On a canvas 1920 units wide, a panel starting at x
                // = 1800 with width 300 ends at 2100 and overflows by 180.
                fitToRightBorder = pos2.x - canvas.sizeDelta.x;
                fitToRightBorder = Mathf.Clamp(fitToRightBorder, 0f, Mathf.Abs(fitToRightBorder));

                fitToTopBorder = pos1.y - canvas.sizeDelta.y;
                fitToTopBorder = Mathf.Clamp(fitToTopBorder, 0f, Mathf.Abs(fitToTopBorder));

                fitToBottomBorder = -pos2.y;
                fitToBottomBorder = Mathf.Clamp(fitToBottomBorder, 0f, Mathf.Abs(fitToBottomBorder));

                // Right overflow takes priority and moves the panel left by its amount, for
                // example -180. Only without it is a left overflow pushed right.
                posAdjust.x = fitToRightBorder > 0f ? -fitToRightBorder : fitToLeftBorder;
                // Top overflow likewise takes priority over bottom overflow.
                posAdjust.y = fitToTopBorder > 0f ? -fitToTopBorder : fitToBottomBorder;
            }

            // Subtracting 0.5 makes the screen centre map to zero, so the panel is placed relative
            // to the middle of the canvas, plus the offset and the edge correction.
            Vector2 vec = new Vector2(viewportPoint.x - 0.5f, viewportPoint.y - 0.5f) * canvas.sizeDelta + offset +
                          posAdjust;
            GetComponent<RectTransform>().anchoredPosition = vec;
        }

        /// <summary>
        /// This methods will try to call GUIHover class method attached to object
        /// eg. for Container class a method with signature 
        /// "Show(Container container)" will be called
        /// So Show(Clickable) is a universal while it tries to find exact derived class
        /// </summary>
        /// <param name="target"></param>
        public void Show(Clickable target)
        {
            // Every public instance method is a candidate, not only those named Show. ShowTaste,
            // ShowAdditive and inherited methods such as Equals(object) take part too, and the
            // object parameter of Equals accepts any target. Private overloads are never found.
            MethodInfo[] methods = typeof(GUIHoverWindow).GetMethods(BindingFlags.Instance | BindingFlags.Public);
            Type t = target.GetType();

            MethodInfo wanted = null;
            ParameterInfo[] wantedParams = null;
            Type nearestIfNoWanted = null;

            foreach (MethodInfo method in methods)
            {
                ParameterInfo[] parameters = method.GetParameters();
                // Methods with no parameters cannot take the target and are skipped.
                if (parameters == null || parameters.Length == 0) continue;

                Type p = parameters[0].ParameterType;
                // Skips this overload and Hide(Clickable), so the search never calls back into
                // itself.
                if (p.Equals(typeof(Clickable))) continue;

                // An exact type match ends the search at once. When two candidates share the exact
                // type, as the two ProductPart overloads do, the one that GetMethods returns first
                // wins.
                if (p.Equals(t))
                {
                    wanted = method;
                    wantedParams = parameters;
                    break;
                }

                // A method whose first parameter is a base type of the target is kept as a
                // fallback.
                if (p.IsAssignableFrom(t))
                {
                    // A more derived parameter type replaces the kept fallback. A class derived
                    // from Container that has no overload of its own therefore reaches
                    // Show(Container) rather than a method that takes object.
                    if (nearestIfNoWanted == null || nearestIfNoWanted.IsAssignableFrom(p))
                    {
                        nearestIfNoWanted = p;
                        wanted = method;
                        wantedParams = parameters;
                    }
                }
            }

            try
            {
                // Any exception in this block, including the one raised when no candidate matched
                // and wantedParams is still null, is logged through Debug.LogException instead of
                // propagating.
                if (wantedParams.Length == 1)
                {
                    wanted.Invoke(this, new object[] { target });
                }
                else if (wantedParams.Length == 2)
                {
                    // A second parameter of type Transform gets the target's own transform as the
                    // snap point. Any other second parameter gets null, which reflection turns
                    // into the default for value-type parameters such as a float.
                    if (wantedParams[1].ParameterType.Equals(typeof(Transform)))
                        wanted.Invoke(this, new object[] { target, target.transform });
                    else
                        wanted.Invoke(this, new object[] { target, null });
                }
                else
                {
                    // Methods with three or more parameters are not invoked; an error is logged
                    // instead.
                    Debug.LogError(String.Format(
                        "Not enough params to call MethodBase.Invoke() in \n{0} \nfor type {1}.", this, t));
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
