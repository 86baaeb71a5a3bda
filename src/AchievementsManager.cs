/*
 * Counts the player's achievement events.
 */
using System.Collections.Generic;

public class AchievementsManager : Singleton<AchievementsManager>
{
    public enum Action
    {
        NoRefundDay,
        SpendSP,
    }

    private readonly Dictionary<Action, int> counts = new Dictionary<Action, int>();

    public int GetCount(Action action) => counts.TryGetValue(action, out int count) ? count : 0;

    /// <summary>Counts the event once, or by the amount it comes with.</summary>
    public void ExecuteEvent(Action action, object amount = null)
    {
        counts[action] = GetCount(action) + (amount is int value ? value : 1);
    }
}
