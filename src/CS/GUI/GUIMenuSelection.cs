/*
 * The menu choice before a new day: attend the pending contest, or pick the day's menu.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI
{
    public class GUIMenuSelection : Singleton<GUIMenuSelection>
    {
        [SerializeField] private Button attendContestButton;
        [SerializeField] private Button pickMenuButton;

        /// <summary>The player's contest choice; null until the player has chosen.</summary>
        public bool? isAttendingContest;

        protected override void Awake()
        {
            base.Awake();
            attendContestButton.onClick.AddListener(() => Choose(true));
            pickMenuButton.onClick.AddListener(() => Choose(false));
        }

        public void OpenWindow()
        {
            isAttendingContest = null;
            gameObject.SetActive(true);
        }

        private void Choose(bool attendContest)
        {
            isAttendingContest = attendContest;
            gameObject.SetActive(false);
        }
    }
}
