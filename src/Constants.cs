/*
 * The game's tuning values as the kitchen scene sets them: the day phases' start hours, the fame
 * levels, the share of fame kept on a drop and the experience per contest place.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CS.Settings.INI;
using System.Linq;
using UnityEngine;

public class Constants : Singleton<Constants>
{
    private static IniFile defaultSettings;

    /// <summary>The settings a new player starts with (Settings/DefaultSettings.ini).</summary>
    public static IniFile DefaultSettings
    {
        get
        {
            if (defaultSettings == null)
            {
                using (var reader = new StreamReader(typeof(Constants).Assembly.GetManifestResourceStream("Settings.DefaultSettings.ini")))
                {
                    defaultSettings = IniFile.Parse(reader.ReadToEnd());
                }
            }

            return defaultSettings;
        }
    }

    /// <summary>The food network's time limit (minutes) and stars goal that a player may choose.</summary>
    public const int minTimeSet = 10;
    public const int maxTimeSet = 60;
    public const int minStarCollect = 5;
    public const int maxStarCollect = 50;

    [Serializable]
    public class DayPhase
    {
        public DayTimeType type;
        public int startHour;
    }

    public List<DayPhase> dayPhases = new List<DayPhase>();

    /// <summary>A raw score of a dish's product below this is reported as a mistake.</summary>
    public float MistakeValueCheck = 0.5f;

    /// <summary>The kitchen's fluids: their starting temperature, and the id of the product that a mix of fluids becomes.</summary>
    [Serializable]
    public class FluidInfos
    {
        public float StartingFluidsTemperature = 20f;
        public int MixtureID = -1;
    }

    public FluidInfos fluidInfos = new FluidInfos();

    /// <summary>How tastes are judged: the score at the edge of each band, poisons, and unwanted flavours.</summary>
    [Serializable]
    public class DishCompInfos
    {
        public List<int> toxicTastesIds = new List<int>();
        public float perfectRangeMultiplier = 0.9f;
        public float goodRangeMultiplier = 0.6f;
        public float eatableRangeMultiplier = 0.3f;
        public float unwantedInsignificantRatio = 0.05f;
        public float unwantedNoticableRatio = 0.15f;
        public float unwantedUnacceptableRatio = 0.3f;
        public float unwantedInsignificantMultiplier = 0.9f;
        public float unwantedNoticableMultiplier = 0.6f;
        public float unwantedUnacceptableMultiplier = 0.2f;
    }

    public DishCompInfos dishCompInfos = new DishCompInfos();
    public List<FameInfo> fameLevels = new List<FameInfo>();

    [Range(0, 1)]
    public float FameLostPercentage = 0.5f;

    public int RecipesExperiencePerStar = 10;

    /// <summary>An experience level: the experience it starts at, and whether it unlocks a decoration.</summary>
    [Serializable]
    public class ExperienceLevel
    {
        public int Level;
        public int LevelMinExp;
        public bool UnlockDecoration;
    }

    public List<ExperienceLevel> ExperienceLevelsThreshold = new List<ExperienceLevel>();

    /// <summary>How many recipes the end of a day offers at most.</summary>
    public int MaxRecipesCountInUnlockRecipeAtEndDayManager = 3;

    /// <summary>The stars a dish needs to keep a strike going, and the strike that earns more fame.</summary>
    public int MinimalStarCountForStrike = 4;
    public int MinimalStrikeCounterForAddFame = 3;

    /// <summary>Experience for the first, second, third … place of a contest.</summary>
    public List<int> contestExperience = new List<int>();

    public int GetDayTypeTimeHour(DayTimeType type)
    {
        return dayPhases.First(p => p.type == type).startHour;
    }

    public float GetDayTypeTimeDurationInHours(DayTimeType type)
    {
        int start = GetDayTypeTimeHour(type);
        int end = dayPhases.Where(p => p.startHour > start).Select(p => p.startHour).DefaultIfEmpty(24).Min();
        return end - start;
    }

    /// <summary>
    /// The phase whose start hour is the latest one at or before the hour; before the first phase,
    /// the day counts as preparation.
    /// </summary>
    public DayTimeType GetDayPhaseOfTime(float hour)
    {
        DayPhase phase = dayPhases.Where(p => p.startHour <= hour).OrderBy(p => p.startHour).LastOrDefault();
        return phase != null ? phase.type : DayTimeType.Preparation;
    }

    public FameInfo GetFameLevelInfo(int level)
    {
        return fameLevels.FirstOrDefault(f => f.level == level) ?? fameLevels.Last();
    }

    /// <summary>The highest fame level whose minimum the fame reaches.</summary>
    public FameInfo GetFameLevelOfFame(int fame)
    {
        return fameLevels.Where(f => f.minFame <= fame).OrderBy(f => f.minFame).LastOrDefault() ?? fameLevels.First();
    }

    public int GetContestExperince(int place)
    {
        return place >= 1 && place <= contestExperience.Count ? contestExperience[place - 1] : 0;
    }
}
