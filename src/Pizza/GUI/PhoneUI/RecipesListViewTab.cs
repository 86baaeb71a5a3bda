/*
 * Base for a scrollable recipe tab. A subclass supplies the recipes through GetTargetRecipes, and
 * the tab fills a content panel of RecipesListElement rows whose buttons call back into
 * RecipesListView. The list is rebuilt on Init and on every OnEnable, and then the first row's
 * details button is selected for gamepad navigation. While the tab is enabled it follows
 * controller changes. Under joystick control, Update passes the row details buttons to the scroll
 * updater.
 */
using System.Collections.Generic;
using System.Linq;
using CS.GUI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Rewired;

namespace Pizza.GUI.PhoneUI
{
    public abstract class RecipesListViewTab : MonoBehaviour
    {
        [System.Serializable]
        public class RecipesListUI : UIContentPanel<RecipesListView, RecipesListElement, PizzaRecipeBase>
        {
            protected override void SetData(RecipesListElement uiElement, PizzaRecipeBase dataElement)
            {
                // Each lambda captures its own dataElement, so every row's details and buy buttons
                // act on that row's recipe.
                uiElement.SetData(dataElement,
                    () => {parentBehaviour.ShowRecipeDetails(dataElement);},
                    () => {parentBehaviour.BuyRecipe(dataElement);});
            }
        }
        
        [Header("Recipes List View")]
        [SerializeField] private RecipesListUI recipesList;

        [Header("Scroll Rect Settings")]
        [Tooltip("Vertical scroll view for recipes")]
        [SerializeField] ScrollRect scrollView;

        [SerializeField] private GUIJoystickScrollViewUpdater joystickScrollViewUpdater;
        
        [Tooltip("Joystick scrolling speed multiplier")]
        [SerializeField, Range(0.1f,10f)] float scrollSpeed = 1f;
        
        protected abstract List<PizzaRecipeBase> GetTargetRecipes();
        
        public virtual void Init()
        {
            UpdateList();
        }

        protected virtual void OnEnable()
        {
            // The controller-change handler is added here and removed in OnDisable, so only an
            // enabled tab reacts to it.
            UpdateList();
            
            Game.Input.OnControllerChanged += MeOnOnControllerChanged;
        }

        private void OnDisable()
        {
            Game.Input.OnControllerChanged -= MeOnOnControllerChanged;
        }

        private void Update()
        {
            if (!Game.Input.JoystickControl) return;
            
            joystickScrollViewUpdater.Update(
                recipesList.DisplayedElements.Select(x => x.DetailsButton.gameObject), false);
        }

        #region Private methods
        
        private void UpdateList()
        {
            var recipes = GetTargetRecipes();
            recipesList.UpdateView(recipes);
            
            // On an empty list nothing is selected and the current selection stays as it is.
            if (recipesList.DisplayedElements.Any())
                EventSystem.current.SetSelectedGameObject(recipesList.DisplayedElements.First().DetailsButton.gameObject);
        }

        #endregion

        #region Event handlers
        
        private void MeOnOnControllerChanged(ControllerType controllerType)
        {
            // Only a switch to a joystick reselects the first row; other controller types leave
            // the selection unchanged.
            if (controllerType == ControllerType.Joystick && recipesList.DisplayedElements.Any())
                EventSystem.current.SetSelectedGameObject(recipesList.DisplayedElements.First().DetailsButton.gameObject);
        }

        #endregion
    }
}
