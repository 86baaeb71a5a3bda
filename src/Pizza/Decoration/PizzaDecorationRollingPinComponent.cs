/*
 * Drives a rolling pin taken from the provider. On activation it moves the pin onto the dough or
 * pizza base under the aim; on deactivation it sends the pin back to a rest transform. On every
 * StepUpdate it follows the camera's centre ray and rolls dough while the left button is held.
 * InitFromProvider must supply a RollingPin before Trigger or StepUpdate run, because both use it.
 * Trigger(true) sets the camera and Trigger(false) clears it, and StepUpdate does nothing while
 * the camera is unset.
 */
using CS;
using DG.Tweening;
using System;
using UnityEngine;

namespace Pizza.Decoration
{
    public class PizzaDecorationRollingPinComponent : MonoBehaviour, IPizzaDecorationInputSystemComponent
    {
        #region Delegates

        #endregion
        #region Public serializable attributes
        #endregion
        #region Public attributes
        #endregion
        #region Private serializable attributes 
        [SerializeField]
        private Transform inactivePosition;
        [SerializeField]
        private float rollingPinHeightOffset = 0.25f;
        [SerializeField]
        private float moveTime = 1.25f;
        #endregion 
        #region Private attributes
        private RollingPin rollingPin;
        private Camera mainCamera;
        #endregion
        #region Public properties
        public bool CanUpdate => rollingPin != null && rollingPin.CanRoll;
        public bool IsTriggered { get; private set; }
        #endregion
        #region Private properties
        #endregion
        #region Public events
        public event Action<bool> Triggered;
        #endregion

        /// <summary>
        /// Static, so it fires on every activation of any instance.
        /// </summary>
        public static event Action FlowEntered;

        #region Public methods

        public void InitFromProvider(IPizzaDecorationInputProvider provider)
        {
            // Other provider types are ignored and any previous pin is kept.
            if(provider is RollingPin pin)
            {
                rollingPin = pin;
            }
        }

        /// <summary>
        /// Is the provided component enabled with the passed decoration system type.
        /// </summary>
        /// <param name="systemType">PizzaDecorationInputSystemType value to check the validity of the systemType parameter.</param>
        /// <returns>True if activate, false instead.</returns>
        public bool IsValidForSystemType(PizzaDecorationInputSystemType systemType)
        {
            return systemType == PizzaDecorationInputSystemType.RollingPin;
        }

        public void Kill()
        {
        }

        public float StepUpdate(IPizzaDecorationInputProvider provider)
        {
            // The camera is set only by Trigger(true), so ticks before activation or after
            // deactivation do nothing.
            if (mainCamera == null)
            {
                return 0f;
            }

            Vector3 origin = mainCamera.transform.position;
            Vector3 direction = mainCamera.transform.forward;

            float maxDist = 100f;
            int layerMask = LayerMask.GetMask("Ingredient");

            // Tries dough first, then a pizza base, both within 100 units on the Ingredient mask.
            // Dough is rolled on every frame the button is held and the pin can roll, after a
            // zero-time move to the hit point.
            if (RaycastHelpers.TryHitFromPosition(origin, direction, maxDist, layerMask, null, out PizzaDough pizzaDough, out Vector3 hitPosition))
            {
                rollingPin.transform.position = hitPosition + new Vector3(0, rollingPinHeightOffset, 0);

                if (rollingPin.CanRoll &&
                    Game.Input.LeftClick.GetButton(true, "DLC_Pizza_rolling_pin_use"))
                {
                    rollingPin.MoveToPosition(hitPosition + new Vector3(0, rollingPinHeightOffset, 0), 0f, null);
                    rollingPin.RollPizzaDough(pizzaDough);
                }
            }
            else if (RaycastHelpers.TryHitFromPosition(origin, direction, maxDist, layerMask, null, out PizzaBase pizzaBase, out hitPosition))
            {
                rollingPin.transform.position = hitPosition + new Vector3(0, rollingPinHeightOffset, 0);
            }

            return 0f;
        }

        public void Trigger(bool active, Vector3 position)
        {
            // The rest transform is the default destination, and it is kept on activation when
            // neither ray hits.
            var moveToPosition = inactivePosition.position;

            if (active)
            {
                mainCamera = Camera.main;

                float maxDist = 100f;
                int layerMask = LayerMask.GetMask("Ingredient");

                // Casts from the given position along the main camera's forward direction, not
                // from the camera itself.
                if (RaycastHelpers.TryHitFromPosition(position, Camera.main.transform.forward, maxDist, layerMask, null, out PizzaDough _, out Vector3 hitPosition))
                {
                    moveToPosition = hitPosition + new Vector3(0, rollingPinHeightOffset, 0);
                }
                else if (RaycastHelpers.TryHitFromPosition(position, Camera.main.transform.forward, maxDist, layerMask, null, out PizzaBase _, out hitPosition))
                {
                    moveToPosition = hitPosition + new Vector3(0, rollingPinHeightOffset, 0);
                }

                FlowEntered?.Invoke();
            }
            else
            {
                mainCamera = null;
            }

            // IsTriggered changes only when the move completes, for example after 1.25 s by
            // default, whereas Triggered fires at once, so listeners see the event before the flag
            // updates.
            rollingPin.MoveToPosition(moveToPosition, moveTime, () => { IsTriggered = active; });

            Triggered?.Invoke(active);
        }

        #endregion
    }
}
