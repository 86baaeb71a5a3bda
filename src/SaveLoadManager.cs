/*
 * Writes and removes the game's save files; the player's progress is saved under a name (the
 * quick save's is "quicksave") and loaded back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

public class SaveLoadManager
{
    public event Action Saved;

    private readonly List<ISaveable> saveables = new List<ISaveable>();
    private int lastGlobalId;

    /// <summary>The kitchen's things that keep a state in saves.</summary>
    public IReadOnlyList<ISaveable> Saveables => saveables;

    public int GetGlobalId() => ++lastGlobalId;

    public void RegisterToSave(ISaveable saveable)
    {
        saveables.RemoveAll(x => x is UnityEngine.Object o && o == null);
        if (!saveables.Contains(saveable))
        {
            saveables.Add(saveable);
        }
    }

    public void UnregisterFromSave(ISaveable saveable) => saveables.Remove(saveable);

    /// <summary>Set while the game may not be saved (a mode that keeps no saves).</summary>
    public bool SavingDisabled { get; set; }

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
        SaveProgress("quicksave");
    }

    /// <summary>Saves the player's progress under the name.</summary>
    public void SaveProgress(string saveName)
    {
        PlayerStats stats = PlayerStats.Me;
        Save(saveName, JsonConvert.SerializeObject(new Progress { fame = stats.fame, fameLevel = stats.fameLevel, day = stats.currentDay.dayNum, experience = stats.experience, expLevel = stats.expLevel }));
        Saved?.Invoke();
    }

    /// <summary>Gives the player the progress saved under the name.</summary>
    public void LoadProgress(string saveName)
    {
        var progress = JsonConvert.DeserializeObject<Progress>(File.ReadAllText(Path.Combine(Game.Saves.SavePath, saveName)));
        PlayerStats stats = PlayerStats.Me;
        stats.fame = progress.fame;
        stats.fameLevel = progress.fameLevel;
        stats.experience = progress.experience;
        stats.expLevel = progress.expLevel;
        stats.currentDay = new PlayerStats.DayHistory { dayNum = progress.day, playerExperienceLevel = progress.expLevel };
    }

    private class Progress
    {
        public int fame;
        public int fameLevel;
        public int day;
        public int experience;
        public int expLevel;
    }
}
