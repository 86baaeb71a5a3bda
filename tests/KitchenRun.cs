using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the program does, on a clean engine, and runs its frames; the kitchen's
/// first tip is closed as the program closes it.
/// </summary>
public static class KitchenRun
{
    public static void Start()
    {
        Engine.Reset();
        Engine.RethrowExceptions = true;
        Scenes.Register();
        SceneManager.LoadScene(Scenes.Boot);
        for (int frame = 0; frame < 10 && Game.CurrentGameService == null; frame++)
        {
            Engine.Step(0.1f);
            Program.PlayFromMenu();
        }

        Engine.Step(0.1f);
        Program.ConfirmOpenWindows();
    }

    public static StandardTimeManager Clock => Game.CurrentClassicGameService.StandardTime;

    /// <summary>Presses the key for a frame and lets it go the next.</summary>
    public static void Press(KeyCode key)
    {
        UnityEngine.Input.SetKey(key, true);
        Engine.Step(0.1f);
        UnityEngine.Input.SetKey(key, false);
        Engine.Step(0.1f);
    }

    /// <summary>Turns the player's view onto the named thing and lets its hover settle.</summary>
    public static void LookAt(string name)
    {
        Transform camera = Camera.main.transform;
        camera.rotation = Quaternion.LookRotation(UnityEngine.Object.FindObjectsOfType<Transform>(true).First(x => x.name == name).position - camera.position);
        Run(6);
    }

    /// <summary>The player stands a step in front of the thing, facing it, and its hover settles.</summary>
    public static void LookAt(Component target)
    {
        Transform camera = Camera.main.transform;
        camera.position = target.transform.position + new Vector3(0f, 0f, -1f);
        camera.rotation = Quaternion.identity;
        Run(6);
    }

    /// <summary>Runs the given number of frames.</summary>
    public static void Run(int frames)
    {
        for (int frame = 0; frame < frames; frame++)
        {
            Engine.Step(0.1f);
        }
    }

    /// <summary>Runs frames until the condition holds, confirming end-of-day windows when asked.</summary>
    public static void RunUntil(Func<bool> condition, bool confirmWindows = true, int maxFrames = 20000)
    {
        for (int frame = 0; frame < maxFrames && !condition(); frame++)
        {
            Engine.Step(0.1f);
            if (confirmWindows)
            {
                Program.ConfirmOpenWindows();
            }
        }

        Assert.True(condition(), "the condition was not reached");
    }
}
