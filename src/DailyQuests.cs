/*
 * The standard kitchen's daily quests: the quests done by the end of the day pay their experience,
 * raised by the player's daily-quest skill.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DailyQuests
{
    [Serializable]
    public class Quest
    {
        public int experience;
        public bool done;
    }

    public List<Quest> Quests { get; } = new List<Quest>();

    public void GetQuestsRewards()
    {
        foreach (Quest quest in Quests)
        {
            if (quest.done)
            {
                PlayerStats.Me.currentDay.dailyExp.TryGetValue(PlayerStats.ExperienceType.Quest, out int experience);
                float multiplier = SkillSystem.GetSkill<BetterDailyQuestRewards>()?.GetMultipler() ?? 1f;
                PlayerStats.Me.currentDay.dailyExp[PlayerStats.ExperienceType.Quest] = experience + Mathf.RoundToInt(quest.experience * multiplier);
            }
        }
    }

    /// <summary>Drops the quests that are done, or all of them.</summary>
    public void ClearQuests(bool all)
    {
        Quests.RemoveAll(q => all || q.done);
    }
}
