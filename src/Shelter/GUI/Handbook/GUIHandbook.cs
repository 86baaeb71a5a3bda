/*
 * The shelter's handbook: a window of pages (recipes, tutorials, quests, perks) that the player
 * toggles open and shut and leafs through. Opening prepares every page before the current one
 * shows; closing tells every page after it is hidden. The handbook also keeps the single recipe
 * the player has pinned, and tells when it changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Shelter.GUI.Handbook
{
    public class GUIHandbook : TemporalSingleton<GUIHandbook>
    {
        public event Action Opened;
        public event Action Closed;
        public event Action<Recipe> RecipePinned;
        public event Action RecipeUnpinned;

        [SerializeField] private GameObject window;
        [SerializeField] private List<GUIHandbookViewBase> views = new List<GUIHandbookViewBase>();

        private int activeViewIndex;

        public bool IsOpen { get; private set; }

        public Recipe PinnedRecipe { get; private set; }

        public GUIHandbookViewBase ActiveView => views[activeViewIndex];

        public void Open()
        {
            IsOpen = true;
            window.SetActive(true);
            views.ForEach(v => v.HandbookBeforeOpen());
            ActiveView.BecameActiveView();
            Opened?.Invoke();
        }

        public void Close()
        {
            IsOpen = false;
            ActiveView.BecameInactiveView();
            window.SetActive(false);
            views.ForEach(v => v.HandbookAfterClose());
            Closed?.Invoke();
        }

        /// <summary>Leafs by the given number of pages, round from the last to the first.</summary>
        private void ChangePage(int step)
        {
            ActiveView.BecameInactiveView();
            activeViewIndex = (activeViewIndex + step + views.Count) % views.Count;
            ActiveView.BecameActiveView();
        }

        public void PinRecipe(Recipe recipe)
        {
            PinnedRecipe = recipe;
            RecipePinned?.Invoke(recipe);
        }

        public void UnpinRecipe()
        {
            PinnedRecipe = null;
            RecipeUnpinned?.Invoke();
        }

        private void Update()
        {
            bool typing = IsOpen && ActiveView.IsUsingKeyboardInput;
            if (!typing && Game.Input.ShelterHandbookToggle.GetButtonDown())
            {
                if (IsOpen)
                {
                    Close();
                }
                else
                {
                    Open();
                }

                return;
            }

            if (!IsOpen || typing)
            {
                return;
            }

            if (Game.Input.ShelterHandbookNextPage.GetButtonDown())
            {
                ChangePage(1);
            }
            else if (Game.Input.ShelterHandbookPreviousPage.GetButtonDown())
            {
                ChangePage(-1);
            }
            else if (!ActiveView.IsUsingJoystickBackInput && ShelterInputUtils.BackOrClose())
            {
                Close();
            }
        }
    }
}
