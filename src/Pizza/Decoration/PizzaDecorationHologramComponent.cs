/*
 * Keeps one preview copy of a decoration product and moves it under a virtual cursor that is held
 * to a circle over the pizza in view. It tints the preview green or red depending on whether the
 * pizza accepts its bounds at that spot, and turns it with a horizontal input axis. On a left
 * click it asks the product factory for a real product at the preview's position and rotation and
 * attaches it to the pizza. InitFromProvider or SetHologram must run first to build the preview,
 * Start must run first to build the materials, and Trigger(true) must run first to capture the
 * camera. After that, StepUpdate drives each tick.
 */
using ch.sycoforge.Decal.Projectors.Geometry;
using CS.GUI;
using DG.Tweening;
using System;
using Unity.BC.GamingPlatforms;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using WIUtils;

namespace Pizza.Decoration
{
    public class PizzaDecorationHologramComponent : MonoBehaviour, IPizzaDecorationInputSystemComponent
    {
        #region Private serializable attributes
        #endregion

        #region Private attributes

        /// <summary>
        /// Per-component copies of the configured hologram materials, made in Start, so writing the
        /// shader float below does not change the shared asset.
        /// </summary>
        private Material greenHologram;
        private Material redHologram;
        private string shaderKey = "_AlphaThreshold";
        private float shaderValue = 0.05f;

        private IPizzaDecorationProduct hologramDecorationProduct;

        private Collider hologramCollider;
        private Renderer hologramRenderer;

        /// <summary>
        /// Smoothed yaw offset that chases _rotYTarget, using _rotVelY as the velocity state that
        /// SmoothDampAngle needs between frames.
        /// </summary>
        private float _rotY;
        private float _rotVelY;
        private float _rotYTarget;
        /// <summary>
        /// Yaw of the preview when it was set; the applied rotation is this value plus _rotY.
        /// </summary>
        private float _startRotY;
        /// <summary>
        /// Scales the rotate axis per unscaled second before it is turned into degrees.
        /// </summary>
        private float rotationSpeed = 0.4f;

        #endregion

        #region Public properties
        public bool CanUpdate => hologramDecorationProduct != null;

        public bool IsTriggered { get; private set; }

        #endregion
        #region Private properties
        /// <summary>
        /// Looked up from the service on every access rather than cached.
        /// </summary>
        private PizzaDecorationProductFactoryBase ProductFactory
        {
            get
            {
                return Game.Services.GetService<PizzaService>().DecorationProductFactory;
            }
        }

        /// <summary>
        /// Current camera the Hologram is using.
        /// </summary>
        private Camera currentCamera;

        #endregion

        #region Public events
        public event Action<bool> Triggered;
        #endregion
        #region Public methods

        void Start()
        {
            //Create Green Material
            greenHologram = new Material(Game.Configurations.Common.Materials.GreenHologramMaterial);
            greenHologram.SetFloat(shaderKey, shaderValue);

            //Create Red Material
            redHologram = new Material(Game.Configurations.Common.Materials.RedHologramMaterial);
            redHologram.SetFloat(shaderKey, shaderValue);
        }

        /// <summary>
        /// Color the Hologram.
        /// </summary>
        /// <param name="canBePlaced"></param>
        public void SetHologramColor(bool canBePlaced)
        {
            // Needs a preview with a renderer, and needs Start to have run so that both materials
            // exist.
            hologramRenderer.material = canBePlaced ? greenHologram : redHologram;
        }

        /// <summary>
        /// Remove cached hologram.
        /// </summary>
        public void RemoveHologram()
        {
            // Destroys the preview object, then clears all cached references, so this can also be
            // called when no preview exists.
            if (hologramDecorationProduct != null)
            {
                Destroy(hologramDecorationProduct.ProductGameObject);
            }

            hologramDecorationProduct = null;
            hologramCollider = null;
            hologramRenderer = null;
        }

        /// <summary>
        /// Init a hologram based on this decoration product.
        /// </summary>
        /// <param name="decorationProduct">Product to init Hologram from.</param>
        public void SetHologram(IPizzaDecorationProduct decorationProduct)
        {
            // Invalid input leaves any current preview unchanged.
            if (decorationProduct == null ||
                decorationProduct.ProductGameObject == null)
            {
                return;
            }

            hologramDecorationProduct = decorationProduct;
            // Moves the preview and all of its children onto the Hologram layer.
            hologramDecorationProduct.ProductGameObject.SetLayerRecursive((int)UnityLayer.Hologram);

            hologramCollider = hologramDecorationProduct.MainCollider;

            hologramRenderer = hologramDecorationProduct.MainMeshRenderer;

            // A collider is required because placement checks and height adjustment read its
            // bounds. Without one, RemoveHologram destroys the product that was just passed in.
            if (hologramCollider != null)
            {
                //Save the initial rotation
                _startRotY = hologramDecorationProduct.ProductGameObject.transform.rotation.eulerAngles.y;
            }
            else
            {
                RemoveHologram();
            }
        }

        public void Trigger(bool state, Vector3 position)
        {
            // The camera is captured only on activation, and TryMoveHologram reads it, so
            // Trigger(true) must come before StepUpdate.
            if (state)
            {
                currentCamera = Camera.main;
            }

            // IsTriggered changes only when a preview exists, but the Triggered event fires either
            // way.
            if (hologramDecorationProduct != null)
            {
                hologramDecorationProduct.ProductGameObject.SetActive(state);
                IsTriggered = state;
            }

            Triggered?.Invoke(state);
        }

        /// <summary>
        /// Is the provided component enabled with the passed decoration system type.
        /// </summary>
        /// <param name="systemType">PizzaDecorationInputSystemType value to check the validity of the systemType parameter.</param>
        /// <returns>True if activate, false instead.</returns>
        public bool IsValidForSystemType(PizzaDecorationInputSystemType systemType)
        {
            switch (systemType)
            {
                case PizzaDecorationInputSystemType.NormalSizeSlice:
                case PizzaDecorationInputSystemType.NormalSizeWhole:
                case PizzaDecorationInputSystemType.Spice:
                    return true;
                default:
                    return false;
            }
        }

        public bool RotateHologram()
        {
            // Example: axis 1 with an unscaled frame time of 0.02 gives 1 × 0.4 × 0.02 = 0.008,
            // and the target grows by 0.008 × 360 = 2.88 degrees. Unscaled time keeps rotation
            // working while the game's time scale is zero.
            float deltaX = Game.Input.StrategyAltRotateHorizontal.GetAxis();

            Vector2 delta = new Vector2(deltaX, 0f);

            if (delta.x != 0)
            {
                delta *= rotationSpeed * Time.unscaledDeltaTime;

                //Add the delta movement to the current rotation for X/Y
                _rotYTarget -= delta.x * -360f;
            }

            if (_rotY != _rotYTarget)
            {
                // A 0.01 s smooth time with no speed cap makes the yaw catch up almost at once,
                // and the Angle variant handles wrapping past 360. The method returns true while a
                // rotation is applied.
                _rotY = Mathf.SmoothDampAngle(_rotY, _rotYTarget, ref _rotVelY, 0.01f, float.MaxValue, Time.unscaledDeltaTime);

                var transform = hologramDecorationProduct.ProductGameObject.transform;
                // Only the yaw is replaced; the current X and Z angles are kept.
                Quaternion newRotation = Quaternion.Euler(transform.rotation.eulerAngles.x, _rotY + _startRotY, transform.rotation.eulerAngles.z);

                transform.rotation = newRotation;

                return true;
            }

            return false;
        }

        public bool TryMoveHologram(IPizzaDecorationInputProvider provider)
        {
            WorldSpaceVirtualCursor wsCursor = GUIKitchen.Me.WorldSpaceVirtualCursor;
            // The cursor is limited to a circle around the screen centre. The radius is the
            // pizza's clamp distance scaled from a 1080-pixel-high reference: a clamp of 300 on a
            // 720-pixel-high screen gives 200 pixels. If the centre ray hits no pizza, the radius
            // stays 0 and the cursor snaps to the centre.
            Vector3 screenCenter = new Vector3(Screen.width / 2f, Screen.height / 2f);
            Vector3 wsCursorPos = wsCursor.transform.position;

            float distance = 0;
            if (RaycastHelpers.TryHitFromPosition(
                    currentCamera.transform.position,
                    currentCamera.transform.forward,
                    float.MaxValue,
                    LayerMask.GetMask("Ingredient"),
                    null,
                    out PizzaBase hitPizza,
                    out _))
            {
                distance = hitPizza.PizzaIngredientsComponent.PizzaSizeClampDistance * Screen.height / 1080f;
            }

            if (Vector3.Distance(wsCursorPos, screenCenter) > distance)
            {
                wsCursorPos = screenCenter + Vector3.Normalize(wsCursorPos - screenCenter) * distance;
            }

            wsCursor.SetPosition(wsCursorPos);

            PizzaBase pizza = null;
            bool canBePlaced = false;
            bool productCreated = false;

            // A second ray is cast from the clamped cursor. On a miss, canBePlaced stays false,
            // but the preview is still moved to the hitPosition the helper returned.
            if (RaycastHelpers.TryHitFromScreenPosition(
                wsCursorPos,
                float.MaxValue,
                LayerMask.GetMask("Ingredient"),
                null,
                out pizza,
                out Vector3 hitPosition))
            {
                // Reads the collider bounds before this tick's move, so they reflect the preview's
                // previous position. A missing ingredients component counts as not placeable.
                canBePlaced = pizza.PizzaIngredientsComponent?.CheckPositionOfObject(hologramCollider.bounds, hitPosition) ?? false;
            }

            var movedPosition = MoveHologram(hitPosition);

            SetHologramColor(canBePlaced);

            //Place product on pizza from followed inputs from player/AI
            if (canBePlaced &&
                pizza != null &&
                Game.Input.LeftClick.GetButtonDown(true, "pizza_decorate_product"))
            {
                var newDecorationProduct = ProductFactory.CreateProduct(provider.DecorationProductId, null, movedPosition, hologramDecorationProduct.ProductGameObject.transform.rotation);

                if (newDecorationProduct != null)
                {
                    AttachCreatedProductToPizza(newDecorationProduct, pizza, movedPosition);

                    provider.AfterOnPizzaPlace();
                }

                productCreated = true;
            }
            return productCreated;
        }

        /// <summary>
        /// True for any decoration product that is not grated; false for objects without the
        /// component.
        /// </summary>
        private bool PizzaRaycastObjectDiscardMethod(GameObject toCheck)
        {
            var decorationProduct = toCheck.GetComponent<IPizzaDecorationProduct>();
            return decorationProduct != null && decorationProduct.ProductType != PizzaDecorationProductType.Grated;
        }

        private Vector3 MoveHologram(Vector3 hitposition)
        {
            // Lifts the preview so the bottom of its collider sits on the hit point. Example:
            // pivot at y 1.0 with bounds min 0.8 gives a lift of 0.2, so a hit at y 0.5 puts the
            // pivot at 0.7.
            float colliderBottom = hologramCollider.bounds.min.y;
            float lift = hologramCollider.transform.position.y - colliderBottom;

            Vector3 toPosition = hitposition;
            toPosition.y += lift;

            hologramDecorationProduct.ProductGameObject.transform.position = toPosition;

            return toPosition;
        }

        /// <summary>
        /// Custom update function called every decoration tick.
        /// </summary>
        /// <param name="provider">Provider from caller.</param>
        /// <returns>The increment of ticks done this frame by this component.</returns>
        public float StepUpdate(IPizzaDecorationInputProvider provider)
        {
            if (hologramDecorationProduct == null)
            {
                return 0f;
            }

            //Stop hologram trigger if BEMAR is empty.
            if (provider is BemarBase deliveryBemar &&
                deliveryBemar.IsEmpty)
            {
                Trigger(false, Vector3.zero);
                return 0f;
            }

            // Rotation is applied only on ticks where nothing was placed.
            if (!TryMoveHologram(provider))
            {
                RotateHologram();
            }

            // This component never reports tick increments.
            return 0f;
        }
        private void AttachCreatedProductToPizza(IPizzaDecorationProduct decorationProduct, PizzaBase pizzaToAttachTo, Vector3 position)
        {
            PizzaHelpers.TryAttachDecorationItemToPizza(pizzaToAttachTo, decorationProduct, position);
        }

        public void InitFromProvider(IPizzaDecorationInputProvider provider)
        {
            // Destroys the old preview, then builds a fresh product from the provider's id alone
            // to serve as the preview. If the factory returns null, no preview exists and
            // CanUpdate is false.
            RemoveHologram();

            IPizzaDecorationProduct productData = ProductFactory.CreateProduct(provider.DecorationProductId);
            //Construct a Hologram based on the product than provider own
            if (productData != null)
            {
                SetHologram(productData);
            }
        }

        /// <summary>
        /// Cleanup function.
        /// </summary>
        public void Kill()
        {
            RemoveHologram();
        }
        #endregion
    }
}
