/*
 * The player's progress: fame and its level, the milestones reached, and the history of the days
 * played. The running day gathers its summary until NextDay closes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PlayerStats : Singleton<PlayerStats>
{
    public enum Milestones
    {
        FirstStarEarned,
        DirtyKitchenAtEndDay,
    }

    public enum ExperienceType
    {
        Dish_Stars,
        Daily,
        Quest,
        Event,
        Fame,
        Contest,
    }

    /// <summary>
    /// What one day brought: its number, the player's experience level as it began, its experience
    /// by source and its contest.
    /// </summary>
    [Serializable]
    public class DayHistory
    {
        public int dayNum;
        public int playerExperienceLevel;
        public Dictionary<ExperienceType, int> dailyExp = new Dictionary<ExperienceType, int>();
        public int contestScore;
        public int contestPlace;
    }

    public int fame;
    public int fameLevel;

    /// <summary>The points recipes are bought and upgraded with.</summary>
    public int cookingPoints;
    public bool jurorToAppear;

    /// <summary>All the experience earned, and the level it reaches.</summary>
    public int experience;
    public int expLevel;

    public List<DayHistory> dayHistory = new List<DayHistory>();
    public DayHistory currentDay = new DayHistory { dayNum = 1 };

    private readonly HashSet<Milestones> milestones = new HashSet<Milestones>();

    public DayHistory SecondToLastDay => dayHistory.Count >= 2 ? dayHistory[dayHistory.Count - 2] : null;

    public bool CheckMilestone(Milestones milestone)
    {
        return milestones.Contains(milestone);
    }

    public void AchieveMilestone(Milestones milestone)
    {
        milestones.Add(milestone);
    }

    /// <summary>How far fame has come from this fame level's minimum to the next one's, 0 to 1 (1 at the top level).</summary>
    public float GetNextFameLevelProgress()
    {
        FameInfo current = Constants.Me.GetFameLevelInfo(fameLevel);
        FameInfo next = Constants.Me.GetFameLevelInfo(fameLevel + 1);
        return next.level <= current.level ? 1f : Mathf.Clamp01((float)(fame - current.minFame) / (next.minFame - current.minFame));
    }

    /// <summary>Changes fame by the amount, never below zero, and gives the fame level it now reaches.</summary>
    public FameInfo ChangeFame(int amount)
    {
        fame = Mathf.Max(0, fame + amount);
        if (amount > 0)
        {
            Singleton<Hintorial>.Me?.Send(HintorialType.FirstFame);
        }

        return Constants.Me.GetFameLevelOfFame(fame);
    }

    /// <summary>
    /// Sets the fame level; a lower level is taken only when allowed, and an announced change goes
    /// out as the FameLevelChanged event.
    /// </summary>
    public void ChangeFameLevel(FameInfo fameInfo, bool allowLower, bool announce)
    {
        if (fameInfo.level == fameLevel || (fameInfo.level < fameLevel && !allowLower))
        {
            return;
        }

        if (fameInfo.level > fameLevel)
        {
            Singleton<Hintorial>.Me?.Send(HintorialType.FirstFameLevel);
        }

        fameLevel = fameInfo.level;

        if (announce)
        {
            Singleton<EventsManager>.Me.InvokeEvent("FameLevelChanged", 0f, false);
        }
    }

    /// <summary>
    /// Closes the running day into the history, opens the next one and returns the closed one. The
    /// closed day may still gain experience (a contest's) until CreditExperience adds it up.
    /// </summary>
    public DayHistory NextDay()
    {
        DayHistory finished = currentDay;
        dayHistory.Add(finished);
        currentDay = new DayHistory { dayNum = finished.dayNum + 1, playerExperienceLevel = expLevel };
        return finished;
    }

    /// <summary>
    /// Adds the closed day's experience, all of it counted, to the player's; each level it reaches
    /// gives skill points, and the running day begins at the new level.
    /// </summary>
    public void CreditExperience(DayHistory day)
    {
        experience += day.dailyExp.Values.Sum();
        int newLevel = Constants.Me.ExperienceLevelsThreshold.Where(l => l.LevelMinExp <= experience).Select(l => l.Level).DefaultIfEmpty(expLevel).Max();
        if (newLevel > expLevel && SkillSystem.Me != null)
        {
            SkillSystem.Me.SkillPoints += (newLevel - expLevel) * SkillSystem.Me.SkillPointsRewardOnSkip;
        }

        expLevel = Mathf.Max(expLevel, newLevel);
        currentDay.playerExperienceLevel = expLevel;
    }

    public int GetContestScore(int dayNum, out int place)
    {
        DayHistory day = dayHistory.Find(d => d.dayNum == dayNum);
        place = day?.contestPlace ?? 0;
        return day?.contestScore ?? 0;
    }
}
