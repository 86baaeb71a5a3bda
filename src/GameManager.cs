/*
 * Holds the game's mode and pause state and starts a kitchen by loading its scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class GameManager : Singleton<GameManager>
{
    public GameState GameState = GameState.Menu;

    public Configurations configurations;

    /// <summary>The main menu's scene.</summary>
    public const string MenuScene = "Menu";

    public static bool Paused { get; private set; }

    /// <summary>The game content (base game and owned add-ons) whose recipes are played.</summary>
    public List<string> CurrentContentIDs = new List<string> { "base" };

    public bool IsMenu => GameState == GameState.Menu;

    public bool IsSandboxMode => GameState.HasFlag(GameState.Sandbox);

    /// <summary>Whether a kitchen is being played.</summary>
    public static bool DuringGame => Me != null && !Me.IsMenu;

    private float timeScaleBeforePause = 1f;

    /// <summary>Whether the started game was set in the menu to play its tutorial, for the kitchen to read.</summary>
    public bool TutorialActive { get; private set; }
    /// <summary>Raised once a loaded scene has started (its objects ran Start).</summary>
    public event Action OnLoadSceneComplete;

    /// <summary>A new game manager starts with time running.</summary>
    protected override void Awake()
    {
        base.Awake();
        Paused = false;
        DontDestroyOnLoad(gameObject);
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (!IsMenu)
        {
            StartCoroutine(RaiseLoadSceneComplete());
        }
    }

    /// <summary>Waits a frame, so the scene's objects have started and hooked the event.</summary>
    private IEnumerator RaiseLoadSceneComplete()
    {
        yield return null;
        OnLoadSceneComplete?.Invoke();
    }

    public void StartBaseCareer(string kitchenId, int levelStart = 0, int difficulty = -1, bool startTutorial = false, bool fadeOut = true, bool newGame = true)
    {
        TutorialActive = startTutorial;
        StartGame(GameState.Career, kitchenId);
    }

    public void StartFoodNetwork(string kitchenId, int timeInMinutes, int starsTarget, bool useClassicRecipes, bool tutorial, bool fadeOut)
    {
        TutorialActive = tutorial;
        StartGame(GameState.FoodNetwork, kitchenId);
    }

    public void StartChristmasDinner(string kitchenId, ChristmasDinnerData data, bool fadeOut)
    {
        TutorialActive = data.withTutorial;
        StartGame(GameState.ChristmasDinner, kitchenId);
    }

    public void StartBaking(string kitchenId, bool tutorialActive, bool fadeOut)
    {
        TutorialActive = tutorialActive;
        StartGame(GameState.Baking, kitchenId);
    }

    public void StartPizza(string kitchenId, bool tutorialActive, bool fadeOut)
    {
        TutorialActive = tutorialActive;
        StartGame(GameState.Pizza, kitchenId);
    }

    public void StartShelter(string kitchenId, bool tutorialActive, bool fastDeliveryActive, bool fadeOut, bool newGame)
    {
        TutorialActive = tutorialActive;
        StartGame(GameState.Shelter, kitchenId);
    }

    public void StartBaseSandbox(string kitchenId, Action onLoaded, bool fadeOut)
    {
        StartGame(GameState.Sandbox, kitchenId, onLoaded);
    }

    public void StartBakingSandbox(string kitchenId, Action onLoaded, bool fadeOut)
    {
        StartGame(GameState.BakingSandbox, kitchenId, onLoaded);
    }

    public void StartPizzaSandbox(string kitchenId, Action onLoaded, bool fadeOut)
    {
        StartGame(GameState.PizzaSandbox, kitchenId, onLoaded);
    }

    public void StartShelterSandbox(string kitchenId, bool fadeOut)
    {
        StartGame(GameState.ShelterSandbox, kitchenId);
    }

    /// <summary>Leaves the kitchen for the main menu.</summary>
    public void QuitToMenu(Action onComplete)
    {
        StartGame(GameState.Menu, MenuScene, onComplete);
    }

    /// <summary>Sets the mode and loads its scene; the callback runs once the scene has loaded.</summary>
    private void StartGame(GameState gameState, string sceneName, Action onLoaded = null)
    {
        GameState = gameState;
        if (onLoaded != null)
        {
            UnityAction<Scene, LoadSceneMode> loaded = null;
            loaded = (scene, mode) =>
            {
                SceneManager.sceneLoaded -= loaded;
                onLoaded();
            };
            SceneManager.sceneLoaded += loaded;
        }

        SceneManager.LoadScene(sceneName);
    }

    /// <summary>Puts the paused time scale back after something else changed it during the pause.</summary>
    public void PauseTimeScale()
    {
        Time.timeScale = 0f;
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
