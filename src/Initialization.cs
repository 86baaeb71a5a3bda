/*
 * Starts the game's systems that need setting up before the first scene runs; the boot scene
 * holds it.
 */
using System;
using UnityEngine;

public class Initialization : MonoBehaviour
{
    /// <summary>A system that sets itself up and then calls back.</summary>
    public interface IInitializable
    {
    }

    private void Awake()
    {
        Game.Input.Initialize(() => Debug.Log("Input initialized"));
    }
}
