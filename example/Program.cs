/*
 * The start: plays the engine's part. It loads the first scene, which opens the main menu; the
 * career's play button there starts the standard kitchen. It runs the frame loop through a whole day and its end-of-day windows (confirming each as
 * a player would) into the next day's start, printing the game's log, and exits.
 */
using CS.GUI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public const float FrameSeconds = 0.1f;

    public static int Main()
    {
        Scenes.Register();
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            Debug.Log($"Scene {scene.name} loaded");
            if (Singleton<EventsManager>.Me != null)
            {
                Singleton<EventsManager>.Me.EventInvoked += (name, menu) => Debug.Log($"Event {name} at {Game.CurrentClassicGameService.StandardTime.Day:HH:mm}");
            }
        };
        SceneManager.LoadScene(Scenes.Boot);

        // Two real hours of frames at most; a day of the first fame level takes eleven minutes.
        for (int frame = 0; frame < 72000; frame++)
        {
            Engine.Step(FrameSeconds);
            PlayFromMenu();
            ConfirmOpenWindows();

            if (PlayerStats.Me != null && PlayerStats.Me.currentDay.dayNum == 2 && Game.CurrentGameService.Time.timeRunning)
            {
                var time = Game.CurrentClassicGameService.StandardTime;
                Debug.Log($"Day {PlayerStats.Me.currentDay.dayNum} started at {time.Hour:D2}:{time.Minute:D2} ({time.GetCurrentDayTime})");
                return Engine.Exceptions.Count == 0 ? 0 : 1;
            }
        }

        Debug.LogError("The next day did not start.");
        return 1;
    }

    /// <summary>In the main menu, presses the play button of the game mode shown (the career).</summary>
    public static void PlayFromMenu()
    {
        if (GUIMenu.Me != null && GUIMenu.Me.GameModesUI.CurrentGameMode != null)
        {
            GUIMenu.Me.GameModesUI.CurrentGameMode.transform.Find("Play").GetComponent<Button>().onClick.Invoke();
        }
    }

    /// <summary>
    /// Answers every end-of-day window that waits for the player: confirms the summaries, picks the
    /// menu, unlocks the first recipe offered and goes on from the experience summary (its key);
    /// closes a tip.
    /// </summary>
    public static void ConfirmOpenWindows()
    {
        UnityEngine.Input.SetKey(KeyCode.F, false);
        if (GUIKitchen.Me == null)
        {
            return;
        }

        foreach (Button button in GUIKitchen.Me.GetComponentsInChildren<Button>())
        {
            if (button.name == "Confirm" || button.name == "PickMenu" || button.name == "Unlock" || button.name == "Close")
            {
                button.onClick.Invoke();
                break;
            }
        }

        CanvasGroup next = GUIKitchen.Me.GetComponentInChildren<GuiExperienceSummary>()?.transform.Find("Next").GetComponent<CanvasGroup>();
        if (next != null && next.interactable)
        {
            UnityEngine.Input.SetKey(KeyCode.F, true);
        }
    }
}
