/*
 * Shows a baking form's preferred time as separate minute and second labels, plus its temperature
 * and slice count. Labels whose value is zero are hidden, and the optional slices label is shown
 * and hidden together with the panel.
 */
using System;
using TMPro;
using UnityEngine;

namespace Baking.GUI.Hovers
{
    public class ContainerHoverCakeInfo : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI tmpSeconds;
        [SerializeField] private TextMeshProUGUI tmpMinutes;
        [SerializeField] private TextMeshProUGUI tmpTemperature;
        [SerializeField] private TextMeshProUGUI tmpSlicesCount;

        public void Show(float timeInSeconds, float temperature, float sliceCount)
        {
            this.gameObject.SetActive(true);
            this.tmpSlicesCount?.gameObject.SetActive(true);
            this.SetTime(timeInSeconds);

            // A temperature of 0 hides its label, though the text is still written.
            this.tmpTemperature.gameObject.SetActive(temperature != 0);
            this.tmpTemperature.text = temperature.ToString();
            this.tmpSlicesCount?.SetText(sliceCount.ToString());
        }

        public void Hide()
        {
            this.gameObject.SetActive(false);
            this.tmpSlicesCount?.gameObject.SetActive(false);
        }

        private void SetTime(float seconds)
        {
            // Whole minutes, hours included, and the seconds left over: 90 gives 1 and 30, 60 shows
            // only the minutes, and 3600 shows 60 minutes.
            var timeSpan = TimeSpan.FromSeconds(seconds);

            if (timeSpan.TotalMinutes < 1)
                this.tmpMinutes.gameObject.SetActive(false);
            else
            {
                this.tmpMinutes.gameObject.SetActive(true);
                this.tmpMinutes.text = ((int)timeSpan.TotalMinutes).ToString();
            }

            if (timeSpan.Seconds < 1)
                this.tmpSeconds.gameObject.SetActive(false);
            else
            {
                this.tmpSeconds.gameObject.SetActive(true);
                this.tmpSeconds.text = timeSpan.Seconds.ToString();
            }
        }
    }
}
