/*
 * Base of every floating info panel the hover window places. A panel counts as shown while its
 * object is active; Hide deactivates it. Position, Width and Height give the panel's top-left
 * corner and size in canvas units, which the hover window uses to keep it on screen.
 * HandleHoverContentInput runs the panel's content action (fold, stacking, next tab) when the
 * player presses the pick-mode key, or the left shoulder button on a pad.
 */
using System;
using UnityEngine;

namespace CS.GUI
{
    public class GUIObjectHover : MonoBehaviour
    {
        public bool IsShown => gameObject.activeSelf;

        /// <summary>The kitchen input, under the name the panels read it by.</summary>
        protected static KitchenInput KitchenInput => Game.KitchenServices.KitchenInput;

        public virtual bool ShouldForceVisible => false;

        RectTransform Rect => (RectTransform)transform;

        /// <summary>
        /// The top-left corner relative to the hover window's origin.
        /// </summary>
        public Vector2 Position =>
            Rect.anchoredPosition + new Vector2(-Rect.pivot.x * Width, (1f - Rect.pivot.y) * Height);

        public float Width => Rect.rect.width;

        public float Height => Rect.rect.height;

        protected virtual void Update()
        {
        }

        public virtual void Hide()
        {
            gameObject.SetActive(false);
        }

        protected void HandleHoverContentInput(Action action)
        {
            InputButton button = Game.Input.JoystickControl ? Game.Input.LeftShoulderButton : Game.Input.ChangePickMode;
            if (button.GetButtonDown())
                action();
        }
    }
}
