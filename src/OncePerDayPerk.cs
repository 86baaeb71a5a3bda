/*
 * Perk usable once per day: subclasses call PerkUsed to set WasUsed and raise OnPerkUsed, and
 * ResetUsage clears it at each DayFlow.DayStarted while the perk is unlocked. The day hook is
 * attached lazily: a coroutine waits for Game.SceneLoader, then every SceneLoaded until the perk
 * is destroyed re-subscribes ResetUsage if a DayFlow exists. The save cell records WasUsed in
 * GetSaveCell and replays it after load.
 */
using System;
using System.Collections;
using UnityEngine;

public class OncePerDayPerk : BasicPerk
{
    public Action OnPerkUsed;
    public Action OnPerkReset;

    public bool WasUsed;

    public virtual void Start()
    {
        // Runs on Game.Coroutines, so the wait is tied to that object's lifetime rather than this
        // one's.
        Game.Coroutines.StartCoroutine(AttachToSceneLoaderEventsCoroutine());
    }

    public virtual void OnDestroy()
    {
        // The scene loader outlives the kitchen, so a destroyed perk stops listening to its loads.
        Game.SceneLoader.SceneLoaded -= TryAttachToDayFlowManager;
        if (Game.CurrentGameService?.DayFlow != null)
            Game.CurrentGameService.DayFlow.DayStarted -= this.ResetUsage;
    }

    protected virtual void ResetUsage()
    {
        if (!this.IsUnlock)
            return;
        this.WasUsed = false;
        Action onPerkReset = this.OnPerkReset;
        if (onPerkReset == null)
            return;
        onPerkReset();
    }

    protected void PerkUsed()
    {
        this.WasUsed = true;
        Action onPerkUsed = this.OnPerkUsed;
        if (onPerkUsed == null)
            return;
        onPerkUsed();
    }

    /// <summary>
    /// Only true is applied, and it goes through PerkUsed so OnPerkUsed fires; false leaves WasUsed
    /// as it is.
    /// </summary>
    public void ForceSetWasUSed(bool value)
    {
        if (!value)
            return;
        this.PerkUsed();
    }

    public override BasicPerk.BasicPerkSaveCell GetSaveCell()
    {
        return new OncePerDayPerk.OncePerDayPerkSaveCell()
        {
            ID = this.ID,
            IsUnlock = this.IsUnlock,
            alredyUsedToday = this.WasUsed
        };
    }

    IEnumerator AttachToSceneLoaderEventsCoroutine()
    {
        while (Game.SceneLoader == null)
            yield return null;
        Game.SceneLoader.SceneLoaded += TryAttachToDayFlowManager;
    }

    void TryAttachToDayFlowManager()
    {
        if (Game.CurrentGameService?.DayFlow != null)
        {
            // Removing before adding keeps a single subscription however many scenes load.
            Game.CurrentGameService.DayFlow.DayStarted -= ResetUsage;
            Game.CurrentGameService.DayFlow.DayStarted += ResetUsage;
        }
    }

    [Serializable]
  public class OncePerDayPerkSaveCell : BasicPerk.BasicPerkSaveCell
  {
    public bool alredyUsedToday;

    public override void OnSave()
    {
    }

    public override void AfterLoad()
    {
      OncePerDayPerk perk = (OncePerDayPerk) SkillSystem.GetPerk(this.ID);
      perk.ForceSetUnlock(this.IsUnlock);
      perk.ForceSetWasUSed(this.alredyUsedToday);
    }
  }
}
