/*
 * Perk usable up to maxUsesPerDay times per day: Use counts a use only while the perk is unlocked
 * and below the limit. ResetUsage is hooked to DayFlow.DayStarted from Start until OnDestroy and
 * zeroes the count at each day start. The save cell captures the counter in GetSaveCell and
 * restores both the flag and the counter after load.
 */
using System;
using UnityEngine;

public class MultiplePerDayPerk : BasicPerk
{
  [SerializeField] private int maxUsesPerDay;
  private int usageCounter;
  public Action<bool> PerkUsed;
  public Action PerkReset;

  public virtual bool CanBeUse => this.IsUnlock && this.usageCounter < this.maxUsesPerDay;

  public int MaxUsesPerDay => this.maxUsesPerDay;

  public int UsageCounter => this.usageCounter;

  public int UsageLeft => this.maxUsesPerDay - this.usageCounter;

  public virtual void Start() => Game.CurrentGameService.DayFlow.DayStarted += this.ResetUsage;

  public virtual void OnDestroy()
  {
    Game.CurrentGameService.DayFlow.DayStarted -= this.ResetUsage;
  }

  protected virtual void ResetUsage()
  {
    // A locked perk keeps its counter and raises no PerkReset.
    if (!this.IsUnlock)
      return;
    this.usageCounter = 0;
    Action perkReset = this.PerkReset;
    if (perkReset == null)
      return;
    perkReset();
  }

  /// <summary>
  /// With a limit of 3, the third use succeeds and passes false to PerkUsed; a fourth call returns
  /// false.
  /// </summary>
  public bool Use()
  {
    if (!this.CanBeUse)
      return false;
    ++this.usageCounter;
    Action<bool> perkUsed = this.PerkUsed;
    if (perkUsed != null)
      perkUsed(this.CanBeUse);
    return true;
  }

  private void ForceSetUsageCounter(int value) => this.usageCounter = value;

  public override BasicPerk.BasicPerkSaveCell GetSaveCell()
  {
    return new MultiplePerDayPerk.MultiplePerDayPerkSaveCell()
    {
      ID = this.ID,
      IsUnlock = this.IsUnlock,
      usageCounter = this.usageCounter
    };
  }

  [Serializable]
  public class MultiplePerDayPerkSaveCell : BasicPerk.BasicPerkSaveCell
  {
    public int usageCounter;

    public override void OnSave()
    {
    }

    public override void AfterLoad()
    {
      MultiplePerDayPerk perk = (MultiplePerDayPerk) SkillSystem.GetPerk(this.ID);
      perk.ForceSetUnlock(this.IsUnlock);
      perk.ForceSetUsageCounter(this.usageCounter);
    }
  }
}
