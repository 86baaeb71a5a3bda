/*
 * Shows one recipe's details and runs the notebook recipe screen, which swaps between a recipe
 * list and that detail panel while keeping cooking points and fame up to date. Picking a recipe
 * hides the list and calls the wrapper's Show. Closing the panel, buying or upgrading calls
 * BackFromDetails, which hides the panel and rebuilds the list on the tab shown last. The wrapper
 * passes the recipe to the info view and the buy button, and binds the info button to rerun Show
 * with the base and upgraded views swapped.
 */
using CS.GUI.TV;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

namespace CS.GUI.ScreenUI
{
    public class ScreenGUIRecipeInfoWrapper : MonoBehaviour
    {
        [SerializeField]
        TVUIRecipeInfo recipeInfo;
        [SerializeField]
        SelectedDeselectedSpriteSwitcher backSwitcher;
        RecipeBuyButton rbb;

        [SerializeField]
        BuyRecipeButton buyRecipeButton;

        public bool IsActive { get { return gameObject.activeSelf; } }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// When showUpgraded is set, the info view shows the template found under r.UpgradeID, but
        /// the buy button still gets r itself. performOnClose is wrapped to fit the
        /// Action&lt;int&gt; callbacks and used for both buy and upgrade; the recipe ID passed in
        /// is ignored.
        /// </summary>
        public void Show(Recipe r, bool showUpgraded,System.Action performOnClose = null)
        {

            gameObject.SetActive(true);
            if (showUpgraded)
            {
                recipeInfo.SetData(RecipesManager.Me.GetRecipeTemplate(r.UpgradeID));
            }
            else
                recipeInfo.SetData(r);

            if (backSwitcher != null)
                backSwitcher.SetSelected(false);
            Action<int> wrapper = delegate (int recipeID) 
            {
                if(performOnClose!=null)
                    performOnClose();
            };
            buyRecipeButton.Init(r, null, wrapper, wrapper);
            SetInfoButtonData(r, showUpgraded);
            

            
        }

        /// <summary>
        /// Works like the overload above, but the buy and upgrade callbacks go straight to the
        /// button. They are also carried into the info button handler, so they stay bound after
        /// switching views.
        /// </summary>
        public void Show(Recipe r, bool showUpgraded, Action<int> buyAction, Action<int> upgradeAction,System.Action performOnClose=null)
        {

            gameObject.SetActive(true);
            if (showUpgraded)
            {
                recipeInfo.SetData(RecipesManager.Me.GetRecipeTemplate(r.UpgradeID));
            }
            else
                recipeInfo.SetData(r);

            if (backSwitcher != null)
                backSwitcher.SetSelected(false);

            buyRecipeButton.Init(r, null, buyAction, upgradeAction);

            SetInfoButtonData(r, showUpgraded,buyAction,upgradeAction);
        }


        public void SetInfoButtonData(Recipe r, bool showsUpgraded,System.Action<int> buyAction,Action<int> upgradeAction)
        {

            // Each click reruns Show with the flag inverted, which binds this handler again, so
            // the button flips between the base and upgraded recipe on every press.
            buyRecipeButton.SetInfoButtonOnClick(delegate () { Show(r, !showsUpgraded, buyAction, upgradeAction); }, showsUpgraded);
        }
        public void SetInfoButtonData(Recipe r, bool showsUpgraded)
        {

            buyRecipeButton.SetInfoButtonOnClick(delegate () { Show(r, !showsUpgraded); }, showsUpgraded);
        }

        void Update()
        {
            if (this.rbb != null)
                this.rbb.Update();
        }
    }




    public class ScreenGUIRecipes : ScreenGUIWindowBase
    {

        /// <summary>
        /// Both start at -1 so the first Update writes the texts, unless the stat itself is -1.
        /// </summary>
        int currentPoints = -1;
        int currentFame = -1;
        [SerializeField]
        ScreenGUIRecipesList list;
        [SerializeField]
        ScreenGUIRecipeInfoWrapper recipeInfo;
        [SerializeField]
        Text pointsText;
        [SerializeField]
        Text fameText;


        public ScreenGUIRecipesList List { get { return list; } }


        [SerializeField]
        Image fameStarsMask;
        [SerializeField]
        Image fameFillMask;
        /// <summary>
        /// The window can only close while the detail panel is hidden, so back must be taken first.
        /// </summary>
        public override bool CanHide
        {
            get { return !recipeInfo.gameObject.activeInHierarchy; }
        }

        protected void Update()
        {
            

            if (Player.Me.HasAbilityForSchool(PlayerActionAbility.RightClickNotebook))
            {

                if (Game.Input.RightClick.GetButtonDown() && recipeInfo.IsActive)
                    BackFromDetails();
            }


            if (PlayerStats.Me.cookingPoints != currentPoints)
            {
                currentPoints = PlayerStats.Me.cookingPoints;
                pointsText.text = currentPoints.ToString();
            }
            if (PlayerStats.Me.fame != currentFame)
            {
                currentFame = PlayerStats.Me.fame;
                fameText.text = currentFame.ToString();
                // The five stars fill in equal steps: fameLevel 3 gives 3 * 0.2 = 0.6.
                fameStarsMask.fillAmount = PlayerStats.Me.fameLevel * (1.0f / 5.0f);
                fameFillMask.fillAmount = PlayerStats.Me.GetNextFameLevelProgress();
            }
        }

        public override void Show()
        {
            base.Show();
            recipeInfo.Hide();
            // Opening the window always starts on the owned tab (notOwned false), not on the tab
            // shown last.
            list.ShowRecipes(false);

        }

        public void BackFromDetails()
        {
            recipeInfo.Hide();
            // The parameterless ShowRecipes reopens whichever tab was shown last.
            list.ShowRecipes();
        }
        private void BackFromDetails(int recipeID)
        {
            BackFromDetails();
        }
        public void ShowRecipeInfo(Recipe r, bool showUpgraded)
        {
            list.Hide();
            recipeInfo.Show(r, showUpgraded, BackFromDetails);
        }

    }

}
