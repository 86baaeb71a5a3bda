// Stand-in for UnityEngine.Assertions (Unity engine, not available here).
using System;

namespace UnityEngine.Assertions;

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
        Debug.Assert(false, m + (user != null ? " " + user : ""));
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
}
