/*
 * Sandbox notebook window that swaps between the recipe list and a details view for one recipe.
 * Only one of the two is shown at a time, and the window cannot close while the details view is
 * open.
 */
using CS.GUI.TV;
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI.ScreenUI
{
    public class ScreenGUISandbox : ScreenGUIWindowBase
    {
        [SerializeField]
        private ScreenGUISandboxRecipeStarter listView = null;
        [SerializeField]
        private ScreenGUISandboxDetailsView detailsView = null;

        public override bool CanHide
        {
            get
            {
                return !detailsView.gameObject.activeInHierarchy;
            }
        }

        public override void Show()
        {
            base.Show();
            detailsView.Hide();
            listView.Show();
        }

        public void ShowList()
        {
            detailsView.Hide();
            listView.Show();
        }

        public void ShowDetails(Recipe recipe)
        {
            detailsView.Show(recipe);
            listView.Hide();
        }

        void Update()
        {
            // Right mouse cancels the details view
            if (Player.Me.HasAbilityForSchool(PlayerActionAbility.RightClickNotebook))
            {
                // Checks activeSelf, while CanHide checks activeInHierarchy. The player must have
                // the notebook right-click ability for this to go back to the list.
                if (Game.Input.RightClick.GetButtonDown() && detailsView.gameObject.activeSelf)
                {
                    ShowList();
                }
            }
        }
    }
}
