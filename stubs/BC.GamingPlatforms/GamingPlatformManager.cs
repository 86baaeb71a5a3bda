// Stand-in for the gaming-platform layer's BC.GamingPlatforms (the publisher's platform library, not
// available here): achievements and stats are taken and dropped.
// Add-on (DLC) ownership always answers "not owned"; only tests may declare an add-on owned.
using System.Collections.Generic;

namespace BC.GamingPlatforms;

// The platform takes the game's achievement and stat reports; nothing here reads them back.
public sealed class StatsAchievements
{
    public void UnlockAchievement(string id) { }
    public void IncrementStatForAchievements(string stat, int amount) { }
}

public sealed class InAppPurchases
{
    // Returns whether the query could be answered; `result` tells whether the add-on is owned.
    public bool IsDlcPurchased(string dlcId, out bool result)
    {
        result = dlcId != null && GamingPlatformManager.OwnedAddOnsForTests.Contains(dlcId);
        return true;
    }
    // Would open the platform's store page; no purchase ever completes here.
    public void PurchaseDlc(string dlcId) { }
}

public static class GamingPlatformManager
{
    public static StatsAchievements StatsAchievements { get; } = new StatsAchievements();
    public static InAppPurchases InAppPurchases { get; } = new InAppPurchases();

    // For tests only: add-on ids that the ownership check reports as owned. Nothing outside the
    // tests may add to it; Engine.Reset empties it.
    public static HashSet<string> OwnedAddOnsForTests { get; } = new HashSet<string>();

    internal static void ResetState() => OwnedAddOnsForTests.Clear();
}
