/*
 * The contest result window at the end of a contest day: place, score and the experience won,
 * beside the score of the day before.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI.Common
{
    public class GUIContestSummary : GUIGenericWindow
    {
        [SerializeField] private Text placeText;
        [SerializeField] private Text scoreText;
        [SerializeField] private Text experienceText;
        [SerializeField] private Text previousScoreText;

        /// <summary>Cleared when the window opens, set once the player has closed it.</summary>
        public bool Accepted { get; private set; }

        public void PrepareContestSummary(int place, int score, PlayerStats.DayHistory day, PlayerStats.DayHistory previousDay)
        {
            placeText.text = place.ToString();
            scoreText.text = score.ToString();
            day.dailyExp.TryGetValue(PlayerStats.ExperienceType.Contest, out int experience);
            experienceText.text = experience.ToString();
            previousScoreText.text = previousDay?.contestScore.ToString() ?? "-";
        }

        public override void OpenWindow()
        {
            Accepted = false;
            base.OpenWindow();
        }

        protected override void OnWindowClosed()
        {
            Accepted = true;
            base.OnWindowClosed();
        }
    }
}
