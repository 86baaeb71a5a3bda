// Stand-in for UnityEngine's Time, Application, Screen, Cursor and related enums (Unity engine, not available here).
using System;
using System.IO;

namespace UnityEngine;

public static class Time
{
    internal static double s_Time, s_Unscaled, s_Realtime, s_LevelLoad;
    static float s_TimeScale = 1f;

    public static float time => (float)s_Time;
    public static float deltaTime { get; private set; }
    public static float unscaledTime => (float)s_Unscaled;
    public static float unscaledDeltaTime { get; private set; }
    public static float fixedDeltaTime { get; set; } = 0.02f;
    // Unity clamps deltaTime to this (default 1/3 s); here the default is no clamp, so Step(dt) advances exactly dt.
    public static float maximumDeltaTime { get; set; } = float.PositiveInfinity;
    public static int frameCount { get; private set; }
    public static float timeScale
    {
        get => s_TimeScale;
        set => s_TimeScale = value < 0f ? 0f : value;
    }

    internal static void Advance(float dt)
    {
        if (dt < 0f) dt = 0f;
        frameCount++;
        unscaledDeltaTime = dt;
        s_Unscaled += dt;
        s_Realtime += dt;
        deltaTime = Math.Min(dt, maximumDeltaTime) * s_TimeScale;
        s_Time += deltaTime;
    }
    internal static void MarkLevelLoad() => s_LevelLoad = s_Time;
    internal static void ResetState()
    {
        s_Time = s_Unscaled = s_Realtime = s_LevelLoad = 0;
        deltaTime = unscaledDeltaTime = 0f;
        frameCount = 0;
        s_TimeScale = 1f;
        fixedDeltaTime = 0.02f;
        maximumDeltaTime = float.PositiveInfinity;
    }
}
public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown }
public enum CursorLockMode { None, Locked, Confined }

public static class Application
{
    static string s_DataPath;
    public static bool isFocused { get; set; } = true;
    /// <summary>
    /// Stays English unless the host sets it; Unity reports the operating system's language and has
    /// no setter.
    /// </summary>
    public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
    public static int targetFrameRate { get; set; } = -1;
    public static bool HasQuit { get; private set; }
    public static string persistentDataPath
    {
        get
        {
            if (s_DataPath == null)
            {
                s_DataPath = DefaultPath;
                Directory.CreateDirectory(s_DataPath);
            }
            return s_DataPath;
        }
        set { s_DataPath = value; if (value != null) Directory.CreateDirectory(value); }
    }
    public static event Action quitting;
    public static void Quit() => Quit(0);
    public static void Quit(int exitCode)
    {
        if (HasQuit) return;
        HasQuit = true;
        Engine.ApplicationQuit();
        quitting?.Invoke();
    }
    /// <summary>
    /// Only logs the address; Unity opens it with the system's default handler.
    /// </summary>
    public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);
    internal static void ResetState()
    {
        HasQuit = false; isFocused = true; targetFrameRate = -1;
        // Empties the default temporary data folder (never one the host set).
        if (s_DataPath != null && s_DataPath == DefaultPath && Directory.Exists(s_DataPath))
        {
            foreach (var f in Directory.GetFiles(s_DataPath)) File.Delete(f);
            foreach (var d in Directory.GetDirectories(s_DataPath)) Directory.Delete(d, true);
        }
    }
    static string DefaultPath => Path.Combine(Path.GetTempPath(), "unity-standin-" + Environment.ProcessId);
}

public static class Screen
{
    /// <summary>
    /// Fixed at 1920x1080 unless the host sets them; in Unity they report the real window size and
    /// have no public setter.
    /// </summary>
    public static int width { get; set; } = 1920;
    public static int height { get; set; } = 1080;
    public static bool fullScreen { get; set; } = true;
    internal static void ResetState() { width = 1920; height = 1080; fullScreen = true; }
}

public static class Cursor
{
    public static bool visible { get; set; } = true;
    public static CursorLockMode lockState { get; set; }
}
