/*
 * Runs the in-game day cycle for the standard mode: a day flow, a product unlock list and a clock.
 * The clock's UpdateDayTime advances Day by real time scaled per phase and calls the day flow's
 * EndDay once the end hour is reached. EndDay starts a single long coroutine that closes the day,
 * shows the summaries and then calls PrepareDay and StartDay, which reset the clock to the
 * preparation hour and start it again. DuringNextDayCoroutine is the shared guard that keeps that
 * coroutine from running twice while the clock keeps reporting the end hour.
 */
using CS.GUI;
using DG.Tweening;
using Rewired;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using CS.CookingSchool;
using CS.GUI.Common;
using CS.GUI.Elements;
using CS.GUI.ScreenUI;
using CS.GUI.TV;
using DarkTonic.MasterAudio;
using UnityEngine;
using LanleTix;
using Debug = UnityEngine.Debug;
using Object = System.Object;

public class StandardDayFlowManager : DayFlowManager
{
    public override void PrepareDay()
    {
        Game.CurrentGameService.Time.PrepareNextDay();
    }

    public override void StartDay()
    {
        // When a menu service exists, the day does not begin here: HandleNewDay is passed as a
        // callback, so the day begins only when the menu service invokes it.
        if (Game.Services.TryGetService<ClassicGameService>(out var classicGameService) && classicGameService.MenuService != null)
        {
            classicGameService.MenuService.NotifyDayStarted(HandleNewDay);
            
            return;
        }
        
        HandleNewDay();
    }

    private void HandleNewDay()
    {
        // The events manager advances first, the clock then starts running, and OnDayStarted is
        // raised last, once both are in their new-day state.
        Singleton<EventsManager>.Me.NextDay();
        Game.CurrentGameService.Time.StartDay();
        
        OnDayStarted();
    }

    public override void EndDay()
    {
        // UpdateDayTime calls EndDay on every tick once the hour is at or past the end hour, so
        // this flag turns every call after the first into a no-op until the coroutine clears it at
        // its very end.
        if (Game.AssetBundles.IsLoadingAnyAssetBundle || DuringNextDayCoroutine)
        {
            return;
        }

        DuringNextDayCoroutine = true;
        
        // Stopping the clock here also stops UpdateDayTime from advancing Day while the end-of-day
        // sequence runs.
        Game.CurrentGameService.Time.timeRunning = false;
        TemporalSingleton<RecipesManager>.Me.FinishDay();
        
        Game.Coroutines.StartCoroutine(NextDayCoroutine());
    }

    /// <summary>
    /// Drops the player's fame when it has fallen below the minimum for the current fame level, but
    /// only above level 0 and only after the first star milestone.
    /// </summary>
    private void UpdatePlayerFame()
    {
        FameInfo fameInfo = Constants.Me.GetFameLevelInfo(PlayerStats.Me.fameLevel);

        if (fameInfo.level > 0
            && PlayerStats.Me.fame < fameInfo.minFame
            && PlayerStats.Me.CheckMilestone(PlayerStats.Milestones.FirstStarEarned))
        {
            // Example: minFame 100 and FameLostPercentage 0.5 give reducedFame 50; with fame at
            // 80, ChangeFame receives 50 - 80 = -30, the difference that brings fame to 50.
            int reducedFame = Mathf.CeilToInt(fameInfo.minFame * Constants.Me.FameLostPercentage);
            FameInfo newFameInfo = PlayerStats.Me.ChangeFame(reducedFame - PlayerStats.Me.fame);
            PlayerStats.Me.ChangeFameLevel(newFameInfo, true, false);
            Singleton<EventsManager>.Me.InvokeEvent("FameLost", 0f, false);
        }
    }

    /// <summary>
    /// Steps run strictly in sequence, each waiting on the previous UI window or nested coroutine,
    /// so reordering them changes what the player sees and when state is saved.
    /// </summary>
    private IEnumerator NextDayCoroutine(Action onEnd = null)
    {
        GUIKitchen.Me.BlockPauseMenu (true);

        if (GameManager.Me.GameState.HasFlag (GameState.Sandbox))
        {
            yield break;
        }

        Singleton<AchievementsManager>.Me.ExecuteEvent (AchievementsManager.Action.NoRefundDay);

        RecipeMenu.MenuService menuService = null;
        if (Game.Services.TryGetService<ClassicGameService>(out var classicGameService) && classicGameService.MenuService != null)
        {
            menuService = classicGameService.MenuService;
        }
        
        var introSaveKey = "EnableCustomMenu";
        // Evaluated before the day is closed, so the menu step near the end uses whether the
        // recipe threshold was reached and the menu enabled at this moment.
        var offerMenu = menuService?.MenuItemsManager?.IsRecipeThresholdReached == true && menuService.IsMenuEnabled;
        
        // The first time the menu is offered before its introduction, a save entry under
        // introSaveKey is written; it is removed again further down if the player goes to a
        // contest instead.
        if (offerMenu && !menuService.wasAlreadyIntroduced)
        {
            Game.SaveLoadManager.Save(introSaveKey, string.Empty);
        }
        
        // Recipes stay inactive until the kitchen is shown again at the end of this coroutine.
        TemporalSingleton<RecipesManager>.Me.active = false;

        yield return new WaitForSeconds (2f);
        

        #region END SOMETHING AND PREPARE NEW OBJECTS

        Game.KitchenServices.KitchenInput.DisableClick();

        // The three nested coroutines run one after another, each finishing before the next
        // starts.
        yield return Game.Coroutines.StartCoroutine (CloseBoxOfStuff());
        yield return Game.Coroutines.StartCoroutine (CompleteCurrentStrategy());
        yield return Game.Coroutines.StartCoroutine (LockPlayerStand());

        #endregion


        #region END THE SUMMARY

        UpdatePlayerFame();
        Game.CurrentClassicGameService.DailyQuests.GetQuestsRewards();

        // PlayerStats.NextDay returns the summary of the day just finished, which is why
        // SecondToLastDay is read after it as the previous day.
        var summaryForDay = PlayerStats.Me.NextDay();
        var summaryForPreviousDay = PlayerStats.Me.SecondToLastDay;
        // Stays 0 on non-contest days and is still passed to the day summary.
        var contestPlace = 0;
        
        if (Singleton<EventsManager>.Me.ContestDay)
        {
            var contestScore = PlayerStats.Me.GetContestScore (summaryForDay.dayNum, out contestPlace);
            
            // Contest experience is added to the summary before the contest window is prepared
            // from it, so both windows show it.
            summaryForDay.dailyExp.Add(PlayerStats.ExperienceType.Contest, Constants.Me.GetContestExperince(contestPlace));

            GUIKitchen.Me.contestSummary.PrepareContestSummary (contestPlace, contestScore, summaryForDay, summaryForPreviousDay);
            GUIKitchen.Me.contestSummary.OpenWindow();

            // Polls once per frame until the player accepts the window.
            while (!GUIKitchen.Me.contestSummary.Accepted)
            {
                yield return null;
            }
        }

        #endregion


        #region ON SUMMARY

        #region ENABLE SUMMARY

        // Movement, photo mode and standard actions are locked here and unlocked only after the
        // fade-in at the end.
        Game.KitchenServices.KitchenInput.PlayerMovementEnabled = false;
        Singleton<PhotoModeEffects>.Me.BlockPhotomode = true;
        Singleton<ActionsManager>.Me.StandardActionsAreLocked = true;

        GUIKitchen.Me.daySummary.OpenWindow (summaryForDay, summaryForPreviousDay, contestPlace);

        #endregion


        #region WAIT FOR CONFIRM

        while (!GUIKitchen.Me.daySummary.Accepted)
        {
            yield return null;
        }

        #endregion


        #region END DAY SUMMARY

        Game.CurrentClassicGameService.DailyQuests.ClearQuests (true);

        // Any fractured object still present when the summary closes counts as a dirty kitchen.
        if (Game.KitchenServices.FracturedObjects.FracturedObjectsCount != 0)
        {
            PlayerStats.Me.AchieveMilestone (PlayerStats.Milestones.DirtyKitchenAtEndDay);
        }

        if (PlayerStats.Me.jurorToAppear)
        {
            Singleton<EventsManager>.Me.CreateIntercomCustomEvent ("EVENT_FAME_EXAM_TOMORROW", Intercom.Speaker.Manager, Intercom.Attitude.Positive, null, true);
            // Waits half a second before polling, then waits until the intercom has nothing queued
            // or displayed.
            yield return new WaitForSeconds (0.5f);
            
            while (GUIKitchen.Me.intercom.HasSomethingToShow || GUIKitchen.Me.intercom.ShowsAnything)
            {
                yield return null;
            }
        }

        #endregion


        #region CLOSE THE SUMMARY

        // Audio is muted before the fade-out and restored only after the fade-in, so the whole
        // transition stays silent.
        MasterAudio.MuteEverything();
        MusicManager.Me.InstantMute (MusicManager.MusicMode.Radio);
        
        yield return Game.Coroutines.StartCoroutine (FadeOut(1f));
        yield return Game.Coroutines.StartCoroutine (ToggleBackground(true));

        #endregion


        #region DAY END

        GUIKitchen.Me.experienceController.ShowFlow();

        while (GUIKitchen.Me.experienceController.Ended == false)
        {
            yield return null;
        }
        
        // The per-object end-of-day processing runs while the day-end screen is being shown.
        GUIKitchen.Me.dayend.ShowDayEnd();

        ProcessTimersAtEndOfDay();
        ProcessInfiniteProductsAtEndOfDay();
        ProcessSwitchesAtEndOfDay();
        ProcessMicrowavesAtEndOfDay();
        ProcessPhonesAtEndOfDay();
        ProcessPerksAtEndOfDay();
        
        while (GUIKitchen.Me.dayend.IsShowing)
        {
            yield return null;
        }
        
        // Runs only after the day-end display has finished.
        ProcessPlayerMovableAtEndOfDay();
        OnDayEnded();
        
        #endregion


        #region GET READY FOR NEW DAY

        // Resets the clock to the next day's preparation hour and its accelerations before the
        // menu step and StartDay.
        PrepareDay();

        #endregion


        #region MENU
        
        if (offerMenu)
        {
            #region CHOOSE MENU

            GUIKitchen.Me.menuSelection.OpenWindow();

            if (Singleton<EventsManager>.Me.contestToTrigger != null)
            {
                // The player's contest choice is awaited only when a contest is pending; otherwise
                // isAttendingContest may stay null.
                yield return new WaitUntil(() => GUIMenuSelection.Me.isAttendingContest != null);
            }

            // Comparing with true makes both null and false take the menu path.
            if (GUIMenuSelection.Me.isAttendingContest != true)
            {
                if (!menuService.wasAlreadyIntroduced)
                {
                    TemporalSingleton<PizzaTutorialController>.Me?.StartTutorial(false);
                    // Blocks until the introduction has been marked done; if the menu ended up
                    // disabled, the tutorial is dropped.
                    yield return new WaitUntil(() => menuService.wasAlreadyIntroduced);
                    
                    if (!menuService.IsMenuEnabled)
                    {
                        TemporalSingleton<PizzaTutorialController>.Me?.SetCurrentPhaseInstance(null);
                        TemporalSingleton<PizzaTutorialController>.Me?.SkipTutorial();
                    }

                }
                
                
                menuService.RequeueIntercomMessages();
                // The new day does not start until the menu has been picked.
                yield return new WaitUntil(() => menuService.MenuItemsManager.IsPickingMenuFinished);
                
                TemporalSingleton<PizzaTutorialController>.Me?.SkipTutorial();
            }
            
            if (!menuService.wasAlreadyIntroduced && GUIMenuSelection.Me.isAttendingContest == true)
            {
                menuService.RequeueIntercomMessages();
                // Deleting the entry saved earlier means the introduction is offered again on a
                // later day.
                Game.SaveLoadManager.RemoveSaveFile($"{Game.Saves.SavePath}\\{introSaveKey}");
            }
            #endregion

        }
        

        #endregion


        #region START DAY
        
        // StartDay may defer the actual start to the menu service callback.
        StartDay();

        onEnd?.Invoke();

        #endregion


        #region SHOW KITCHEN

        TemporalSingleton<RecipesManager>.Me.disallowRecipeTrigger = false;

        // The quick save runs after the new day has been set up, so a load resumes at the start of
        // the next day.
        Game.SaveLoadManager.QuickSave();

        GUIKitchen.Me.dayend.HideDayEnd();
        
        yield return Game.Coroutines.StartCoroutine (ToggleBackground(false));
        
        yield return Game.Coroutines.StartCoroutine(FadeIn());

        Game.KitchenServices.KitchenInput.PlayerMovementEnabled = true;
        
        #region UNMUTE MUSIC AND SOUNDS
        
        MusicManager.Me.InstantUnmute(MusicManager.MusicMode.Radio);
        MasterAudio.UnmuteEverything();

        #endregion
        
        Singleton<PhotoModeEffects>.Me.BlockPhotomode = false;
        Singleton<ActionsManager>.Me.StandardActionsAreLocked = false;

        Game.KitchenServices.KitchenInput.EnableClick ();

       
        TemporalSingleton<RecipesManager>.Me.active = true;

        ScreenGUI.Me?.RefreshOpened();
        
        #endregion

        GUIKitchen.Me.BlockPauseMenu(false);

        // Cleared last, so EndDay is accepted again only after every lock above has been released.
        DuringNextDayCoroutine = false;
        #endregion
    }
}
/// <summary>
/// Keeps the list of unlocked product IDs and matches scene products to it by their group id.
/// </summary>
public class StandardProductsManager : ProductsManager
{
    [HideInInspector] 
    public List<int> listOfAvailableProductsIDs;
	
    public override List<int> GetAvailableProductsIDs()
    {
        return listOfAvailableProductsIDs;
    }
	
    public override bool IsProductUnlocked (int id)
    {
        // While cooking school is active, every product counts as unlocked.
        return listOfAvailableProductsIDs.Contains (id) || CookSchoolManager.Active;
    }

    public override void UnlockProduct (int id, bool notify = false)
    {
        // The Contains check stops duplicates and also ends the recursion below when connected
        // products refer back to each other. With no products in the scene, nothing is unlocked.
        if (productsInScene == null || productsInScene.Count <= 0 || listOfAvailableProductsIDs.Contains(id) == true)
        {
            return;
        }

        listOfAvailableProductsIDs.Add (id);

        foreach (var connectedId in Game.Configurations.Common.Products.GetConnectedProducts(id))
        {
            // Connected products are unlocked recursively without notification, so only the
            // top-level call can show the intercom message.
            UnlockProduct(connectedId);
        }

        if (notify
            && GameManager.Me.GameState.HasFlag(GameState.Sandbox) == false
            && FirstPlayTutorial.Active == false
            && CookSchoolManager.Active == false)
        {
            Singleton<EventsManager>.Me.CreateIntercomCustomEvent("EVENT_INGREDIENT_UNLOCKED", 
                Intercom.Speaker.Cook, 
                Intercom.Attitude.Positive, 
                new[] { "product_" + id });
        }

        // Re-enables scene objects of this product that were disabled by ResetProducts; ToArray
        // takes a snapshot before activation starts.
        foreach (var newlyActiveProduct in productsInScene.Where(p => p != null && p.group != null && p.group.id == id && !p.gameObject.activeSelf).ToArray())
        {
	        newlyActiveProduct.gameObject.SetActive(true);
        }
        
        InvokeUnlockProductEvent(id);
    }

    /// <summary>
    /// Rebuilds the unlock list from scratch: products needed by known recipes, additional starting
    /// products and products unlocked at start, then hides every scene product left out.
    /// </summary>
    public override void ResetProducts()
    {
	    FindProductsInScene();
	    
	    if (productsInScene == null)
	    {
		    return;
	    }

	    // Replacing the list drops all earlier unlocks, so only the three sources below count
	    // afterwards.
	    listOfAvailableProductsIDs = new List<int>();

	    foreach (var recipe in TemporalSingleton<RecipesManager>.Me.knownRecipes)
	    {
		    UnlockProducts(recipe.GetRecipeNeededProducts(), false);
	    }

	    foreach (var productGroup in additionalStartingProducts)
	    {
		    UnlockProduct(productGroup.id, false);
	    }

	    foreach (var productId in Game.Configurations.Common.Products.UnlockedAtStartProductsIDs)
	    {
		    UnlockProduct(productId, false);
	    }
		    
	    // Disable all products which are not unlocked yet.
	    foreach (var productInScene in productsInScene)
	    {
		    if (productInScene != null 
		        && productInScene.group != null 
		        && listOfAvailableProductsIDs.Contains(productInScene.group.id) == false)
		    {
			    productInScene.gameObject.SetActive(false); 
		    }
	    }
    }
}
/// <summary>
/// Game time is held in Day, a DateTime on today's date whose time of day is the clock; Hour,
/// Minute and Second mirror it and drive the time events.
/// </summary>
public class StandardTimeManager : TimeManager
{
    /// <summary>
    /// Game seconds per real second for each phase, refilled by SetAccelerationValues from the
    /// current fame level.
    /// </summary>
    private Dictionary<DayTimeType, float> dayTimeAccelerations = new Dictionary<DayTimeType, float>();
    public DayTimeType currentDayTime;

    public DateTime Day { get; private set; }

    public float TimeAcceleration
    {
        get
        {
            float acceleration = 1f;
            // Reads the factor for the current phase from the table filled by
            // SetAccelerationValues.
            dayTimeAccelerations.TryGetValue(GetCurrentDayTime, out acceleration);
            return acceleration;
        }
    }

    /// <summary>
    /// Picks the phase with the smallest start hour strictly after Hour, or Preparation when none
    /// is later. Example: with phases starting at 8, 12, 20 and 22 and Hour 13, the phase starting
    /// at 20 is returned.
    /// </summary>
    public DayTimeType NextPhase
    {
        get
        {
            DayTimeType nextPhaseType = DayTimeType.Preparation;
            float nextPhaseTime = 24f;
            var allTypes = Enum.GetValues(typeof(DayTimeType));
            foreach (DayTimeType type in allTypes)
            {
                var typeTime = Constants.Me.GetDayTypeTimeHour(type);
                if (Hour < typeTime && typeTime < nextPhaseTime)
                {
                    nextPhaseType = type;
                    nextPhaseTime = typeTime;
                }
            }
            return nextPhaseType;
        }
    }

    public DayTimeType GetCurrentDayTime
    {
        get { return currentDayTime; }
    }

    public override void ApplySaveData(TimeManagerSave timeManagerSave)
    {
        base.ApplySaveData(timeManagerSave);

        // Example: Hours 14 and Minutes 30 give 30 + 840 = 870 minutes, so Day is today at 14:30.
        Day = DateTime.Today.AddMinutes(timeManagerSave.Minutes + timeManagerSave.Hours * 60f);
        SetDayPhaseByTime(timeManagerSave.Hours);
        SetAccelerationValues(Constants.Me.GetFameLevelInfo(PlayerStats.Me.fameLevel));

        // Passing true lets a saved hour earlier than the current Hour raise NextDay.
        UpdateTime(true);
    }
	
    public override void PrepareNextDay()
    {
        base.PrepareNextDay();

        FameInfo fameInfo = Constants.Me.GetFameLevelInfo (PlayerStats.Me.fameLevel);

        SetAccelerationValues (fameInfo);

        if (!GameManager.Me.GameState.HasFlag (GameState.Sandbox))
        {
            // Outside sandbox, the day starts at the preparation hour.
            Day = DateTime.Today.AddHours (Constants.Me.GetDayTypeTimeHour (DayTimeType.Preparation));
            InvokeOnNormalDayStart ();
        }
        else
        {
            Day = DateTime.Today.AddHours (-10000);
        }
        
        // The phase is set directly instead of being derived from Day.
        currentDayTime = DayTimeType.Preparation;
    }

    public void SetDayPhaseByTime(float hour)
    {
        currentDayTime = Constants.Me.GetDayPhaseOfTime (hour);
    }

    public override void StartDay()
    {
        base.StartDay();

        // UpdateDayTime advances Day only while this flag is set.
        timeRunning = true;

        if (!GameManager.Me.GameState.HasFlag(GameState.Sandbox))
        {
            if (Game.Services.TryGetService<ClassicGameService>(out var classicGameService) && classicGameService.MenuService != null && classicGameService.MenuService.IsMenuEnabled)
            {
	           // The two calls differ only in the third argument, which is true when the menu is
	           // enabled.
	           Singleton<EventsManager>.Me.InvokeEvent("DayStart", 0f, true);
            }
            else
            {
	            Singleton<EventsManager>.Me.InvokeEvent("DayStart", 0f, false);
            }
        }

        UpdateTime();
    }

    public void SkipToCleaning()
    {
        Day = DateTime.Today.AddHours (Constants.Me.GetDayTypeTimeHour (DayTimeType.Clean));
        UpdateTime ();
    }

    public override void SkipToNextDayPhase()
    {
        base.SkipToNextDayPhase();

        DayTimeType type = NextPhase;

        // Jumps straight to the start hour of the next phase and sets that phase without waiting
        // for the per-tick phase check.
        Day = DateTime.Today.AddHours (Constants.Me.GetDayTypeTimeHour (type));
        currentDayTime = type;

        UpdateTime ();
    }

    public override void UpdateDayTime(float timeInRealSecondsSinceLastCheck)
    {
        base.UpdateDayTime(timeInRealSecondsSinceLastCheck);

        if (GameManager.Me.GameState.HasFlag(GameState.Sandbox) || timeRunning == false)
        {
            return;
        }

        // Time stands still while a cooking school class is running.
        if (CookSchoolManager.Me && CookSchoolManager.Me.CurrentClass)
        {
            return;
        }

        // Example: at an acceleration of 30, a 0.1 second frame adds 3 game seconds.
        float timeChange = timeInRealSecondsSinceLastCheck * TimeAcceleration; 
        Day = Day.AddSeconds (timeChange);

        var tod = Day.TimeOfDay;
        // Once the end hour is reached this branch runs on every tick until the clock is stopped;
        // outside tutorial and cooking school, EndDay's guard absorbs the repeated calls.
        if (tod.Hours >= Constants.Me.GetDayTypeTimeHour (DayTimeType.EndDay))
        {
            if (FirstPlayTutorial.Active == false && CookSchoolManager.Active == false)
            {
                Debug.Log ("END DAY");
                Game.CurrentGameService.DayFlow.EndDay ();
            }
        }
		
        if (tod.Hours < Constants.Me.GetDayTypeTimeHour (DayTimeType.EndDay))
        {
            DayTimeType newPhaseCondition = Constants.Me.GetDayPhaseOfTime (Hour);
            // The phase changes only when the current hour lies between the current phase's start
            // and the next phase's start and the phase derived from Hour differs. Hour is updated
            // only further down, so this check uses the value from the previous tick.
            if (tod.Hours >= Constants.Me.GetDayTypeTimeHour (GetCurrentDayTime) && tod.Hours < Constants.Me.GetDayTypeTimeHour (NextPhase) && GetCurrentDayTime != newPhaseCondition)
            {
                currentDayTime = newPhaseCondition;
                if (newPhaseCondition == DayTimeType.Serve)
                {
                    // Entering Serve also lowers stand time acceleration and raises ServingStart;
                    // entering Clean raises ServingEnd.
                    Game.KitchenServices.Stands.DecreaseTimeAcceleration (true);

                    Singleton<EventsManager>.Me.InvokeEvent ("ServingStart", 0f, false);
                }
                else if (newPhaseCondition == DayTimeType.Clean)
                {
                    Singleton<EventsManager>.Me.InvokeEvent ("ServingEnd", 0f, false);
                }
            }
        }
        else
        {
            currentDayTime = DayTimeType.EndDay;
        }
		
        // Skipping is offered only during Preparation or Clean, outside tutorial, cooking school
        // and sandbox; the first argument passed below is whether any recipe is pinned.
        var ableToSkipPhase = (GetCurrentDayTime == DayTimeType.Preparation ||
                               GetCurrentDayTime == DayTimeType.Clean) &&
                                FirstPlayTutorial.Active == false &&
                                CookSchoolManager.Active == false &&
                                GameManager.Me.GameState.HasFlag(GameState.Sandbox) == false;
        TVUI.ToggleOptionToSkipTime(TemporalSingleton<RecipesManager>.Me.pinnedRecipeTemplates.Count != 0, ableToSkipPhase);

        // The checks are nested, so Minute and Hour are compared only when Second changed. Events
        // are raised from the largest unit down, and NextDay is raised when the hour wraps below
        // its previous value.
        if (Second != tod.Seconds)
        {
            Second = tod.Seconds;
            if (Minute != tod.Minutes)
            {
                Minute = tod.Minutes;
                if (Hour != tod.Hours)
                {
                    int lastHour = Hour;
                    Hour = tod.Hours;
                    if (Hour < lastHour)
                    {
                        Raise (TimeEventType.NextDay);
                    }
                    Raise (TimeEventType.NextHour);
                }
                Raise (TimeEventType.NextMinute);
            }
            Raise (TimeEventType.NextSecond);
        }
    }
	
    public float GetPhaseAcceleration (DayTimeType phase)
    {
        float acceleration = 1f;
        dayTimeAccelerations.TryGetValue (phase, out acceleration);
        return acceleration;
    }

    public float GetServeTimeStart()
    {
        return Constants.Me.GetDayTypeTimeHour (DayTimeType.Serve);
    }
	
    public float GetServePeriodTimeInSeconds()
    {
        // Example: 5 real minutes of serving give 300 seconds.
        return Constants.Me.GetFameLevelInfo (PlayerStats.Me.fameLevel).serveTimeInRealMinutes * 60f;
    }

    private void UpdateTime (bool withoutCheckNextDayCondition = false)
    {
        // In cooking school, the mirrored Hour, Minute and Second are left unchanged.
        if (CookSchoolManager.Active)
        {
            return;
        }

        var tod = Day.TimeOfDay;
        Second = tod.Seconds;
        Minute = tod.Minutes;
        int lastHour = Hour;
        Hour = tod.Hours;

        // Registered events are updated even in sandbox; only the NextDay check is skipped there.
        UpdateAllRegisteredEvents ();

        if (GameManager.Me.GameState.HasFlag (GameState.Sandbox))
        {
            return;
        }

        // Only callers passing true get NextDay raised here, and only when the hour moved
        // backwards.
        if (withoutCheckNextDayCondition)
        {
            if (Hour < lastHour)
            {
                Raise (TimeEventType.NextDay);
            }
        }
    }

    private void SetAccelerationValues (FameInfo fi)
    {
        dayTimeAccelerations.Clear ();
		
        // Each phase's game duration in minutes divided by its real-minute length gives game
        // seconds per real second. Example: a 2-hour preparation phase played in 4 real minutes
        // gives 60 * 2 / 4 = 30.
        dayTimeAccelerations.Add (DayTimeType.Preparation, 60f * Constants.Me.GetDayTypeTimeDurationInHours (DayTimeType.Preparation) / fi.PreparationPhaseInRealMinutes);
        dayTimeAccelerations.Add (DayTimeType.Serve, 60f * Constants.Me.GetDayTypeTimeDurationInHours (DayTimeType.Serve) / fi.serveTimeInRealMinutes);
        dayTimeAccelerations.Add (DayTimeType.Clean, 60f * Constants.Me.GetDayTypeTimeDurationInHours (DayTimeType.Clean) / fi.CleaningPhaseInRealMinutes);
        // EndDay runs at real-time speed.
        dayTimeAccelerations.Add (DayTimeType.EndDay, 1f);
    }
}
/// <summary>
/// A per-state chance value that is serializable so it can be edited in the inspector.
/// </summary>
[Serializable]
public class DestroyChanceField
{
    [SerializeField] public DestructibleBase.States On;
    
    /// <summary>
    /// Limits the inspector slider to 0 through 100; the constructor does not clamp the value.
    /// </summary>
    [Range(0,100)]
    public float Chance;

    public DestroyChanceField(DestructibleBase.States state, float newChance)
    {
        On = state;
        Chance = newChance;
    }
}
