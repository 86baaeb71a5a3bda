/*
 * Runs the day-skip panel on a TV. Show and Hide shrink or restore the recipes viewport and toggle
 * the panel, UpdatePanel wires the single button to skip either the preparation or the clean
 * phase, and Update shows a countdown. Two coroutines hand off to each other endlessly, showing
 * the pin-recipes hint while nothing is pinned and hiding it once something is.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine;
using LanleTix;

namespace CS.GUI.TV
{
    public class TVUIDaySkipping : MonoBehaviour
    {
        [SerializeField] private TVUI tv;

        [SerializeField] private GameObject panel;
        [SerializeField] private Button btnSkipTime;
        [SerializeField] private AutoLocalizedText text;
        [SerializeField] private TMP_Text time;
        [SerializeField] private GameObject tvBottomBar;
        [SerializeField] private GameObject pinRecipesHint;
        [SerializeField] private RectTransform recipesViewport;
        [SerializeField] private int viewportHeightOffset;
        private int defaultHeight;
        
        private void Start()
        {
            // Cached once so that Show and Hide can switch between this height and the height
            // minus viewportHeightOffset; a height of 400 with an offset of 60 gives 340.
            defaultHeight = (int)recipesViewport.sizeDelta.y;

            Game.Coroutines.StartCoroutine(ShowPinRecipesHint());
        }

        private IEnumerator ShowPinRecipesHint()
        {
            // A missing manager or list counts as nothing pinned.
            yield return new WaitUntil(()=>TemporalSingleton<RecipesManager>.Me?.pinnedRecipeTemplates==null || TemporalSingleton<RecipesManager>.Me?.pinnedRecipeTemplates.Count == 0);
            if(!pinRecipesHint.IsNull())
                pinRecipesHint.SetActive(true);
            
            Game.Coroutines.StartCoroutine(HidePinRecipesHint());
        }

        private IEnumerator HidePinRecipesHint()
        {
            yield return new WaitUntil(()=>TemporalSingleton<RecipesManager>.Me?.pinnedRecipeTemplates!=null && TemporalSingleton<RecipesManager>.Me?.pinnedRecipeTemplates.Count > 0);
            if(!pinRecipesHint.IsNull())
                pinRecipesHint.SetActive(false);
            
            Game.Coroutines.StartCoroutine(ShowPinRecipesHint());
        }

        public void Show(bool anyRecipesShown)
        {
            // The viewport is resized on every call, even when the panel is already open and the
            // button is not rewired.
            recipesViewport.sizeDelta = new Vector2(recipesViewport.sizeDelta.x, defaultHeight - viewportHeightOffset);
            
            if (panel.activeSelf) return;
            
            tvBottomBar.SetActive(true);
            panel.SetActive(true);
            UpdatePanel();
        }

        public void Hide()
        {
            recipesViewport.sizeDelta = new Vector2(recipesViewport.sizeDelta.x, defaultHeight);
            
            if (!panel.activeSelf) return;
            
            tvBottomBar.SetActive(false);
            panel.SetActive(false);
        }

        public void SkipFirstPhase()
        {
            // Acts only during Preparation; SkipLastPhase makes the same check for Clean.
            if (Game.CurrentClassicGameService.StandardTime.GetCurrentDayTime == DayTimeType.Preparation)
            {
                Game.CurrentClassicGameService.StandardTime.SkipToNextDayPhase();
                Hide();
            }
        }
        
        public void SkipLastPhase()
        {
            if (Game.CurrentClassicGameService.StandardTime.GetCurrentDayTime == DayTimeType.Clean)
            {
                Game.CurrentClassicGameService.StandardTime.SkipToNextDayPhase();
                Hide();
            }
        }

        private void UpdatePanel()
        {
            // Runtime listeners are cleared first so that repeated opens don't stack handlers. Any
            // phase other than Preparation gets SkipLastPhase, which does nothing outside Clean,
            // and the text receives a localization key.
            btnSkipTime.onClick.RemoveAllListeners();
            
            if (Game.CurrentClassicGameService.StandardTime.GetCurrentDayTime == DayTimeType.Preparation)
            {
                btnSkipTime.onClick.AddListener(SkipFirstPhase);
                text.text = "time_skip_prep";
            }
            else
            {
                btnSkipTime.onClick.AddListener(SkipLastPhase);
                text.text = "time_skip_clean";
            }
        }

        private void Update()
        {
            if (!panel.gameObject.activeSelf || Game.CurrentClassicGameService == null)
                return;

            // Real seconds until the in-game hour ends, computed as the remaining minutes and
            // seconds divided by the acceleration. Minute 45, second 30 and acceleration 10 give
            // 900/10 - 30/10 = 87, shown as 01:27; an infinite result shows 00:00.
            float givenCleanTime = 60 * (60 - Game.CurrentClassicGameService.StandardTime.Minute) / Game.CurrentClassicGameService.StandardTime.TimeAcceleration;
            givenCleanTime -= Game.CurrentClassicGameService.StandardTime.Second / Game.CurrentClassicGameService.StandardTime.TimeAcceleration;

            TimeSpan t = TimeSpan.FromSeconds(float.IsInfinity(givenCleanTime) ? 0 : givenCleanTime);
            
            time.text = string.Format("{0:D2}:{1:D2}", t.Minutes, t.Seconds);
        }
    }
}
