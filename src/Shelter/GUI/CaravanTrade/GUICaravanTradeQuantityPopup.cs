/*
 * Asks how many of a line to take: a slider up to the line's count, confirm and cancel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Shelter.GUI.CaravanTrade
{
    /// <summary>
    /// Asks for a whole-number count from 1 to a given maximum on a slider. Show stores the
    /// callback and opens the popup, confirm passes the slider's value to the callback, and cancel
    /// only closes it, so no callback runs.
    /// </summary>
    public class GUICaravanTradeQuantityPopup : MonoBehaviour
    {
        [SerializeField] private Text title;
        [SerializeField] private Slider quantity;
        [SerializeField] private Button confirm;
        [SerializeField] private Button cancel;

        private Action<int> chosen;

        private void Awake()
        {
            confirm.onClick.AddListener(Confirm);
            cancel.onClick.AddListener(Close);
        }

        public void Show(int max, string titleKey, Action<int> onChosen)
        {
            chosen = onChosen;
            title.text = Localization.Get(titleKey);
            quantity.wholeNumbers = true;
            quantity.minValue = 1;
            quantity.maxValue = max;
            quantity.value = 1;
            gameObject.SetActive(true);
        }

        private void Confirm()
        {
            // Close clears chosen, so the callback is kept first. It runs after the popup is
            // hidden, so a callback that calls Show again leaves the popup open with its new
            // callback.
            Action<int> callback = chosen;
            Close();
            callback?.Invoke((int)quantity.value);
        }

        private void Close()
        {
            chosen = null;
            gameObject.SetActive(false);
        }
    }
}
