/*
 * Writes and removes the game's save files; the quick save keeps the player's progress.
 */
using System;
using System.IO;
using Newtonsoft.Json;

public class SaveLoadManager
{
    public event Action Saved;

    public void Save(string key, string data)
    {
        Directory.CreateDirectory(Game.Saves.SavePath);
        File.WriteAllText(Path.Combine(Game.Saves.SavePath, key), data);
    }

    /// <summary>Removes a save file; the game's paths may use either kind of slash.</summary>
    public void RemoveSaveFile(string path)
    {
        File.Delete(path.Replace('\\', Path.DirectorySeparatorChar));
    }

    public void QuickSave()
    {
        PlayerStats stats = PlayerStats.Me;
        Save("quicksave", JsonConvert.SerializeObject(new { stats.fame, stats.fameLevel, day = stats.currentDay.dayNum }));
        Saved?.Invoke();
    }
}
