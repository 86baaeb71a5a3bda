// Stand-in for UnityEngine's Debug, LogType and Assertions (Unity engine, not available here).
using System;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        // Raised for every message; the host may subscribe (text, stack trace or empty, type).
        public static event Action<string, string, LogType> logged;
        // When false, messages are only raised through `logged`, not written to the console.
        public static bool WriteToConsole { get; set; } = true;
        public static bool isDebugBuild => true;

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
        public static void Log(object message, Object context) => Write(LogType.Log, message);
        public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
        public static void LogFormat(Object context, string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
        public static void LogWarning(object message) => Write(LogType.Warning, message);
        public static void LogWarning(object message, Object context) => Write(LogType.Warning, message);
        public static void LogWarningFormat(string format, params object[] args) => Write(LogType.Warning, string.Format(format, args));
        public static void LogWarningFormat(Object context, string format, params object[] args) => Write(LogType.Warning, string.Format(format, args));
        public static void LogError(object message) => Write(LogType.Error, message);
        public static void LogError(object message, Object context) => Write(LogType.Error, message);
        public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, string.Format(format, args));
        public static void LogErrorFormat(Object context, string format, params object[] args) => Write(LogType.Error, string.Format(format, args));
        public static void LogException(Exception e) => Write(LogType.Exception, e?.ToString() ?? "null exception", e);
        public static void LogException(Exception e, Object context) => LogException(e);
        public static void LogAssertion(object message) => Write(LogType.Assert, message);
        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message); }
        public static void Assert(bool condition, string message) { if (!condition) Write(LogType.Assert, message); }
        public static void Assert(bool condition, object message, Object context) { if (!condition) Write(LogType.Assert, message); }
        public static void Break() { }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f, bool depthTest = true) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f, bool depthTest = true) { }
    }
}

namespace UnityEngine.Assertions
{
    public class AssertionException : Exception
    {
        public AssertionException(string message, string userMessage) : base(userMessage == null ? message : message + "\n" + userMessage) { }
    }

    public static class Assert
    {
        public static bool raiseExceptions = true;
        static void Fail(string m, string user)
        {
            if (raiseExceptions) throw new AssertionException(m, user);
            Debug.LogAssertion(m + (user != null ? " " + user : ""));
        }
        public static void IsTrue(bool c, string message = null) { if (!c) Fail("Value was False", message); }
        public static void IsFalse(bool c, string message = null) { if (c) Fail("Value was True", message); }
        public static void IsNull<T>(T value, string message = null) where T : class
        {
            if (value is Object o ? o != null : value != null) Fail("Value was not Null", message);
        }
        public static void IsNotNull<T>(T value, string message = null) where T : class
        {
            if (value is Object o ? o == null : value == null) Fail("Value was Null", message);
        }
        public static void AreEqual<T>(T expected, T actual, string message = null)
        {
            if (!Equals(expected, actual)) Fail($"Values are not equal. Expected: {expected} == {actual}", message);
        }
        public static void AreNotEqual<T>(T expected, T actual, string message = null)
        {
            if (Equals(expected, actual)) Fail($"Values are equal. Expected: {expected} != {actual}", message);
        }
    }
}
