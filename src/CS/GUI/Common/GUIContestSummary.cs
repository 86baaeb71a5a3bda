/*
 * The contest result window at the end of a contest day: place, score and the experience won.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI.Common
{
    public class GUIContestSummary : GUIConfirmWindow
    {
        [SerializeField] private Text placeText;
        [SerializeField] private Text scoreText;
        [SerializeField] private Text experienceText;

        public void PrepareContestSummary(int place, int score, PlayerStats.DayHistory day, PlayerStats.DayHistory previousDay)
        {
            placeText.text = place.ToString();
            scoreText.text = score.ToString();
            day.dailyExp.TryGetValue(PlayerStats.ExperienceType.Contest, out int experience);
            experienceText.text = experience.ToString();
        }

        public void OpenWindow()
        {
            Open();
        }
    }
}
