/*
 * Builds the notebook grid of recipe buttons for either the locked or the owned recipes, and lets
 * tutorial steps restrict or highlight them. ShowRecipes sorts the chosen set and starts a
 * coroutine that fills pooled buttons a few per frame, then raises OnShow when it ends. Each
 * tutorial call changes the buttons shown now and also adds a handler to OnShow, so the same
 * setting is applied again whenever the grid is rebuilt. Buttons are never destroyed: hidden ones
 * are reused before new ones are cloned from the template.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine.UI;

namespace CS.GUI.ScreenUI
{
    public class ScreenGUIRecipesList : MonoBehaviour
    {

        List<ScreenGUIRecipeButton> spawned=new List<ScreenGUIRecipeButton>();
        [SerializeField]
        ScreenGUIRecipeButton buttonTemplate;
        [SerializeField]
        Transform buttonGrid;
        [SerializeField]
        SelectedDeselectedSpriteSwitcher ownedButtonSwitcher;
        [SerializeField]
        SelectedDeselectedSpriteSwitcher notOwnedButtonSwitcher;

        /// <summary>
        /// Holds the tab shown last: true for locked recipes, false for owned ones. BackFromDetails
        /// and upgrades reopen this tab.
        /// </summary>
        bool lastListIndicator = true;
        public ScreenGUIRecipes parent;

        [SerializeField]
        Scrollbar scroll;

        public bool Hovered { get; set; }

        [SerializeField]
        GameObject tutorialTrigger;
        public System.Action OnShow;

        void Awake()
        {
            // Buttons already placed under the grid, inactive ones included, join the pool.
            spawned = buttonGrid.GetComponentsInChildren<ScreenGUIRecipeButton>(true).ToList();
        }
        
        void Update()
        {
            FakeCanvasPointer.ControlVerticalScroll(scroll, 1, false, true);
        }
        public void Hide()
        {
            gameObject.SetActive(false);
            // Stopping the build also clears loadingRecipes, so a later ShowRecipes is not
            // dropped.
            StopAndResetCoroutine(showRoutine);
        }

        void ShowRecipesOnUpgrade(int recipeID)
        {
            ShowRecipes(lastListIndicator);
        }

        public void ShowRecipes()
        {
            ShowRecipes(lastListIndicator);
        }
        public void ShowRecipes(bool notOwned)
        {
            // While a build is running, further calls are dropped rather than restarting it.
            if (loadingRecipes)
                return;
            StopAndResetCoroutine(showRoutine);

            var fitter = buttonGrid.GetComponent<ContentSizeFitter>();
            // Turning the fitter off and on marks the grid layout dirty, so its size is
            // recalculated for the new set of buttons.
            fitter.enabled = false;
            fitter.enabled = true;

            gameObject.SetActive(true);
            notOwnedButtonSwitcher.SetSelected(notOwned);
            ownedButtonSwitcher.SetSelected(!notOwned);

            lastListIndicator = notOwned;

            // The tutorial trigger is active only on the locked tab.
            tutorialTrigger.SetActive(notOwned);
            // Every pooled button is hidden first so PrepareButton can hand them out again.
            foreach (var recipeButton in spawned)
                recipeButton.gameObject.SetActive(false);
            List<Recipe> recipes;
            // Locked recipes are ordered by the fame needed to unlock them, and ties are broken by
            // localized name.
            if (notOwned)
                recipes = RecipesManager.Me.lockedRecipes.OrderBy(r => r.UnlockFame).ThenBy(x => Localization.Get(x)).ToList();
            else
                recipes = RecipesManager.Me.knownRecipes.OrderBy(r =>
                {
                    // Owned recipes without an upgrade get the key -1 and come first. The rest
                    // follow by their upgrade's unlock fame, so upgrades needing 10 and 40 fame
                    // sort in that order after all recipes that cannot be upgraded.
                    if (r.UpgradeID != -1)
                    {
                        var upg = RecipesManager.Me.GetRecipeTemplate(r.UpgradeID);
                        return upg.UnlockFame;
                    }
                    else
                        return r.UpgradeID;
                }).ThenBy(x => Localization.Get(x)).ToList();
          
            showRoutine = Game.Coroutines.StartCoroutine(ShowButtons(new List<Recipe>(recipes)));

            // The scrollbar is reset to 1 so every newly shown list starts from the same end.
            scroll.value = 1;
        }


        bool loadingRecipes = false;

        /// <summary>
        /// Fills the grid through PrepareButton. A button's details callback opens the parent's
        /// info panel, and an upgrade rebuilds the same tab. The first 12 buttons appear in one
        /// frame, then the coroutine yields after every third (15, 18, ...), so a long list is
        /// spread over frames.
        /// </summary>
        System.Collections.IEnumerator ShowButtons(List<Recipe> recipes)
        {
            loadingRecipes = true;
            int count = 0;
            foreach (var recipe in recipes)
            {
                count++;
                var recipeButton = PrepareButton();
                recipeButton.SetData(recipe, delegate (Recipe recipeCalled, bool showUpgraded)
                {
                    parent.ShowRecipeInfo(recipeCalled, showUpgraded);
                }, recipeButton.BasicBuyAction, ShowRecipesOnUpgrade);
                recipeButton.gameObject.SetActive(true);
                if (count >= 12 && count % 3 == 0)
                    yield return null;
            }
            // OnShow runs only after every button exists, so tutorial handlers reach the whole
            // list.
            if (OnShow != null)
                OnShow();
            loadingRecipes = false;
        }


        Coroutine showRoutine;

        ScreenGUIRecipeButton PrepareButton()
        {
            // Reuses the first hidden button. Only when all are visible is a new one cloned under
            // the grid and added to the pool.
            ScreenGUIRecipeButton rb = spawned.FirstOrDefault(x => !x.gameObject.activeSelf);
            if (rb == null)
            {
                rb = Instantiate(buttonTemplate, buttonGrid);
                spawned.Add(rb);
            }
           
            rb.Parent = this;
            return rb;
        }

        public void RefreshButtons()
        {
            // Only visible buttons are refreshed, since hidden pooled ones may still hold an old
            // recipe.
            foreach (var btn in spawned)
            {
                if (btn.gameObject.activeSelf)
                    btn.RefreshButton();
            }
        }

        /// <summary>
        /// With reset false the handler is added to those already on OnShow, so earlier tutorial
        /// settings still replay on every rebuild. With reset true they are all dropped first.
        /// </summary>
        public void SetButtonsClickable(List<int> ids, bool clickable,bool reset=false)
        {
            if (reset)
                OnShow = null;
            SetClickable(ids,clickable,reset);
            OnShow += delegate()
            {
                SetClickable(ids, clickable, reset);
                };
        }

        void SetClickable(List<int> ids, bool clickable, bool reset=false)
        {

            foreach (var btn in spawned)
            {
                // Listed recipes get the given flag. Any other button is clickable only when the
                // list is empty, so an empty ids list makes every button clickable whatever
                // clickable says.
                if (btn.Recipe != null && ids.Contains(btn.Recipe.ID))
                   btn.CanClickInTutorial = clickable;
                else
                    btn.CanClickInTutorial = (ids.Count == 0);
            }
        }


        public void SetButtonsBuyable(List<int> ids, bool buyable, bool reset = false)
        {
            if (reset)
                OnShow = null;
            SetBuyable(ids, buyable, reset);
            OnShow += delegate ()
            {
                SetBuyable(ids, buyable, reset);
            };
        }

        void SetBuyable(List<int> ids, bool buyable, bool reset = false)
        {

            foreach (var btn in spawned)
            {
                // Follows the same rule as SetClickable: an empty ids list makes every button
                // buyable.
                if (btn.Recipe != null && ids.Contains(btn.Recipe.ID))
                    btn.CanBuyInTutorial = buyable;
                else
                    btn.CanBuyInTutorial = (ids.Count == 0);
            }
        }

        public void HighlightRecipe(int ID, bool on, bool buyButton)
        {

            // Turning a highlight on queues a replay for the next rebuild. Turning it off clears
            // every OnShow handler, including those queued by SetButtonsClickable and
            // SetButtonsBuyable.
            if (on)
            {
                Highlights(ID, on, buyButton);
                OnShow += delegate () { Highlights(ID, on, buyButton); };
            }
            else
            {
                OnShow = null;
                Highlights(ID, on, buyButton);
            }
        }

        void Highlights(int ID, bool on, bool buyButton)
        {

            foreach (var btn in spawned)
            {
                // Only one recipe stays highlighted. Every other button loses both highlights, and
                // the matching button changes either its buy-button highlight or its main
                // highlight.
                if (btn.Recipe != null && btn.Recipe.ID == ID)
                {
                    if (buyButton)
                        btn.HighlightBuyButton(on);
                    else
                        btn.Highlight(on);
                }
                else
                {
                    btn.HighlightBuyButton(false);
                    btn.Highlight(false);
                }
            }
        }


        /// <summary>
        /// Stops the given coroutine if there is one, and always clears loadingRecipes.
        /// </summary>
        void StopAndResetCoroutine(Coroutine coroutine)
        {
            if (coroutine != null)
            {
                Game.Coroutines.StopCoroutine(coroutine);
                coroutine = null;
            }
            loadingRecipes = false;
        }
    }
}
