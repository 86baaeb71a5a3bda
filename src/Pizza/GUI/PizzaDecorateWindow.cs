/*
 * Runs the pizza decoration window while the player is at a decoration spot. After the scene
 * loads, it subscribes to the decoration flow manager. Entering a spot opens the window and shows
 * that spot's pizza, and leaving closes it. Adding products or sauce, changing the topping spawn
 * area, or finishing an input trigger re-reads the spot's pizza and repaints the pizza panel and
 * the in-hand panel. Choosing an input provider that is also a decoration element makes it the
 * held selection. The hover panel is driven from outside through Hover and HideHover.
 */
using CS.GUI;
using Pizza.Decoration;
using UnityEngine;
 
namespace Pizza.GUI
{
    public class PizzaDecorateWindow : GUIGenericWindow
    {
        #region Serialize Fields
        [SerializeField]
        PizzaDecoratePizzaPanel decoratePanel;
 
        [SerializeField]
        PizzaDecorateInHandPanel inHandPanel;
 
        [SerializeField]
        PizzaDecorateHoverPanel hoverPanel;
		#endregion
 
        #region Private Fields
        PizzaDecorationSpot currentSpot;
        PizzaBase currentPizza;
        PizzaBase listenedPizza;
        PizzaDough currentDough;
        IUIPizzaDecorateElement selectedDecorateElement;
        #endregion
 
        #region Unity Event Method
        void Start()
        {
            // The window starts hidden and waits for the scene load, because the flow manager is
            // only looked for after loading.
            GameManager.Me.OnLoadSceneComplete += Me_OnLoadSceneComplete;
            gameObject.SetActive(false);

            PizzaDecorationSauceComponent.OnAddSauceToPizza += PizzaDecorationSauceComponent_OnAddSauceToPizza;
        }
 
        private void Me_OnLoadSceneComplete()
        {
            // Removes itself first, so the flow-manager events are hooked only once even if more
            // scenes load later.
            GameManager.Me.OnLoadSceneComplete -= Me_OnLoadSceneComplete;
            var decorationFlowManager = Game.KitchenServices?.ObjectContainer?.GetObject<PizzaDecorationFlowManager>();
            if (decorationFlowManager != null)
            {
                decorationFlowManager.DecorationSpotEntered += FlowManager_DecorationSpotEntered;
                decorationFlowManager.DecorationSpotExit += FlowManager_DecorationSpotExit;
                decorationFlowManager.CurrentInputProviderSet += FlowManager_CurrentInputProviderSet;
 
                decorationFlowManager.PizzaDecorationViewController.CurrentInputSystemSet += PizzaDecorationViewController_CurrentInputSystemSet;
                decorationFlowManager.PizzaDecorationViewController.CurrentInputSystemCleared += PizzaDecorationViewController_CurrentInputSystemCleared;
 
                var tool = decorationFlowManager.PizzaDecorationViewController.GetInputSystem<PizzaDecorationToppingComponent>();
                if (tool != null)
                {
                    // Only hooked when the topping input system exists, so the size-change refresh
                    // works only with the topping tool.
                    tool.FakedToppingDecorationTool.SpawnAreaSizeChanged += FakedToppingDecorationTool_SpawnAreaSizeChanged;
                }
            }
        }
 
        /// <summary>
        /// Unhooks everything Me_OnLoadSceneComplete and Start hooked, so the static sauce event
        /// and the flow manager keep no reference to a destroyed window.
        /// </summary>
        void OnDestroy()
        {
            var decorationFlowManager = Game.KitchenServices?.ObjectContainer?.GetObject<PizzaDecorationFlowManager>();
            if (decorationFlowManager != null)
            {
                decorationFlowManager.DecorationSpotEntered -= FlowManager_DecorationSpotEntered;
                decorationFlowManager.DecorationSpotExit -= FlowManager_DecorationSpotExit;
                decorationFlowManager.CurrentInputProviderSet -= FlowManager_CurrentInputProviderSet;
 
                decorationFlowManager.PizzaDecorationViewController.CurrentInputSystemSet -= PizzaDecorationViewController_CurrentInputSystemSet;
                decorationFlowManager.PizzaDecorationViewController.CurrentInputSystemCleared -= PizzaDecorationViewController_CurrentInputSystemCleared;
 
                var tool = decorationFlowManager.PizzaDecorationViewController.GetInputSystem<PizzaDecorationToppingComponent>();
                if (tool != null)
                {
                    tool.FakedToppingDecorationTool.SpawnAreaSizeChanged -= FakedToppingDecorationTool_SpawnAreaSizeChanged;
                }
            }

            PizzaDecorationSauceComponent.OnAddSauceToPizza -= PizzaDecorationSauceComponent_OnAddSauceToPizza;
        }
 
        private void PizzaDecorationViewController_CurrentInputSystemSet(IPizzaDecorationInputSystemComponent inputSystem)
        {
            // Each input system that becomes current is hooked, and it is unhooked again when
            // cleared, so at most the active ones raise refreshes.
            inputSystem.Triggered += InputSystem_Triggered;
        }
 
        private void PizzaDecorationViewController_CurrentInputSystemCleared(IPizzaDecorationInputSystemComponent inputSystem)
        {
            inputSystem.Triggered -= InputSystem_Triggered;
        }
        #endregion
 
        #region Event Method
        void FlowManager_DecorationSpotEntered(PizzaDecorationSpot spot)
        {
            listenedPizza = spot.CurrentPizza;
            if (listenedPizza != null)
            {
                // Listens to the pizza on the spot at the moment of entering, so each added
                // product repaints the window.
                listenedPizza.PizzaIngredientsComponent.OnDecorationProductAdded += PizzaIngredientsComponent_OnDecorationProductAdded;
            }
 
            OpenWindow();
            Show(spot);
        }
 
        void FlowManager_DecorationSpotExit(PizzaDecorationSpot spot)
        {
            // Unhooks the pizza listened to since entering, which may have left the spot since.
            if (listenedPizza != null)
            {
                listenedPizza.PizzaIngredientsComponent.OnDecorationProductAdded -= PizzaIngredientsComponent_OnDecorationProductAdded;
            }
 
            CloseWindow();
        }
 
        void PizzaIngredientsComponent_OnDecorationProductAdded(IPizzaDecorationProduct product)
        {
            Refresh();
        }
 
        void FakedToppingDecorationTool_SpawnAreaSizeChanged(float size)
        {
            Refresh();
        }

        void PizzaDecorationSauceComponent_OnAddSauceToPizza()
        {
            Refresh();
        }
 
        void FlowManager_CurrentInputProviderSet(IPizzaDecorationInputProvider provider)
        {
            if (provider is IUIPizzaDecorateElement)
            {
                // Providers that are not decoration elements leave the current selection
                // unchanged.
                Select((IUIPizzaDecorateElement)provider);
            }
        }
 
        void InputSystem_Triggered(bool state)
        {
            // Refreshes only on false, so the panels update once when the trigger ends and not at
            // its start.
            if (!state)
            {
                Refresh();
            }
        }
        #endregion
 
        #region Private Method
        void Show(PizzaDecorationSpot spot)
        {
            gameObject.SetActive(true);
            currentSpot = spot;
            Refresh();
        }
 
        void Refresh()
        {
            if (currentSpot != null)
            {
                // Re-reads the pizza from the spot each time, so a pizza placed or removed while
                // the player is at the spot shows up.
                currentPizza = currentSpot.CurrentPizza;
                currentDough = currentSpot.CurrentPizzaDough;
            }
            else
            {
                currentPizza = null;
                currentDough = null;
            }
 
            decoratePanel.Show(currentPizza, currentDough);
            // Applies the stored selection again, so the in-hand counts update after each change
            // and a selection that became disabled is dropped.
            Select(selectedDecorateElement);
        }
 
        void Select(IUIPizzaDecorateElement decorateElement)
        {
            selectedDecorateElement = decorateElement;
 
            // A disabled element is never kept as the selection, and the in-hand panel is hidden
            // instead.
            if (selectedDecorateElement != null && !selectedDecorateElement.DecorateEnabled)
            {
                selectedDecorateElement = null;
            }
            if (selectedDecorateElement != null)
            {
                inHandPanel.Show(selectedDecorateElement);
            }
            else
            {
                inHandPanel.Hide();
            }
        }
        #endregion
 
        #region Public Method
        public void Hover(IUIPizzaDecorateElement decorateElement)
        {
            hoverPanel.Show(decorateElement);
        }
 
        public void HideHover()
        {
            hoverPanel.Hide();
        }
        #endregion
    }
}
