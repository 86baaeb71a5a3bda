/*
 * Tells the game when a scene has loaded and set itself up: a frame after the engine loads it,
 * once the scene's objects have started.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader
{
    public event Action SceneLoaded;

    public SceneLoader()
    {
        SceneManager.sceneLoaded += (scene, mode) => Game.Coroutines.StartCoroutine(RaiseAfterSetUp());
    }

    private IEnumerator RaiseAfterSetUp()
    {
        yield return null;
        SceneLoaded?.Invoke();
    }
}
