/*
 * The summary of the day just played: its number and the experience it brought, by source.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI.Common
{
    public class GUIDaySummary : GUIConfirmWindow
    {
        [SerializeField] private Text dayText;
        [SerializeField] private Text experienceText;

        public void OpenWindow(PlayerStats.DayHistory day, PlayerStats.DayHistory previousDay, int contestPlace)
        {
            dayText.text = day.dayNum.ToString();
            experienceText.text = day.dailyExp.Values.Sum().ToString();
            Open();
        }
    }
}
