/*
 * Leaderboards mode panel: its Play opens the leaderboards screen. It also keeps the tutorial and
 * perks arrow settings in PlayerPrefs, loading them on Show and saving them on Hide.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using LanleTix;

using Random = UnityEngine.Random;

namespace CS.GUI.GameModes
{
    public class GUILeaderboardsGameMode : GUIGameMode
    {
        public const string tutorialSelectionPrefID = "tutorialLeaderboards";
        public const string perksSelectionPrefID = "perksLeaderboards";

        [SerializeField]
        protected GUISettingsArrows tutorialSelection;

        [SerializeField]
        protected GUISettingsArrows perksSelection;

        protected override void Play()
        {
            GUIMenu.Me.GameModesUI.Leaderboards();
        }

        public override void Show()
        {
            base.Show();

            // Both settings default to 1 when nothing has been stored yet.
            tutorialSelection.Value = PlayerPrefs.GetInt(tutorialSelectionPrefID, 1);
            perksSelection.Value = PlayerPrefs.GetInt(perksSelectionPrefID, 1);
        }

        public override void Hide()
        {
            base.Hide();

            // Saving on Hide means whatever the player changed is what the next Show loads back.
            PlayerPrefs.SetInt(tutorialSelectionPrefID, tutorialSelection.Value);
            PlayerPrefs.SetInt(perksSelectionPrefID, perksSelection.Value);
        }
    }
}
