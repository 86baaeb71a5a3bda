/*
 * The game's static hub: the registered services, the running game mode's service, the kitchen's
 * services, coroutines, saving and the configurations.
 */
using Shelter;
using UnityEngine;

/// <summary>
/// Game holds one shared instance of each manager for the whole run, and the typed properties below
/// read the registry anew on each access instead of caching.
/// </summary>
public static class Game
{
    private static CoroutinesService coroutines;

    public static GameServices Services { get; } = new GameServices();

    /// <summary>
    /// The result is the first registered GameService or subclass, so the three casts below return
    /// null whenever a different mode's service is the one running.
    /// </summary>
    public static GameService CurrentGameService => Services.GetService<GameService>();

    public static ClassicGameService CurrentClassicGameService => CurrentGameService as ClassicGameService;

    public static ShelterGameService CurrentShelterGameService => CurrentGameService as ShelterGameService;

    public static BakingService CurrentBakingGameService => CurrentGameService as BakingService;

    public static KitchenServicesComponent KitchenServices => Services.GetService<KitchenServicesComponent>();

    /// <summary>
    /// This reads GameManager.Me on each call, so it needs a live game manager.
    /// </summary>
    public static Configurations Configurations => GameManager.Me.configurations;

    public static SaveLoadManager SaveLoadManager { get; } = new SaveLoadManager();

    public static Saves Saves { get; } = new Saves();

    public static AssetBundles AssetBundles { get; } = new AssetBundles();

    public static UIFacade UIFacade { get; } = new UIFacade();

    public static InputManager Input { get; } = new InputManager();

    public static SceneLoader SceneLoader { get; } = new SceneLoader();

    /// <summary>Runs coroutines that outlive any one scene.</summary>
    public static CoroutinesService Coroutines
    {
        get
        {
            // The comparison uses Unity's null check, so a destroyed service counts as missing.
            // The first use creates it, and DontDestroyOnLoad keeps it through scene loads, so
            // delayed calls such as EventsManager's timed events still run.
            if (coroutines == null)
            {
                coroutines = new GameObject("Coroutines").AddComponent<CoroutinesService>();
                Object.DontDestroyOnLoad(coroutines.gameObject);
            }

            return coroutines;
        }
    }
}
