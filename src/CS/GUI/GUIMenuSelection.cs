/*
 * The menu choice before a new day: attend the pending contest, or pick the day's menu in the
 * recipe menu builder, whose start-day button hands the picked menu to the menu service.
 */
using CS.GUI.RecipeMenu;
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI
{
    public class GUIMenuSelection : Singleton<GUIMenuSelection>
    {
        [SerializeField] private Button attendContestButton;
        [SerializeField] private Button pickMenuButton;

        /// <summary>The contest introduction with the two choices, shown while a contest is pending.</summary>
        [SerializeField] private GameObject contestDecision;
        [SerializeField] private GUIRecipeMenuCreationView creationView;
        [SerializeField] private Button startDayButton;

        /// <summary>The player's contest choice; null until the player has chosen.</summary>
        public bool? isAttendingContest;

        public GUIRecipeMenuCreationView GUIRecipeMenuCreationView => creationView;

        protected override void Awake()
        {
            base.Awake();
            attendContestButton.onClick.AddListener(() => Choose(true));
            pickMenuButton.onClick.AddListener(() => Choose(false));
            startDayButton.onClick.AddListener(StartDay);
        }

        public void OpenWindow()
        {
            isAttendingContest = null;
            gameObject.SetActive(true);
            bool contestPending = Singleton<EventsManager>.Me.contestToTrigger != null;
            contestDecision.SetActive(contestPending);
            if (!contestPending)
            {
                creationView.OpenWindow();
            }
        }

        /// <summary>
        /// Attending makes the contest the day's menu; declining drops the contest and opens the builder.
        /// </summary>
        private void Choose(bool attendContest)
        {
            isAttendingContest = attendContest;
            contestDecision.SetActive(false);
            if (attendContest)
            {
                gameObject.SetActive(false);
                Game.CurrentClassicGameService.MenuService.MenuItemsManager.IsPickingMenuFinished = true;
                return;
            }

            Singleton<EventsManager>.Me.contestToTrigger = null;
            creationView.OpenWindow();
        }

        /// <summary>The builder's start-day button: the picked menu and dish of the day begin the day.</summary>
        private void StartDay()
        {
            Game.CurrentClassicGameService.MenuService.MenuItemsManager.SetMenu(creationView.GetSelectedMenu(), GUIRecipeMenuSelectedRecipe.DishesOfDayID);
            creationView.CloseWindow();
            gameObject.SetActive(false);
        }
    }
}
