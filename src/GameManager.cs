/*
 * Holds the game's mode and pause state and starts a kitchen by loading its scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : Singleton<GameManager>
{
    public GameState GameState = GameState.Menu;

    public Configurations configurations;

    public static bool Paused { get; private set; }

    public bool IsMenu => GameState == GameState.Menu;

    /// <summary>Whether a kitchen is being played.</summary>
    public static bool DuringGame => Me != null && !Me.IsMenu;

    private float timeScaleBeforePause = 1f;

    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
    }

    public void StartBaseCareer(string kitchenId, int levelStart = 0, int difficulty = -1, bool startTutorial = false, bool fadeOut = true, bool newGame = true)
    {
        GameState = GameState.Career;
        SceneManager.LoadScene(kitchenId);
    }

    public void PauseTime()
    {
        if (Paused)
        {
            return;
        }

        Paused = true;
        timeScaleBeforePause = Time.timeScale;
        Time.timeScale = 0f;
    }

    public void UnpauseTime()
    {
        if (!Paused)
        {
            return;
        }

        Paused = false;
        Time.timeScale = timeScaleBeforePause;
    }
}
