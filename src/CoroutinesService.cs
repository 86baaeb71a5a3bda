/*
 * Runs the game's coroutines on an object that outlives any one scene.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Each Start method returns the Coroutine so a caller can stop it; the action runs once, on this
/// component, so a wait ends early if this object is disabled or destroyed.
/// </summary>
public class CoroutinesService : MonoBehaviour
{
    public Coroutine StartWaitForSeconds(Action action, float seconds)
    {
        return StartCoroutine(WaitForSeconds(seconds, action));
    }

    public Coroutine StartWaitForSecondsRealtime(Action action, float seconds)
    {
        // Real time ignores Time.timeScale, so this still fires while the game is paused at a
        // scale of 0.
        return StartCoroutine(WaitForSecondsRealtime(seconds, action));
    }

    private static IEnumerator WaitForSecondsRealtime(float seconds, Action action)
    {
        yield return new WaitForSecondsRealtime(seconds);
        action();
    }

    /// <summary>Runs the action on the first frame the predicate holds.</summary>
    public Coroutine StartWaitForPredicate(Func<bool> predicate, Action action)
    {
        return StartCoroutine(WaitForPredicate(predicate, action));
    }

    private static IEnumerator WaitForPredicate(Func<bool> predicate, Action action)
    {
        // WaitUntil checks the predicate once per frame.
        yield return new WaitUntil(predicate);
        action();
    }

    public Coroutine StartWaitForEndOfFrame(Action action)
    {
        return StartCoroutine(WaitForEndOfFrame(action));
    }

    private static IEnumerator WaitForEndOfFrame(Action action)
    {
        yield return new WaitForEndOfFrame();
        action();
    }

    public Coroutine StartWaitForNextFrame(Action action)
    {
        return StartWaitForFrames(1, action);
    }

    public Coroutine StartWaitForFrames(int frames, Action action)
    {
        return StartCoroutine(WaitForFrames(frames, action));
    }

    private static IEnumerator WaitForFrames(int frames, Action action)
    {
        // With zero or fewer frames the loop is skipped and the action runs at once, before
        // StartCoroutine returns.
        for (int i = 0; i < frames; i++)
        {
            yield return null;
        }

        action();
    }

    /// <summary>Runs the action once the predicate holds, checking it every interval (in seconds).</summary>
    public Coroutine StartWaitForPredicate(Func<bool> predicate, Action action, float interval)
    {
        return StartCoroutine(WaitForPredicate(predicate, action, interval));
    }

    private static IEnumerator WaitForPredicate(Func<bool> predicate, Action action, float interval)
    {
        // The predicate is checked first, so if it already holds the action runs at once;
        // otherwise it is checked again after each interval.
        while (!predicate())
        {
            yield return new WaitForSeconds(interval);
        }

        action();
    }

    private static IEnumerator WaitForSeconds(float seconds, Action action)
    {
        // Scaled time, so this wait stalls while Time.timeScale is 0.
        yield return new WaitForSeconds(seconds);
        action();
    }
}
