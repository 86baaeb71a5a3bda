/*
 * The tool for grated toppings: the scroll wheel sizes the area, and a left click with the camera
 * on a pizza strews one portion of the provider's topping there.
 */
using System;
using UnityEngine;

namespace Pizza.Decoration
{
    /// <summary>
    /// Strews a grated topping once it has a provider and is triggered. Each step lets the scroll
    /// wheel resize the strewing area. On a left click with the camera aimed at a pizza on the
    /// Ingredient layer, it makes a piece of the provider's product at the hit point and attaches
    /// it. It then calls the provider's AfterOnPizzaPlace and raises Triggered with false.
    /// </summary>
    public class PizzaDecorationToppingComponent : MonoBehaviour, IPizzaDecorationInputSystemComponent
    {
        [SerializeField] private FakedToppingDecorationTool fakedToppingDecorationTool = new FakedToppingDecorationTool();
        [SerializeField] private float sizeStep = 0.01f;

        private IPizzaDecorationInputProvider provider;

        public FakedToppingDecorationTool FakedToppingDecorationTool => fakedToppingDecorationTool;
        /// <summary>
        /// The view controller steps this only after both InitFromProvider and Trigger(true).
        /// </summary>
        public bool CanUpdate => provider != null && IsTriggered;
        public bool IsTriggered { get; private set; }

        public event Action<bool> Triggered;

        public void InitFromProvider(IPizzaDecorationInputProvider provider)
        {
            this.provider = provider;
        }

        public bool IsValidForSystemType(PizzaDecorationInputSystemType systemType)
        {
            return systemType == PizzaDecorationInputSystemType.Topping;
        }

        public void Trigger(bool state, Vector3 position)
        {
            IsTriggered = state;
            Triggered?.Invoke(state);
        }

        public float StepUpdate(IPizzaDecorationInputProvider provider)
        {
            float scroll = Game.Input.Scroll.GetAxis();
            if (scroll != 0f)
            {
                // Only the sign counts: any upward scroll grows the area by one sizeStep, e.g.
                // 0.05 to 0.06, within the tool's limits.
                fakedToppingDecorationTool.ChangeSpawnAreaSize(Mathf.Sign(scroll) * sizeStep);
            }

            Camera camera = Camera.main;
            if (Game.Input.LeftClick.GetButtonDown(true, "pizza_decorate_product")
                && RaycastHelpers.TryHitFromPosition(camera.transform.position, camera.transform.forward, float.MaxValue,
                    LayerMask.GetMask("Ingredient"), null, out PizzaBase pizza, out Vector3 hitPosition))
            {
                var product = Game.Services.GetService<PizzaService>().DecorationProductFactory.CreateProduct(provider.DecorationProductId);
                // The provider is charged only when the attach succeeds; a missing prefab or a
                // failed attach leaves it untouched.
                if (product != null && PizzaHelpers.TryAttachDecorationItemToPizza(pizza, product, hitPosition))
                {
                    provider.AfterOnPizzaPlace();
                    Triggered?.Invoke(false);
                }
            }

            return 0f;
        }

        public void Kill()
        {
            // With the provider gone, CanUpdate turns false and stepping stops.
            provider = null;
        }
    }
}
