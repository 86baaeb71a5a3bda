/*
 * Base for skills bought in three levels with skill points: upgradeLevel runs from 0 to 3, and the
 * skill counts as unlocked once it is above 0. Upgrade checks level, points and fame, pays
 * SkillPointsCost at the current level, reports the spend and raises OnLevelUpgrade, while
 * ForceSetUpgrade restores a level silently. Subclasses read MainValues at UpgradeLevel, so index
 * 0 is the not-bought value and indices 1 to 3 are the ones shown in descriptions.
 */
using System;
using System.Collections.Generic;
using BC.GamingPlatforms;
using UnityEngine;
using LanleTix;

public class BasicSkill : BasicPerk
{
  public int MinimalFameLevel = -1;
  public List<float> MainValues = new List<float>();
  public List<float> SkillPointsCost = new List<float>();
  private int upgradeLevel;

  public event BasicSkill.levelUpgrade OnLevelUpgrade;

  public int SkillPointsForNextLevel => (int) this.SkillPointsCost[this.upgradeLevel];

  public bool IsUnlock => this.upgradeLevel > 0;

  public int UpgradeLevel
  {
    get => this.upgradeLevel;
    set
    {
      // Listeners get the new value before the field is written, so reading UpgradeLevel inside
      // them still returns the old level.
      BasicSkill.levelUpgrade onLevelUpgrade = this.OnLevelUpgrade;
      if (onLevelUpgrade != null)
        onLevelUpgrade(value);
      this.upgradeLevel = value;
    }
  }

  public void Upgrade()
  {
    // Returns silently if already at level 3, if points fall short of the current level's cost, or
    // if fame is below MinimalFameLevel.
    if (this.upgradeLevel == 3 || (double) SkillSystem.Me.SkillPoints < (double) this.SkillPointsCost[this.upgradeLevel] || PlayerStats.Me.fameLevel < this.MinimalFameLevel)
      return;
    SkillSystem.Me.SkillPoints -= (int) this.SkillPointsCost[this.upgradeLevel];
    AchievementsManager.Me.ExecuteEvent(AchievementsManager.Action.SpendSP, (int) this.SkillPointsCost[this.upgradeLevel]);
    ++this.upgradeLevel;
    if (this.upgradeLevel == 3)
      GamingPlatformManager.StatsAchievements.UnlockAchievement("MAX_SKILL");
    BasicSkill.levelUpgrade onLevelUpgrade = this.OnLevelUpgrade;
    if (onLevelUpgrade == null)
      return;
    onLevelUpgrade(this.upgradeLevel);
  }

  public void ClearUpgradeEvent() => this.OnLevelUpgrade = null;

  /// <summary>
  /// Restores a level without spending points or raising OnLevelUpgrade; values above 3 are
  /// ignored.
  /// </summary>
  public void ForceSetUpgrade(int LvL)
  {
    if (LvL > 3)
      return;
    this.upgradeLevel = LvL;
  }

  public virtual string GetDescription(bool inScreenGUI)
  {
    return this.PrepareDescription(inScreenGUI, BasicSkill.FloatToStringFormatOption.Percent);
  }

  /// <summary>
  /// Formats MainValues[1..3] as "a/b/c", colours the current level's entry green and underlines it
  /// when inScreenGUI, then puts the result into {0} of the description; e.g. 0.1, 0.2, 0.3 at
  /// level 2 with Percent give "10%/20%/30%" with 20% highlighted, and level 0 highlights none.
  /// </summary>
  protected string PrepareDescription(
    bool inScreenGUI,
    BasicSkill.FloatToStringFormatOption formatOption)
  {
    string description = Localization.Get(this.LocalizationDescriptionKey);
    string[] levelValues = new string[3];
    for (int index = 1; index <= 3; ++index)
    {
      switch (formatOption)
      {
        case BasicSkill.FloatToStringFormatOption.None:
          levelValues[index - 1] = this.MainValues[index].ToString();
          break;
        case BasicSkill.FloatToStringFormatOption.Percent:
          levelValues[index - 1] = string.Format("{0:0%}", this.MainValues[index]);
          break;
        case BasicSkill.FloatToStringFormatOption.Multiplication:
          levelValues[index - 1] = string.Format("{0:0x}", this.MainValues[index]);
          break;
      }
      if (index == this.upgradeLevel)
      {
        levelValues[index - 1] = levelValues[index - 1].FormatColor(RecipesComponentData.RecipeDescription.Colors[RecipesComponentData.TextColor.Green]);
        if (inScreenGUI)
          levelValues[index - 1] = levelValues[index - 1].FormatUnderline();
      }
    }
    string joinedValues = string.Format("{0}/{1}/{2}", levelValues[0], levelValues[1], levelValues[2]);
    description = string.Format(description, joinedValues);
    return description;
  }

  public enum FloatToStringFormatOption
  {
    None,
    Percent,
    Multiplication,
  }

  public delegate void levelUpgrade(int lvl);
}
