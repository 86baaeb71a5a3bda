/*
 * The shelter kitchen's days: the first starts with the kitchen, and at a day's end the clock
 * stops and the end-of-day popup opens; once the player leaves it the next day starts.
 */
using Shelter.GUI;
using UnityEngine;

namespace Shelter
{
    public class ShelterDayFlowManager : DayFlowManager
    {
        [SerializeField] private GUIShelterEndDayPopup endDayPopup;

        private void Start()
        {
            PrepareDay();
            StartDay();
        }

        public override void PrepareDay()
        {
            Game.CurrentGameService.Time.PrepareNextDay();
        }

        public override void StartDay()
        {
            Game.CurrentGameService.Time.StartDay();
            OnDayStarted();
        }

        public override void EndDay()
        {
            if (DuringNextDayCoroutine)
            {
                return;
            }

            DuringNextDayCoroutine = true;
            Game.CurrentGameService.Time.timeRunning = false;
            OnDayEnded();
            endDayPopup.WindowClosed += HandleOnEndDayPopupClosed;
            endDayPopup.OpenWindow();
        }

        private void HandleOnEndDayPopupClosed()
        {
            endDayPopup.WindowClosed -= HandleOnEndDayPopupClosed;
            DuringNextDayCoroutine = false;
            PrepareDay();
            StartDay();
        }
    }
}
