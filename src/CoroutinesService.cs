/*
 * Runs the game's coroutines on an object that outlives any one scene.
 */
using System;
using System.Collections;
using UnityEngine;

public class CoroutinesService : MonoBehaviour
{
    public Coroutine StartWaitForSeconds(float seconds, Action action)
    {
        return StartCoroutine(WaitForSeconds(seconds, action));
    }

    private static IEnumerator WaitForSeconds(float seconds, Action action)
    {
        yield return new WaitForSeconds(seconds);
        action();
    }
}
