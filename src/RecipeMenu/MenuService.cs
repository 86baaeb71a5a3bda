/*
 * The custom menu of the standard kitchen: once the player knows enough recipes and the menu is
 * enabled, the day's end has the day's menu picked before the new day begins.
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

        public bool IsMenuEnabled => menuEnabled;

        public MenuItemsManager MenuItemsManager { get; private set; }

        private void Awake()
        {
            MenuItemsManager = new MenuItemsManager(recipeThreshold);
        }

        /// <summary>
        /// Begins the day. The day's end decides, as it begins, whether the menu is picked, and
        /// waits for the pick then, so a menu asked for has been picked by now.
        /// </summary>
        public void NotifyDayStarted(Action startDay)
        {
            MenuItemsManager.IsPickingMenuFinished = false;
            startDay();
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
