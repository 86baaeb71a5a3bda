/*
 * Tracks which recipe menu element currently has hint focus and each frame asks the prioritized
 * handler, or else the ordinary one, to draw its input hints into the shared prefab and parent.
 * With joystick control the creation view's generic hints run as well. Handlers register through
 * OnFocused and clear themselves through OnUnfocused.
 */
using UnityEngine;

namespace CS.GUI.RecipeMenu
{
    public class GUIRecipeMenuHintsController : LanleTix.TemporalSingleton<GUIRecipeMenuHintsController>
    {
        [SerializeField] private GUIInputTutorialTMP customPrefab = default;
        [SerializeField] private GameObject customParent = default;

        [SerializeField]
        private GUIRecipeMenuCreationView genericJoystickHintsHandler;
        
        private IRecipeMenuHintsHandler target;
        private IRecipeMenuHintsHandler prioritizedTarget;

        private void Update()
        {
            if (prioritizedTarget != null)
            {
                prioritizedTarget.ShowHints(customPrefab, customParent);
            }
            else if (target != null)
            {
                target.ShowHints(customPrefab, customParent);
            }
            
            if (Game.Input.JoystickControl)
            {
                genericJoystickHintsHandler.ShowGenericJoystickHints(customPrefab, customParent);
            }
        }

        public void OnFocused(IRecipeMenuHintsHandler target, bool isPrioritized = false)
        {
            if (isPrioritized)
            {
                prioritizedTarget = target;
            }
            else
            {
                this.target = target;
            }
        }

        /// <summary>
        /// Clears only the slots that still hold this handler, so a late unfocus from one element
        /// cannot drop another element that took focus after it.
        /// </summary>
        public void OnUnfocused(IRecipeMenuHintsHandler target)
        {
            if (this.target == target)
            {
                this.target = null;
            }

            if (prioritizedTarget == target)
            {
                prioritizedTarget = null;
            }
        }
    }
}
