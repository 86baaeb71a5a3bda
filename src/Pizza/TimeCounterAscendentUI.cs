/*
 * Shows how long a pizza order has been running and refreshes the label once per real-time second
 * while the component is enabled. SetData attaches the order and updates the label at once. The
 * coroutine starts in OnEnable and stops in OnDisable, so the label only updates while the
 * component is active.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
 
namespace Pizza
{
    [AddComponentMenu("UI Time Counter Ascend")]
    public class TimeCounterAscendentUI : UIBehaviour
    {
        #region Serialize Fields
        [SerializeField]
        TextMeshProUGUI timeValueLabel;
 
        [SerializeField]
        TimeTextFormat timeFormat;
 
        [SerializeField]
        TimeTextFormat suffixFormat;
 
        [SerializeField]
        bool boldValue;
        #endregion
 
        #region Attributes
        PizzaOrder pizzaOrder;
        /// <summary>
        /// Holds the last value read from the order, which CurrentTime exposes even when it was
        /// negative and not displayed.
        /// </summary>
        TimeSpan currentTime;
 
        Coroutine updateRoutineHandler;
 
        public TimeSpan CurrentTime => currentTime;
        #endregion
 
        #region Unity Event Method
        public void SetData(PizzaOrder pizzaOrder)
        {
            this.pizzaOrder = pizzaOrder;
            // Updates the label at once, so a new order does not show the previous time until the
            // next tick.
            UpdateTime(Game.CurrentGameService.Time);
        }
 
        protected override void OnEnable()
        {
            UpdateTime(Game.CurrentGameService.Time);
            // OnDisable keeps this handle, so it can stop the loop and a later OnEnable does not
            // run a second one alongside it.
            updateRoutineHandler = StartCoroutine(UpdateRoutine());
        }
 
        protected override void OnDisable()
        {
            if (updateRoutineHandler != null)
            {
                StopCoroutine(updateRoutineHandler);
                updateRoutineHandler = null;
            }
        }
        #endregion
 
        #region Private Method
        void UpdateTime(ITimeService timeManager)
        {
            // Until SetData provides an order, nothing is computed and the label keeps its text.
            if (pizzaOrder == null)
            {
                return;
            }
 
            currentTime = TimeSpan.FromSeconds(pizzaOrder.TimeFromStartInSeconds);
            // Negative elapsed time is stored but not shown, so the label keeps its last value.
            if (currentTime.TotalSeconds >= 0)
                UpdateElement();
        }
 
        string GetTimeText()
        {
            // Splits the span into its parts. Example: 3725 seconds gives 0 days, 1 hour, 2
            // minutes and 5 seconds.
            return TimeCounterUI.GetTimeText(currentTime.Days, currentTime.Hours, currentTime.Minutes, currentTime.Seconds, true, timeFormat, suffixFormat, boldValue);
        }
        #endregion
 
        #region Virtual Method
        protected virtual void UpdateElement()
        {
            timeValueLabel.text = GetTimeText();
        }
        #endregion
 
        #region Coroutines
        IEnumerator UpdateRoutine()
        {
            while (true)
            {
                UpdateTime(Game.CurrentGameService.Time);
                // Waits in real time, so the count keeps running when Time.timeScale is zero or
                // changed.
                yield return new WaitForSecondsRealtime(1);
            }
        }
        #endregion
    }
}
