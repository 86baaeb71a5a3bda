/*
 * Counts how often each game mode is chosen.
 */
using System.Collections.Generic;

public class AnalyticsManager : Singleton<AnalyticsManager>
{
    public Dictionary<GameState, int> GameModesSelected { get; } = new Dictionary<GameState, int>();

    public void OnGameModeSelected(GameState gameState)
    {
        GameModesSelected.TryGetValue(gameState, out int count);
        GameModesSelected[gameState] = count + 1;
    }
}
