/*
 * The game's kitchens, as the common configuration lists them.
 */
using System.Collections.Generic;
using System.Linq;

public static class Kitchens
{
    private static List<KitchenData> All => Game.Configurations.Common.Kitchens;

    public static KitchenData GetKitchenData(string kitchenID)
    {
        return All.Find(kitchen => kitchen.ID == kitchenID);
    }

    /// <summary>The ids of the kitchens that can be played in the mode, in the list's order.</summary>
    public static IEnumerable<string> GetAllKitchenIDsWithGameMode(GameState gameMode)
    {
        return All.Where(kitchen => kitchen.GameModes.Contains(gameMode)).Select(kitchen => kitchen.ID);
    }
}
