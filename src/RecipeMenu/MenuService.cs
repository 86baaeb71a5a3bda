/*
 * The custom menu of the standard kitchen: once the player knows enough recipes and the menu is
 * enabled, each new day begins only after the day's menu has been picked.
 */
using System;
using System.Collections.Generic;
using CS.GUI.Elements;
using UnityEngine;

namespace RecipeMenu
{
    public class MenuService : MonoBehaviour
    {
        [SerializeField] private bool menuEnabled;
        [SerializeField] private int recipeThreshold = 5;

        /// <summary>Intercom messages about the menu, posted again once the menu step is reached.</summary>
        [SerializeField] private List<string> intercomMessages = new List<string>();

        public bool wasAlreadyIntroduced;

        private Action pendingDayStart;

        public bool IsMenuEnabled => menuEnabled;

        public MenuItemsManager MenuItemsManager { get; private set; }

        private void Awake()
        {
            MenuItemsManager = new MenuItemsManager(this, recipeThreshold);
        }

        /// <summary>Begins the day at once, or once the day's menu has been picked when the menu is on and enough recipes are known.</summary>
        public void NotifyDayStarted(Action startDay)
        {
            if (IsMenuEnabled && MenuItemsManager.IsRecipeThresholdReached && !MenuItemsManager.IsPickingMenuFinished)
            {
                pendingDayStart = startDay;
                return;
            }

            MenuItemsManager.IsPickingMenuFinished = false;
            startDay();
        }

        public void OnPickingFinished()
        {
            if (pendingDayStart == null)
            {
                return;
            }

            Action startDay = pendingDayStart;
            pendingDayStart = null;
            NotifyDayStarted(startDay);
        }

        public void RequeueIntercomMessages()
        {
            foreach (string message in intercomMessages)
            {
                Singleton<EventsManager>.Me.CreateIntercomCustomEvent(message, Intercom.Speaker.Manager, Intercom.Attitude.Positive, null);
            }
        }
    }
}
