// Stand-in for UnityEngine's Debug and LogType (Unity engine, not available here): messages go to the console and to Debug.logged.
using System;

namespace UnityEngine;

public enum LogType { Error, Assert, Warning, Log, Exception }

public static class Debug
{
    // Raised for every message; the host may subscribe (text, stack trace or empty, type).
    public static event Action<string, string, LogType> logged;
    // When false, messages are only raised through `logged`, not written to the console.
    public static bool WriteToConsole { get; set; } = true;

    static void Write(LogType type, object message, Exception e = null)
    {
        string text = message?.ToString() ?? "Null";
        if (WriteToConsole)
        {
            string prefix = type switch { LogType.Warning => "[Warning] ", LogType.Error => "[Error] ", LogType.Assert => "[Assert] ", LogType.Exception => "[Exception] ", _ => "" };
            Console.WriteLine(prefix + text);
        }
        logged?.Invoke(text, e?.StackTrace ?? "", type);
    }
    public static void Log(object message) => Write(LogType.Log, message);
    public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
    public static void LogWarning(object message) => Write(LogType.Warning, message);
    public static void LogError(object message) => Write(LogType.Error, message);
    public static void LogError(object message, Object context) => Write(LogType.Error, message);
    public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, string.Format(format, args));
    public static void LogException(Exception e) => Write(LogType.Exception, e?.ToString() ?? "null exception", e);
}
