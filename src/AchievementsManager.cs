/*
 * Counts the player's achievement events and reports each to the gaming platform.
 */
using System.Collections.Generic;

public class AchievementsManager : Singleton<AchievementsManager>
{
    public enum Action
    {
        NoRefundDay,
    }

    private readonly Dictionary<Action, int> counts = new Dictionary<Action, int>();

    public int GetCount(Action action) => counts.TryGetValue(action, out int count) ? count : 0;

    public void ExecuteEvent(Action action)
    {
        counts[action] = GetCount(action) + 1;
    }
}
