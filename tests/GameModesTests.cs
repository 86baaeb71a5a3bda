/*
 * Drives the main menu's game-mode window after booting the game with OpenMenu. Pick clicks a
 * mode's list button. Press clicks a child button and steps twice so screen changes settle. Shown
 * tells whether a mode's panel content is visible. Each test checks what the menu shows, or which
 * GameState and tutorial setting Play starts, with add-on ownership granted through
 * GamingPlatformManager.OwnedAddOnsForTests.
 */
using BC.GamingPlatforms;
using CS.GUI;
using CS.GUI.GameModes;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameModesTests
{
    /// <summary>Starts the game and stays in the main menu's game modes.</summary>
    private static GUIGameModesWindow OpenMenu()
    {
        Engine.Reset();
        Engine.RethrowExceptions = true;
        Scenes.Register();
        SceneManager.LoadScene(Scenes.Boot);
        // The boot gets at most ten frames and asserts nothing; a menu with no current mode shows
        // up in the caller's own asserts.
        for (int frame = 0; frame < 10 && GUIMenu.Me?.GameModesUI.CurrentGameMode == null; frame++)
        {
            Engine.Step(0.1f);
        }

        return GUIMenu.Me.GameModesUI;
    }

    /// <summary>
    /// Find returns null for a missing child, and GetComponent on it then throws.
    /// </summary>
    private static T Mode<T>(GUIGameModesWindow window, string name) where T : GUIGameMode => window.transform.Find(name).GetComponent<T>();

    /// <summary>Clicks the mode's button in the list, as a player picks a mode.</summary>
    private static void Pick(GUIGameMode mode)
    {
        mode.SelectionButton.GetComponent<Button>().onClick.Invoke();
        Engine.Step(0.1f);
    }

    private static void Press(Component parent, string path)
    {
        parent.transform.Find(path).GetComponent<Button>().onClick.Invoke();
        Engine.Step(0.1f);
        Engine.Step(0.1f);
    }

    private static bool Shown(GUIGameMode mode) => mode.transform.Find("Content").gameObject.activeSelf;

    /// <summary>
    /// The kitchen counts as running once a game service exists and its time runs, within 50
    /// frames.
    /// </summary>
    private static void RunsAKitchen() => KitchenRun.RunUntil(() => Game.CurrentGameService != null && Game.CurrentGameService.Time.timeRunning, maxFrames: 50);

    [Fact]
    public void TheMenuListsEveryModeAndTheScreensItOpensReturnToTheSameMode()
    {
        GUIGameModesWindow window = OpenMenu();
        var career = Mode<GUIGameMode>(window, "Career");
        Transform buttons = window.transform.Find("Buttons");
        // The list holds ten mode buttons, and the career mode is current and shown on opening.
        Assert.Equal(10, buttons.childCount);
        Assert.Same(buttons, career.SelectionButton.transform.parent);
        Assert.Same(career, window.CurrentGameMode);
        Assert.True(Shown(career));

        // Each of these modes opens a screen of the same name next to the window; Back must bring
        // the same mode back with its list button selected.
        foreach (string name in new[] { "CookSchool", "Leaderboards", "Superhot" })
        {
            GUIGameMode mode = Mode<GUIGameMode>(window, name);
            Pick(mode);
            Assert.Same(mode, window.CurrentGameMode);
            Assert.False(Shown(career));

            Press(mode, "Play");
            GUISingleInitWindow screen = window.transform.parent.Find(name).GetComponent<GUISingleInitWindow>();
            Assert.False(window.gameObject.activeSelf);
            Assert.True(screen.gameObject.activeSelf);
            // Opening a screen clears the event system's selection.
            Assert.Null(EventSystem.current.currentSelectedGameObject);

            Press(screen, "Back");
            Assert.False(screen.gameObject.activeSelf);
            Assert.True(window.gameObject.activeSelf);
            Assert.Same(mode, window.CurrentGameMode);
            Assert.True(Shown(mode));
            Assert.Same(mode.SelectionButton.gameObject, EventSystem.current.currentSelectedGameObject);
        }

        // Escape leaves the mode window for the main menu with the system cursor visible, and its
        // Play returns to the mode window.
        KitchenRun.Press(KeyCode.Escape);
        GUIMainMenu mainMenu = GUIMenu.Me.MainMenuUI;
        Assert.False(window.gameObject.activeSelf);
        Assert.True(mainMenu.gameObject.activeSelf);
        Assert.True(Cursor.visible);
        Press(mainMenu, "Play");
        Assert.False(mainMenu.gameObject.activeSelf);
        Assert.True(window.gameObject.activeSelf);

        Pick(career);
        Press(career, "Play");
        Assert.False(window.gameObject.activeSelf);
        Assert.Equal(GameState.Career, GameManager.Me.GameState);
        Assert.NotNull(GUIKitchen.Me);
    }

    [Fact]
    public void APanelShowsItsBannerDescriptionAndSettingsAndKeepsThemBetweenVisits()
    {
        // The finally block restores English so later tests read English assets.
        Application.systemLanguage = SystemLanguage.German;
        try
        {
            GUIGameModesWindow window = OpenMenu();
            var career = Mode<GUIGameMode>(window, "Career");
            // Career's banner takes a language suffix while the leaderboards banner below does
            // not; the description text is its untranslated key.
            Assert.Equal("banner_Career_German", career.transform.Find("Banner").GetComponent<Image>().sprite.name);
            Assert.Equal("gamemode_career_desc", career.transform.Find("Description/Text").GetComponent<TMPro.TMP_Text>().text);

            var leaderboards = Mode<GUILeaderboardsGameMode>(window, "Leaderboards");
            Pick(leaderboards);
            Assert.Equal("banner_Leaderboards", leaderboards.transform.Find("Banner").GetComponent<Image>().sprite.name);
            Selectable tutorial = leaderboards.transform.Find("Tutorial").GetComponent<Selectable>();
            Selectable perks = leaderboards.transform.Find("Perks").GetComponent<Selectable>();
            Selectable play = leaderboards.transform.Find("Play").GetComponent<Selectable>();
            Assert.Equal(Navigation.Mode.Explicit, perks.navigation.mode);
            Assert.Same(tutorial, perks.navigation.selectOnUp);
            Assert.Same(play, perks.navigation.selectOnDown);
            // The tutorial row has no up neighbour.
            Assert.Null(tutorial.navigation.selectOnUp);

            Press(leaderboards, "Perks/Next");
            Pick(career);
            // Perks/Next leaves the stored perks choice at 0.
            Assert.Equal(0, PlayerPrefs.GetInt(GUILeaderboardsGameMode.perksSelectionPrefID));
            PlayerPrefs.SetInt(GUILeaderboardsGameMode.perksSelectionPrefID, 1);
            Pick(leaderboards);
            // The panel reads the stored choice again on each visit, so 1 written directly shows
            // as On.
            Assert.Equal(1, ((GUISettingsArrows)perks).Value);
            Assert.Equal("On", perks.transform.Find("Value").GetComponent<Text>().text);

            Press(leaderboards, "Play");
            Assert.True(window.LeaderboardsUI.gameObject.activeSelf);
        }
        finally
        {
            Application.systemLanguage = SystemLanguage.English;
        }
    }

    [Fact]
    public void AnAddOnModeSellsItselfUntilOwnedAndThenStartsWithItsTutorialChoice()
    {
        // Each add-on is checked from a fresh boot, with ownership granted partway through the
        // loop.
        foreach (var (name, dlc, state) in new[] { ("Baking", "cakescookies", GameState.Baking), ("Pizza", "pizza", GameState.Pizza), ("Shelter", "shelter", GameState.Shelter) })
        {
            GUIGameModesWindow window = OpenMenu();
            var mode = Mode<GUIDLCGameMode>(window, name);
            Pick(mode);
            var tutorial = mode.GetComponentInChildren<GUISettingsArrows>(true);
            Assert.Equal("boxofstuff_buy", mode.transform.Find("Play/Label").GetComponent<Text>().text);
            // Before ownership only the shelter's tutorial choice can be changed.
            Assert.Equal(state == GameState.Shelter, tutorial.interactable);
            Press(mode, "Play");
            Assert.True(window.gameObject.activeSelf);
            // An unowned mode's Play offers the purchase and leaves the game in the menu.
            Assert.Equal(GameState.Menu, GameManager.Me.GameState);

            GamingPlatformManager.OwnedAddOnsForTests.Add(dlc);
            // Picking another mode and back refreshes the panel with the add-on owned.
            Pick(Mode<GUIGameMode>(window, "Career"));
            Pick(mode);
            Assert.Equal("play", mode.transform.Find("Play/Label").GetComponent<Text>().text);
            Assert.True(tutorial.interactable);
            Assert.Equal(1, tutorial.Value);
            // The choice starts at 1, and one step back turns the tutorial off for the started
            // game.
            tutorial.Previous();
            Press(mode, "Play");
            Assert.False(window.gameObject.activeSelf);
            Assert.Equal(state, GameManager.Me.GameState);
            Assert.False(GameManager.Me.TutorialActive);
        }
    }

    [Fact]
    public void TheShelterTutorialChoiceShowsOnlyOnceItsTutorialIsDone()
    {
        GUIGameModesWindow window = OpenMenu();
        var shelter = Mode<GUIShelterGameMode>(window, "Shelter");
        Pick(shelter);
        Assert.False(shelter.transform.Find("TutorialRow").gameObject.activeSelf);

        // The flag is read each time the panel is picked, so the row appears on the next visit.
        PlayerPrefs.SetInt("ShelterTutorialCompleted", 1);
        Pick(Mode<GUIGameMode>(window, "Career"));
        Pick(shelter);
        Assert.True(shelter.transform.Find("TutorialRow").gameObject.activeSelf);
    }

    [Fact]
    public void TheSandboxChecksEachAddOnKitchenShowsItsExtraSettingsAndStartsTheChosenKitchen()
    {
        GUIGameModesWindow window = OpenMenu();
        var sandbox = Mode<GUISandboxGameMode>(window, "Sandbox");
        Pick(sandbox);
        Text playLabel = sandbox.transform.Find("Play/Label").GetComponent<Text>();
        GameObject extra = sandbox.transform.Find("ExtraSettings").gameObject;
        Assert.Equal(Scenes.Kitchen, sandbox.SelectedKitchenId);
        Assert.Equal("play", playLabel.text);

        // Kitchens cycle from the base kitchen to baking, then to pizza, each label reflecting
        // ownership.
        Press(sandbox, "KitchenSelection/Arrows/Next");
        Assert.Equal("BakingKitchen", sandbox.SelectedKitchenId);
        Assert.Equal("boxofstuff_buy", playLabel.text);
        Assert.False(extra.activeSelf);

        Press(sandbox, "KitchenSelection/Arrows/Next");
        Assert.Equal("pizza", sandbox.DlcID);
        Assert.True(extra.activeSelf);
        Assert.Equal("sandbox_oven_setup", extra.transform.Find("Setting0/Name").GetComponent<Text>().text);
        // The pizza kitchen has one extra setting, stored in PlayerPrefs under the add-on and
        // setting name.
        Assert.False(extra.transform.Find("Setting1").gameObject.activeSelf);
        Press(extra.transform, "Setting0/Next");
        Assert.Equal(0, PlayerPrefs.GetInt("pizza_sandbox_oven_setupPref"));

        Pick(Mode<GUIGameMode>(window, "Career"));
        Pick(sandbox);
        // The chosen kitchen and its extra setting stay when the panel is visited again.
        Assert.Equal("PizzaKitchen", sandbox.SelectedKitchenId);
        Assert.Equal("boxofstuff_buy", playLabel.text);
        Assert.Equal(0, extra.GetComponentInChildren<GUISettingsArrowsCustomizable>(false).Value);

        GamingPlatformManager.OwnedAddOnsForTests.Add("pizza");
        // Stepping away and back refreshes the Play label after ownership is granted.
        Press(sandbox, "KitchenSelection/Arrows/Previous");
        Press(sandbox, "KitchenSelection/Arrows/Next");
        Press(sandbox, "Play");
        Assert.Equal(GameState.PizzaSandbox, GameManager.Me.GameState);

        // After a new boot, Play starts the base kitchen's sandbox.
        window = OpenMenu();
        sandbox = Mode<GUISandboxGameMode>(window, "Sandbox");
        Pick(sandbox);
        Press(sandbox, "Play");
        Assert.Equal(GameState.Sandbox, GameManager.Me.GameState);
        Assert.NotNull(GUIKitchen.Me);
    }

    [Fact]
    public void FoodNetworkAndChristmasDinnerStartAKitchenWithTheTutorialChosen()
    {
        GUIGameModesWindow window = OpenMenu();
        // Ownership is granted before Food Network is picked, so its Play starts a game.
        GamingPlatformManager.OwnedAddOnsForTests.Add("dlc1");
        var foodNetwork = Mode<GUIFoodNetworkGameMode>(window, "FoodNetwork");
        Pick(foodNetwork);
        Assert.Equal(4f, foodNetwork.transform.Find("Time").GetComponent<Slider>().value);
        Assert.Equal("Food Network & Base kitchen", foodNetwork.transform.Find("Recipes/Value").GetComponent<Text>().text);
        Press(foodNetwork, "Play");
        Assert.Equal(GameState.FoodNetwork, GameManager.Me.GameState);
        // With the default choice, Food Network starts with the tutorial on.
        Assert.True(GameManager.Me.TutorialActive);
        RunsAKitchen();

        window = OpenMenu();
        var christmas = Mode<GUIChristmasDinnerGameMode>(window, "ChristmasDinner");
        Pick(christmas);
        Assert.Equal(6f, christmas.transform.Find("Cardboards").GetComponent<Slider>().value);
        // The default game time of 30 shows in the slider's steps of five.
        Assert.Equal(6f, christmas.transform.Find("GameTime").GetComponent<Slider>().value);
        // Tutorial/Next turns the tutorial off before Christmas dinner starts.
        Press(christmas, "Tutorial/Next");
        Press(christmas, "Play");
        Assert.Equal((GameState.ChristmasDinner, false), (GameManager.Me.GameState, GameManager.Me.TutorialActive));
        RunsAKitchen();
    }
}
