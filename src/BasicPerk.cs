/*
 * Base perk component: an unlock flag whose setter raises OnPerkUnlock or OnPerkLocked, plus
 * localization keys built from a custom key or the type name. Unlock is the gameplay path, which
 * refuses a repeat and grants an achievement outside sandbox, while ForceSetUnlock sets the flag
 * with no checks. The save cell stores ID and flag and reaches the live perk through
 * SkillSystem.GetPerk.
 */
using System;
using BC.GamingPlatforms;
using UnityEngine;

public abstract class BasicPerk : MonoBehaviour
{
  public int ID = -1;
  public bool EnabledInSandbox = true;
  public bool RecommendedForNewbies;
  public int MinimalLvL = -1;
  public Action OnPerkUnlock;
  public Action OnPerkLocked;
  public Sprite Icon;
  public Sprite BakingIcon;
  protected bool isUnlock;
  [SerializeField] private string customLocalizationKey;

  public virtual bool IsUnlock
  {
    get
    {
      return this.isUnlock;
    }
    // Raises one of the two events on every assignment, even when the value is unchanged; writing
    // the isUnlock field directly skips them.
    protected set
    {
      this.isUnlock = value;
      if (this.isUnlock)
      {
        Action onPerkUnlock = this.OnPerkUnlock;
        if (onPerkUnlock == null)
          return;
        onPerkUnlock();
      }
      else
      {
        Action onPerkLocked = this.OnPerkLocked;
        if (onPerkLocked == null)
          return;
        onPerkLocked();
      }
    }
  }

  /// <summary>
  /// Falls back to the full runtime type name, e.g. "SteadyHand" for that class, which has no
  /// namespace.
  /// </summary>
  public string LocalizationKey =>
    string.IsNullOrEmpty(this.customLocalizationKey)
      ? this.GetType().ToString()
      : this.customLocalizationKey;

  public string LocalizationDescriptionKey => this.LocalizationKey + "_desc";

  /// <summary>
  /// Hides Object.name, so only calls through a perk-typed reference get the localized text.
  /// </summary>
  public new string name => Localization.Get(this.LocalizationKey);

  public void Unlock()
  {
    if (this.IsUnlock)
    {
      Debug.LogError("Perk with ID: " + this.ID.ToString() + " is already unlocked");
    }
    else
    {
      if (!GameManager.Me.GameState.HasFlag(GameState.Sandbox))
        GamingPlatformManager.StatsAchievements.UnlockAchievement("PERK_BUY");
      this.IsUnlock = true;
    }
  }

  public void ForceSetUnlock(bool value) => this.IsUnlock = value;

  public virtual BasicPerk.BasicPerkSaveCell GetSaveCell()
  {
    return new BasicPerk.BasicPerkSaveCell() { ID = this.ID, IsUnlock = this.IsUnlock };
  }

  public virtual string GetDescription() => Localization.Get(this.LocalizationDescriptionKey);

  [Serializable]
  public class BasicPerkSaveCell
  {
    public int ID;
    public bool IsUnlock;

    public virtual void OnSave()
    {
      this.IsUnlock = SkillSystem.GetPerk(this.ID).IsUnlock;
    }

    public virtual void AfterLoad()
    {
      SkillSystem.GetPerk(this.ID).ForceSetUnlock(this.IsUnlock);
    }
  }
}
