/*
 * The summary of the day just played: its number, the experience it brought beside the day
 * before's, and the contest place on a contest day.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI.Common
{
    public class GUIDaySummary : GUIGenericWindow
    {
        [SerializeField] private Text dayText;
        [SerializeField] private Text experienceText;
        [SerializeField] private Text previousExperienceText;
        [SerializeField] private Text contestPlaceText;

        /// <summary>Cleared when the window opens, set once the player has closed it.</summary>
        public bool Accepted { get; private set; }

        public void OpenWindow(PlayerStats.DayHistory day, PlayerStats.DayHistory previousDay, int contestPlace)
        {
            dayText.text = day.dayNum.ToString();
            experienceText.text = day.dailyExp.Values.Sum().ToString();
            previousExperienceText.text = previousDay?.dailyExp.Values.Sum().ToString() ?? "-";
            contestPlaceText.text = contestPlace.ToString();
            contestPlaceText.gameObject.SetActive(contestPlace > 0);
            Accepted = false;
            OpenWindow();
        }

        protected override void OnWindowClosed()
        {
            Accepted = true;
            base.OnWindowClosed();
        }
    }
}
