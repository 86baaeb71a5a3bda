/*
 * Drives the input manager every frame from an object kept across scenes.
 */
using System;
using UnityEngine;

public class InputManagerUpdater : MonoBehaviour
{
    private Action update;

    public void Initialize(Action update)
    {
        this.update = update;
    }

    private void Update()
    {
        update?.Invoke();
    }
}
