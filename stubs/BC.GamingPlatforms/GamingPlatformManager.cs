// Stand-in for the gaming-platform layer's BC.GamingPlatforms (the publisher's platform library, not
// available here): achievements and stats in memory.
// Add-on (DLC) ownership always answers "not owned"; only tests may declare an add-on owned.
using System.Collections.Generic;

namespace BC.GamingPlatforms;

public sealed class StatsAchievements
{
    readonly HashSet<string> m_Unlocked = new HashSet<string>();
    readonly Dictionary<string, int> m_Stats = new Dictionary<string, int>();

    public void UnlockAchievement(string id) { if (!string.IsNullOrEmpty(id)) m_Unlocked.Add(id); }
    public bool IsAchievementUnlocked(string id) => m_Unlocked.Contains(id);
    public void IncrementStatForAchievements(string stat, int amount) { m_Stats.TryGetValue(stat, out int v); m_Stats[stat] = v + amount; }
    public void SetStat(string stat, int value) => m_Stats[stat] = value;
    public int GetStat(string stat) => m_Stats.TryGetValue(stat, out int v) ? v : 0;
    public IReadOnlyCollection<string> UnlockedAchievements => m_Unlocked;
    public void ResetAll() { m_Unlocked.Clear(); m_Stats.Clear(); }
}

public sealed class InAppPurchases
{
    readonly List<string> m_Requests = new List<string>();

    // Returns whether the query could be answered; `result` tells whether the add-on is owned.
    public bool IsDlcPurchased(string dlcId, out bool result)
    {
        result = dlcId != null && GamingPlatformManager.OwnedAddOnsForTests.Contains(dlcId);
        return true;
    }
    // Opens the platform's store page; no purchase ever completes here.
    public void PurchaseDlc(string dlcId) => m_Requests.Add(dlcId);
    public IReadOnlyList<string> PurchaseRequests => m_Requests;
    internal void Clear() => m_Requests.Clear();
}

public static class GamingPlatformManager
{
    public static StatsAchievements StatsAchievements { get; } = new StatsAchievements();
    public static InAppPurchases InAppPurchases { get; } = new InAppPurchases();
    public static bool IsInitialized => true;

    // For tests only: add-on ids that the ownership check reports as owned. Nothing outside the
    // tests may add to it; Engine.Reset empties it.
    public static HashSet<string> OwnedAddOnsForTests { get; } = new HashSet<string>();

    internal static void ResetState()
    {
        StatsAchievements.ResetAll();
        InAppPurchases.Clear();
        OwnedAddOnsForTests.Clear();
    }
}
