/*
 * Plays the end-of-day experience summary. It reads the last day history and the player's current
 * experience, rebuilds the experience held before the day, and animates from that point to the
 * present. After the base window's fade-in time, two tracks run in parallel on Game.Coroutines:
 * the level bar with its XP counter, which advance level by level with matching durations, and the
 * per-source reward rows, which fade in one after another. Each track clears its own flag when
 * done, and AnimateButton polls both flags before fading in the next button and making it
 * interactable. The button label is chosen at open time from the pending perk, skill and recipe
 * choices.
 */
using DG.Tweening;
using System.Collections;
using System.Linq;
using TMPro;
using UnityEngine;
using WIUtils;

namespace CS.GUI
{
    public class GuiExperienceSummary : GUIGenericWindow
    {
        [Header("GUI Experience Summary")]
        [SerializeField] private RectTransform rtPanelParent = null;

        [Header("Level Bar")]
        [SerializeField] private RectTransform rtLevelBar = null;
        [SerializeField] private RectTransform rtGreenBar = null;
        [SerializeField] private RectTransform rtYellowBar = null;
        [SerializeField] private RectTransform rtBarLeft = null;
        [SerializeField] private RectTransform rtBarRight = null;
        [SerializeField] private TextMeshProUGUI tmpLevelValue = null;
        [SerializeField] private TextMeshProUGUI tmpExpSum = null;
        [SerializeField] private TextMeshProUGUI tmpCurrentXP = null;
        [SerializeField] private UnityEngine.UI.Text txtSkillPointsValue = null;
        [SerializeField] private CanvasGroup perksAvailableFader = null;
        [SerializeField] private CanvasGroup decoAvailableFader = null;
        [SerializeField] private CanvasGroup maxLevelFader = null;

        [Header("Exp Info Area")]
        [SerializeField] private RectTransform rtExpInfoArea = null;
        [SerializeField] private CanvasGroup infoFader = null;
        [SerializeField] private float objectFadeDuration = 0;
        [SerializeField] private GUIExpNameValuePair pDaily = null;
        [SerializeField] private GUIExpNameValuePair pDishStars = null;
        [SerializeField] private GUIExpNameValuePair pQuests = null;
        [SerializeField] private GUIExpNameValuePair pEvent = null;
        [SerializeField] private GUIExpNameValuePair pContest = null;
        [SerializeField] private GUIExpNameValuePair pFameStar = null;
        /// <summary>
        /// Built lazily by AllExpLines in the same order that ShowRewards fills the rows, which is
        /// also the order AnimateRewards reveals them.
        /// </summary>
        private System.Collections.Generic.List<GUIExpNameValuePair> allExpLines;

        /// <summary>
        /// Seconds the yellow bar takes to cross the whole bar; each segment's time is this value
        /// scaled by the fraction of the bar that segment covers.
        /// </summary>
        [SerializeField] private float yellowBarMoveDuration = 2f;

        [Header("Next Buttons")]
        [SerializeField] private CanvasGroup btnNext = null;
        [SerializeField] private TMPPack tmpNextBtn = null;

        private System.Collections.Generic.List<GUIExpNameValuePair> AllExpLines
        {
            get
            {
                if (allExpLines == null)
                {
                    allExpLines = new System.Collections.Generic.List<GUIExpNameValuePair>()
                {
                    pDaily,
                    pDishStars,
                    pQuests,
                    pEvent,
                    pContest,
                    pFameStar
                };
                }
                return allExpLines;
            }
        }

        private PlayerStats.DayHistory thisDayHistory;
        /// <summary>
        /// Set by PrepareData: prevExp is the experience before today's gains and currentExp is the
        /// experience now. Both feed the bar fractions and the XP counter.
        /// </summary>
        private int prevExp, currentExp;
        /// <summary>
        /// Cleared when the level animation ends. Update ignores the close input while this is
        /// true, and AnimateButton waits for it together with animatingRewards.
        /// </summary>
        private bool animatingLevel;
        private bool animatingRewards;

        /// <summary>
        /// Accumulated by CheckIfUnlockedDecoration over the levels gained. It is reset on every
        /// open so an earlier showing cannot leave the indicator on.
        /// </summary>
        private bool unlockedDecoration;

        public override void OpenWindow()
        {
            base.OpenWindow();
            this.StartWindowAnimation();
            Game.KitchenServices.KitchenInput.SetCursor(false, !Game.Input.JoystickControl);
        }

        public override void CloseWindow()
        {
            base.CloseWindow();
            Debug.Log("Hiding: " + gameObject.name);
        }

        private void StartWindowAnimation()
        {
            // Must run first, because every later step reads thisDayHistory, prevExp and
            // currentExp.
            PrepareData();

            animatingLevel = animatingRewards = true;

            unlockedDecoration = false;

            // All indicators and the next button start hidden, and the button stays
            // non-interactable until AnimateButton finishes its fade.
            infoFader.alpha = btnNext.alpha = perksAvailableFader.alpha = decoAvailableFader.alpha = maxLevelFader.alpha = 0;
            perksAvailableFader.gameObject.SetActive(false);
            decoAvailableFader.gameObject.SetActive(false);
            maxLevelFader.gameObject.SetActive(false);
            btnNext.interactable = false;

            // The counter starts at the pre-day value; AnimateCurrentXP later counts it up to
            // currentExp.
            SetCurrentXP(prevExp);
            tmpExpSum.SetText("+" + thisDayHistory.dailyExp.Values.Sum() + " " + Localization.Get("ui_xp"));
            // Passing the same level twice shows 0; the value rises as AnimateLevelBar crosses
            // each level.
            SetCurrentSkillPoints(this.thisDayHistory.playerExperienceLevel, this.thisDayHistory.playerExperienceLevel);
            InitLevelBar();
            // The first match wins: unspent perk points, then skill points with at least one
            // accessible skill, then a pending recipe unlock, otherwise the next day.
            tmpNextBtn.SetTextID(TemporalSingleton<SkillSystem>.Me.PerkPoints > 0
                ? Localization.Get("ui_choose_perk") + TMPCreator.Me.textIconArrow
                : TemporalSingleton<SkillSystem>.Me.SkillPoints > 0 && TemporalSingleton<SkillSystem>.Me.GetAllAccessibleSkills().Count > 0
                    ? Localization.Get("ui_choose_skills") + TMPCreator.Me.textIconArrow
                    : TemporalSingleton<UnlockRecipeAtEndDayManager>.Me.ShouldShowWindow()
                        ? Localization.Get("ui_choose_recipes") + TMPCreator.Me.textIconArrow
                        : Localization.Get("ui_next_day") + TMPCreator.Me.textIconArrow);

            // Both tracks wait fadeInTime, the base window's fade-in duration, so the animations
            // begin once the window has faded in.
            Game.Coroutines.StartWaitForSeconds(() => ShowLevel(), fadeInTime);
            Game.Coroutines.StartWaitForSeconds(() => ShowRewards(), fadeInTime);
            Game.Coroutines.StartCoroutine(AnimateButton());
        }

        private void PrepareData()
        {
            // Last() throws on an empty sequence, so at least one day must have been recorded
            // before the window opens.
            thisDayHistory = PlayerStats.Me.dayHistory.Last();

            //Current exp = whatever is in the player stats now
            currentExp = PlayerStats.Me.experience;

            //Previous exp = current exp minus the exp gained today (since the day history was saved)
            prevExp = currentExp - thisDayHistory.dailyExp.Values.Sum();
        }

        private void ShowLevel()
        {
            Game.Coroutines.StartCoroutine(AnimateLevelBar());
            Game.Coroutines.StartCoroutine(AnimateCurrentXP());
        }

        private void InitLevelBar()
        {
            int startLevel = this.thisDayHistory.playerExperienceLevel;

            Game.Coroutines.StartWaitForEndOfFrame(() => {
                tmpLevelValue.SetText(startLevel.ToString());
            });

            // Both bars start at the pre-day fraction of the start level. For example, with level
            // minimums of 100 and 200 and prevExp of 150, the fraction is 0.5 and the bars sit
            // halfway between rtBarLeft and rtBarRight.
            float newPosX = Mathf.Lerp(rtBarLeft.localPosition.x, rtBarRight.localPosition.x, GetBarPercentForLevel(startLevel, true));

            rtGreenBar.localPosition = new Vector3(newPosX, rtGreenBar.localPosition.y);
            // The green bar stays at the old position while the yellow one grows past it during
            // AnimateLevelBar.
            rtYellowBar.localPosition = rtGreenBar.localPosition;
        }

        private IEnumerator AnimateLevelBar()
        {
            int startLevel = this.thisDayHistory.playerExperienceLevel;
            int endLevel = PlayerStats.Me.expLevel;
            float duration = 0;

            // Computed up front so the decoration indicator can be shown once the bar finishes.
            CheckIfUnlockedDecoration(startLevel, endLevel);

            for (int i = startLevel; i < endLevel; i++)
            {
                // Only the part of the level still to fill is timed. With yellowBarMoveDuration at
                // 2 and the start level half filled, this is 1 second. For later levels, where
                // prevExp lies below the level minimum, InverseLerp clamps to 0 and the segment
                // takes the full 2 seconds.
                duration = yellowBarMoveDuration * (1 - GetBarPercentForLevel(i, true));
                rtYellowBar.DOLocalMoveX(rtBarRight.localPosition.x, duration).SetEase(Ease.Linear);

                //Wait for the yellow bar to grow
                yield return new WaitForSeconds(duration + 0.05f);

                //Increment level text
                rtGreenBar.localPosition = rtBarLeft.localPosition;
                // Both bars jump back to the left edge, so the next level starts empty.
                rtYellowBar.localPosition = rtBarLeft.localPosition;
                tmpLevelValue.SetText((i + 1).ToString());
                // Skill points are shown as the total gained so far, counted from startLevel, and
                // only after the bar has filled for that level.
                SetCurrentSkillPoints(startLevel, i + 1);
            }

            //Once all increments have been processed, finish the animation to the current exp level
            float newPosX = Mathf.Lerp(rtBarLeft.localPosition.x, rtBarRight.localPosition.x, GetBarPercentForLevel(endLevel, false));
            // The leftover segment covers the fraction of the end level reached by currentExp, so
            // its time is that fraction of the full duration. At a level with no next threshold
            // the fraction is 1.
            duration = yellowBarMoveDuration * GetBarPercentForLevel(endLevel, false);
            rtYellowBar.DOLocalMoveX(newPosX, duration);

            //Wait for the leftover yellow bar to grow
            yield return new WaitForSeconds(duration);

            //If new perk points were earned, show the indicator
            if (TemporalSingleton<SkillSystem>.Me.PerkPoints > 0)
            {
                perksAvailableFader.gameObject.SetActive(true);
                perksAvailableFader.DOFade(1, objectFadeDuration);
            }

            //If any decoration was unlocked in the new range, show the indicator
            if (unlockedDecoration)
            {
                decoAvailableFader.gameObject.SetActive(true);
                decoAvailableFader.DOFade(1, objectFadeDuration);
            }

            // Max level is detected by comparing against the Level of the last threshold entry.
            if (endLevel == Constants.Me.ExperienceLevelsThreshold.Last().Level)
            {
                maxLevelFader.gameObject.SetActive(true);
                maxLevelFader.DOFade(1, objectFadeDuration);
            }

            animatingLevel = false;
        }

        private void CheckIfUnlockedDecoration(int startLevel, int endLevel)
        {
            // Covers each newly reached level, from startLevel+1 through endLevel. With no
            // level-up the loop does not run and the flag stays false. The level number is used
            // directly as the index into ExperienceLevelsThreshold.
            for (int i = startLevel + 1; i <= endLevel; i++)
            {
                unlockedDecoration |= Constants.Me.ExperienceLevelsThreshold[i].UnlockDecoration;
            }
        }

        private IEnumerator AnimateCurrentXP()
        {
            int startLevel = this.thisDayHistory.playerExperienceLevel;
            int endLevel = PlayerStats.Me.expLevel;
            float duration = 0;
            float exp = prevExp, fromXP = prevExp;
            float startTime;
            for (int i = startLevel; i < endLevel; i++)
            {
                //The duration will be the time it takes the yellow bar to grow
                duration = yellowBarMoveDuration * (1 - GetBarPercentForLevel(i, true)) + 0.05f;
                startTime = Time.time;

                //The target XP will be the first level where the level min XP is higher than the current XP
                float targetXP = Constants.Me.ExperienceLevelsThreshold.FirstOrDefault(x => x.LevelMinExp > exp).LevelMinExp;

                //Lerp the current XP from the previous value to the current value based on the time passed
                while (Time.time < startTime + duration)
                {
                    yield return null;
                    // The first update comes one frame after the start. Mathf.Lerp clamps its
                    // fraction, so overshooting the time on the last frame still lands on
                    // targetXP.
                    exp = Mathf.Lerp(fromXP, targetXP, (Time.time - startTime) / duration);
                    SetCurrentXP(exp);
                }

                //On the last frame set the exact value
                exp = targetXP;
                // The next level counts up from this exact minimum rather than from the last
                // displayed frame value.
                fromXP = exp;
            }

            //At every increment the XP is set to the level min XP, at the end set to the current exp
            duration = yellowBarMoveDuration * GetBarPercentForLevel(endLevel, false);
            startTime = Time.time;

            while (Time.time < startTime + duration)
            {
                yield return null;
                exp = Mathf.Lerp(fromXP, currentExp, (Time.time - startTime) / duration);
                SetCurrentXP(exp);
            }

            //On the last frame set the exact value
            SetCurrentXP(currentExp);
        }

        private void ShowRewards()
        {
            // A row is shown only for sources present in today's dailyExp. Absent sources are
            // toggled off and later skipped by AnimateRewards.
            ShowRewardFor(pDaily, PlayerStats.ExperienceType.Daily);
            ShowRewardFor(pDishStars, PlayerStats.ExperienceType.Dish_Stars);
            ShowRewardFor(pQuests, PlayerStats.ExperienceType.Quest);
            ShowRewardFor(pEvent, PlayerStats.ExperienceType.Event);
            ShowRewardFor(pContest, PlayerStats.ExperienceType.Contest);
            ShowRewardFor(pFameStar, PlayerStats.ExperienceType.Fame);

            // The reward rows start fading one by one only after the whole info area has faded in.
            infoFader.DOFade(1, objectFadeDuration).OnComplete(() => {
                Game.Coroutines.StartCoroutine(AnimateRewards());
            });
        }

        private void ShowRewardFor(GUIExpNameValuePair pair, PlayerStats.ExperienceType expType)
        {
            if (thisDayHistory.dailyExp.ContainsKey(expType))
            {
                pair.Toggle(true);
                pair.SetData(thisDayHistory.dailyExp[expType]);
            }
            else
            {
                pair.Toggle(false);
            }
        }

        private IEnumerator AnimateRewards()
        {
            // Rows are revealed strictly one after another: the next FadeIn starts only when the
            // previous row reports Visible. With no active rows, the flag clears immediately.
            foreach (var item in this.AllExpLines.Where(x => x.Active))
            {
                item.FadeIn();
                while (!item.Visible)
                {
                    yield return null;
                }
            }

            animatingRewards = false;
        }

        private IEnumerator AnimateButton()
        {
            // Polled each frame until both the level track and the reward track have finished.
            while (animatingLevel || animatingRewards)
            {
                yield return null;
            }

            // The button becomes interactable only when its fade completes.
            btnNext.DOFade(1, objectFadeDuration).SetEase(Ease.Linear)
                .OnComplete(() => {
                    btnNext.interactable = true;
                });
        }

        /// <summary>
        /// Returns how far through the given level prevExp or currentExp lies, from 0 to 1, using
        /// the level's minimum and the next level's minimum. InverseLerp clamps the result. For a
        /// level with no next threshold entry the result is 1, a full bar.
        /// </summary>
        private float GetBarPercentForLevel(int level, bool usePrevExp)
        {
            //The min exp is the level minimum
            float minExp = Constants.Me.ExperienceLevelsThreshold.FirstOrDefault(x => x.Level == level).LevelMinExp;
            //The max exp is the next level minimum, defaulting to the last level minimum
            float maxExp = Constants.Me.ExperienceLevelsThreshold.Last().LevelMinExp;

            float percent = 1;

            var nextLevel = Constants.Me.ExperienceLevelsThreshold.FirstOrDefault(x => x.Level == level + 1);
            if (nextLevel != null)
            {
                maxExp = nextLevel.LevelMinExp;
                percent = usePrevExp ? Mathf.InverseLerp(minExp, maxExp, this.prevExp) : Mathf.InverseLerp(minExp, maxExp, this.currentExp);
            }

            return percent;
        }

        private void SetCurrentXP(float XP)
        {
            // The counter's denominator is the first minimum above XP, which is the start of the
            // next level. Once XP is at or past the last minimum, the last threshold is shown
            // instead.
            var nextLevel = Constants.Me.ExperienceLevelsThreshold.FirstOrDefault(x => x.LevelMinExp > XP);

            if (nextLevel == null)
            {
                nextLevel = Constants.Me.ExperienceLevelsThreshold.Last();
            }

            float nextLevelExp = nextLevel.LevelMinExp;

            // F0 rounds the lerped float to a whole number for display.
            tmpCurrentXP.SetText(XP.ToString("F0") + "/" + nextLevelExp.ToString("F0") + " " + Localization.Get("ui_xp"));
        }

        private void SetCurrentSkillPoints(int oldLevel, int newLevel)
        {
            // For example, two levels gained with a SkillPointsRewardOnSkip of 3 gives +6; no gain
            // shows 0 without a sign.
            int amount = (newLevel - oldLevel) * TemporalSingleton<SkillSystem>.Me.SkillPointsRewardOnSkip;
            this.txtSkillPointsValue.text = (amount > 0 ? "+" : "") + amount;
        }

        private void Update()
        {
            // The close input is ignored until the level animation ends. The reward rows and the
            // next button may still be animating when it is accepted.
            if (animatingLevel)
            {
                return;
            }

            if (Game.Input.SpecialAction.GetButtonDown(false))
            {
                // The base CloseWindow still ignores this while a show/hide coroutine is running.
                this.CloseWindow();
            }
        }
    }
}
