/*
 * The standard kitchen's daily quests: the quests done by the end of the day pay their experience.
 */
using System;
using System.Collections.Generic;

public class DailyQuests
{
    [Serializable]
    public class Quest
    {
        public string id;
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
                PlayerStats.Me.currentDay.dailyExp[PlayerStats.ExperienceType.Quest] = experience + quest.experience;
            }
        }
    }

    /// <summary>Drops the quests that are done, or all of them.</summary>
    public void ClearQuests(bool all)
    {
        Quests.RemoveAll(q => all || q.done);
    }
}
