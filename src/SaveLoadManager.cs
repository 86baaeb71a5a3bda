/*
 * Writes and removes the game's save files; the player's progress (the stats, the clock, each
 * perk's save cell and each registered thing's save pack) is saved under a name (the quick save's
 * is "quicksave") and loaded back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
        // The add-on kitchens keep no career stats.
        PlayerStats stats = PlayerStats.Me;
        TimeManager time = Game.CurrentGameService.Time;
        List<BasicPerk.BasicPerkSaveCell> perks = SkillSystem.Me.Perks.Select(p => p.GetSaveCell()).ToList();
        perks.ForEach(cell => cell.OnSave());
        Save(saveName, JsonConvert.SerializeObject(new Progress
        {
            fame = stats?.fame ?? 0, fameLevel = stats?.fameLevel ?? 0, day = stats?.currentDay.dayNum ?? 0, experience = stats?.experience ?? 0, expLevel = stats?.expLevel ?? 0,
            time = new TimeManagerSave { Hours = time.Hour, Minutes = time.Minute }, perks = perks,
            packs = saveables.OrderByDescending(s => s.SavePriority).Select(s => s.SaveYourself()).Where(pack => pack != null).ToList(),
        }, CellTypes));
        Saved?.Invoke();
    }

    /// <summary>Each perk's save cell and each save pack keeps its own kind.</summary>
    private static readonly JsonSerializerSettings CellTypes = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto };

    /// <summary>Gives the player the progress saved under the name.</summary>
    public void LoadProgress(string saveName)
    {
        var progress = JsonConvert.DeserializeObject<Progress>(File.ReadAllText(Path.Combine(Game.Saves.SavePath, saveName)), CellTypes);
        PlayerStats stats = PlayerStats.Me;
        if (stats != null)
        {
            stats.fame = progress.fame;
            stats.fameLevel = progress.fameLevel;
            stats.experience = progress.experience;
            stats.expLevel = progress.expLevel;
            stats.currentDay = new PlayerStats.DayHistory { dayNum = progress.day, playerExperienceLevel = progress.expLevel };
        }

        Game.CurrentGameService.Time.ApplySaveData(progress.time);
        progress.perks.ForEach(cell => cell.AfterLoad());
        progress.packs.ForEach(pack => pack.AfterLoad());
    }

    private class Progress
    {
        public int fame;
        public int fameLevel;
        public int day;
        public int experience;
        public int expLevel;
        public TimeManagerSave time;
        public List<BasicPerk.BasicPerkSaveCell> perks;
        public List<ISavePack> packs;
    }

    /// <summary>A picture saved under the reference (its path without ".png"), or null when there is none.</summary>
    public UnityEngine.Texture2D LoadSavesPic(string reference)
    {
        string path = reference + ".png";
        if (reference == null || !File.Exists(path))
        {
            return null;
        }

        var texture = new UnityEngine.Texture2D(2, 2) { name = Path.GetFileName(reference) };
        texture.LoadImage(File.ReadAllBytes(path));
        return texture;
    }
}
