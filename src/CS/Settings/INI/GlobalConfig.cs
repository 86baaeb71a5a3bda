/*
 * The player's settings, kept in settings.ini in the game's data folder: read on first use,
 * changed in memory, and written out when saved.
 */
using System.IO;
using UnityEngine;

namespace CS.Settings.INI
{
    public static class GlobalConfig
    {
        private static IniFile config;
        private static bool changed;

        public static string FilePath => Path.Combine(Application.persistentDataPath, "settings.ini");

        private static IniFile Config => config ?? (config = File.Exists(FilePath) ? IniFile.Parse(File.ReadAllText(FilePath)) : new IniFile());

        public static float GetFloat(string section, string key, float defaultValue)
        {
            return Config.GetFloat(section, key, defaultValue);
        }

        public static string GetString(string section, string key, string defaultValue)
        {
            return Config.GetString(section, key, defaultValue);
        }

        public static void SetFloat(string section, string key, float value)
        {
            Config.SetFloat(section, key, value);
            changed = true;
        }

        public static void SetString(string section, string key, string value)
        {
            Config.SetString(section, key, value);
            changed = true;
        }

        /// <summary>Takes the value of one key from other settings, such as the defaults.</summary>
        public static void CopyFrom(IniFile source, string section, string key)
        {
            string value = source.GetString(section, key);
            if (value != null)
            {
                Config.SetString(section, key, value);
                changed = true;
            }
        }

        /// <summary>Writes the settings to their file, when changed or when forced.</summary>
        public static void Save(bool force)
        {
            if (changed || force)
            {
                Config.WriteTo(FilePath);
                changed = false;
            }
        }
    }
}
