/*
 * Plays the shelter game mode from boot through its handbook and day loop. It covers the recipes
 * page's layout, sorting, search, details and single pin, and the tutorials page. It also covers
 * quests, faction orders and perks, hovers for the booster and an unassigned dish, the end-of-day
 * popup's fade, and plant pot markers that follow a booster. Every test begins with
 * StartShelterAndOpenHandbook. H toggles the handbook and PageDown moves to its next page. Names
 * reads the Name text of active children only, so switched-off pooled elements never appear in the
 * lists compared.
 */
using System.Collections.Generic;
using System.Linq;
using BC.GamingPlatforms;
using CS.GUI;
using CS.GUI.GameModes;
using Shelter;
using Shelter.Farm;
using Shelter.GUI;
using Shelter.GUI.Handbook;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static KitchenRun;

public class ShelterTests
{
    /// <summary>
    /// Boots the game and plays the shelter mode from the main menu's panel, its tutorial on as for
    /// a new player, past the purchase check (the add-on owned, as only tests may), then opens the
    /// handbook.
    /// </summary>
    private static GUIHandbook StartShelterAndOpenHandbook()
    {
        // Engine state left by an earlier test is reset before the boot scene loads.
        Engine.Reset();
        Engine.RethrowExceptions = true;
        Scenes.Register();
        GamingPlatformManager.OwnedAddOnsForTests.Add("shelter");
        SceneManager.LoadScene(Scenes.Boot);
        // Stops as soon as the menu has a current game mode, or after 10 frames; the ?. covers
        // frames before the menu exists.
        for (int frame = 0; frame < 10 && GUIMenu.Me?.GameModesUI.CurrentGameMode == null; frame++)
        {
            Engine.Step(0.1f);
        }

        var mode = GUIMenu.Me.GameModesUI.transform.Find("Shelter").GetComponent<GUIGameMode>();
        mode.SelectionButton.GetComponent<Button>().onClick.Invoke();
        // Frames after selecting and after Play let the menu and then the level react before the
        // next input.
        Run(1);
        Click(mode, "Play");
        Run(2);
        Press(KeyCode.H);
        Assert.True(GUIHandbook.Me.IsOpen);
        return GUIHandbook.Me;
    }

    /// <summary>Presses and releases a key over two frames, as a player does.</summary>
    private static void Press(KeyCode key, int times = 1)
    {
        for (int i = 0; i < times; i++)
        {
            // Called through the class name: a bare Press here would resolve to this method and
            // recurse.
            KitchenRun.Press(key);
        }
    }

    /// <summary>The player faces the thing from a step away and clicks it.</summary>
    private static void ClickOn(Component target)
    {
        // One unit behind the target on z with identity rotation, so the camera looks along +z
        // straight at it.
        Camera.main.transform.position = target.transform.position + new Vector3(0f, 0f, -1f);
        Camera.main.transform.rotation = Quaternion.identity;
        // One frame so the click is taken from the moved camera.
        Run(1);
        Press(KeyCode.Mouse0);
    }

    private static T Find<T>(Component parent, string path) where T : Component => parent.transform.Find(path).GetComponent<T>();

    private static void Click(Component parent, string path) => Find<Button>(parent, path).onClick.Invoke();

    private static List<string> Names(Transform parent) =>
        Enumerable.Range(0, parent.childCount).Select(parent.GetChild).Where(c => c.gameObject.activeSelf).Select(c => c.Find("Name").GetComponent<TMP_Text>().text).ToList();

    [Fact]
    public void HandbookRecipesLayOutSortSearchAndShowTheDetailsWithTheSinglePin()
    {
        GUIHandbook handbook = StartShelterAndOpenHandbook();
        var view = (GUIHandbookRecipesView)handbook.ActiveView;
        Transform left = view.transform.Find("Grid/LeftContent/LeftGrid");
        Transform right = view.transform.Find("Grid/Right/Content/RightGrid");

        // Known recipes first, by radiation from highest (the default order), then the locked ones.
        Assert.Equal(new[] { "Glowing goulash", "Mutant stew", "Bunker bread" }, Names(left));
        // The two locked recipes sit in the right grid.
        Assert.Equal(2, right.childCount);
        // Locked tiles show no pin, as a tile without one does.
        Assert.All(right.GetComponentsInChildren<GUIHandbookRecipesGridElement>(), e => Assert.False(e.IsUnlocked || e.transform.Find("PinnedMark").gameObject.activeSelf || e.transform.Find("Unpin").gameObject.activeSelf));
        Assert.Equal("5", Find<TMP_Text>(left.GetChild(0), "Radiation").text);

        Click(view, "SortNameAscending");
        Assert.Equal(new[] { "Bunker bread", "Glowing goulash", "Mutant stew" }, Names(left));
        Click(view, "SortNameDescending");
        Assert.Equal(new[] { "Mutant stew", "Glowing goulash", "Bunker bread" }, Names(left));
        Click(view, "SortDateOldest");
        Assert.Equal(new[] { "Bunker bread", "Mutant stew", "Glowing goulash" }, Names(left));
        var search = Find<TMP_InputField>(view, "Search");
        // Search's down navigation leads to the first tile of the current order.
        Assert.Same(left.GetChild(0).GetComponent<Selectable>(), search.navigation.selectOnDown);

        // Words must all match; locked recipes hide while searching; navigation follows the new order.
        search.text = "  GOULASH glowing";
        // Case, extra spaces and word order are ignored.
        Assert.Equal(new[] { "Glowing goulash" }, Names(left));
        Assert.Empty(Names(right));
        search.text = "";
        Assert.Equal(3, Names(left).Count);
        // Clearing the search brings back both the known and the locked tiles.
        Assert.Equal(2, right.childCount);

        Transform stew = left.GetChild(1);
        var stewElement = stew.GetComponent<GUIHandbookRecipesGridElement>();
        Assert.Same(left.GetChild(2).GetComponent<Selectable>(), stewElement.Selectable.navigation.selectOnRight);
        // Pointer enter with null event data still starts the hover fade, which reaches full alpha
        // within three frames.
        stewElement.OnPointerEnter(null);
        Run(3);
        Assert.Equal(1f, Find<CanvasGroup>(stew, "Hover").alpha);

        Click(stew, "Details");
        Run(1);
        var details = view.transform.Find("Details");
        Assert.True(details.gameObject.activeSelf);
        // Details replaces the grid with the details panel.
        Assert.False(view.transform.Find("Grid").gameObject.activeSelf);
        Assert.Equal("Mutant stew", Find<TMP_Text>(details, "Name").text);
        Assert.Equal("2", Find<TMP_Text>(details, "Radiation").text);
        Assert.Equal("faction_traders", Find<TMP_Text>(details, "Faction").text);
        Transform ingredients = details.Find("Description/Content/Ingredients");
        // Two ingredient rows are filled, and two more stay active with empty names.
        Assert.Equal(new[] { "product_1", "product_2", "", "" }, Names(ingredients));
        Transform components = details.Find("Description/Content/Components");
        Assert.Equal(new[] { true, false, true }, Enumerable.Range(0, 3).Select(i => components.GetChild(i).Find("Name").gameObject.activeSelf));
        Assert.Equal("meat_fry", Find<TMP_Text>(components.GetChild(2), "Description").text);

        Click(details, "Pin");
        // Pinning from the details pins the stew, recipe 101, hides the details' Pin button and
        // marks the stew's tile.
        Assert.Equal(101, handbook.PinnedRecipe.ID);
        Assert.False(details.Find("Pin").gameObject.activeSelf);
        Assert.True(stew.Find("PinnedMark").gameObject.activeSelf);
        // Only one recipe stays pinned: pinning 103 from its tile unpins 101, so the details' Pin
        // button returns and the stew's mark goes.
        Click(left.GetChild(0), "Pin");
        Assert.Equal(103, handbook.PinnedRecipe.ID);
        Assert.True(details.Find("Pin").gameObject.activeSelf);
        Assert.False(stew.Find("PinnedMark").gameObject.activeSelf);
        Click(left.GetChild(0), "Unpin");
        Assert.Null(handbook.PinnedRecipe);

        // BackHint shows while details are open; Back and two frames return to the grid.
        Assert.True(view.transform.Find("BackHint").gameObject.activeSelf);
        Click(details, "Back");
        Run(2);
        Assert.True(view.transform.Find("Grid").gameObject.activeSelf);
        Assert.False(view.IsDisplayingRecipeDetails);
        // Back on the grid, the hints are the grid's again.
        Assert.True(view.transform.Find("SelectHint").gameObject.activeSelf);
        Assert.False(view.transform.Find("BackHint").gameObject.activeSelf);

        // Closed, the page no longer listens; opened again, it reuses the pooled elements.
        Press(KeyCode.H);
        search.text = "bread";
        // While closed, typing into search leaves the three tiles untouched.
        Assert.Equal(3, left.childCount);
        Press(KeyCode.H);
        // Reopening reuses the pool: 3 known plus 2 locked tiles still make 5 elements.
        Assert.Equal(5, view.GetComponentsInChildren<GUIHandbookRecipesGridElement>(true).Length);
        // All three known tiles show, even though the search text was set while the page was
        // closed.
        Assert.Equal(3, Names(left).Count);
    }

    [Fact]
    public void HandbookLockedRecipesKeepTheirPlacesWhateverTheSort()
    {
        GUIHandbook handbook = StartShelterAndOpenHandbook();
        // Early on the player knows one recipe, and two are still locked.
        Press(KeyCode.H);
        // Two of the three known recipes are removed while the handbook is closed, and reopening
        // rebuilds the page from the shorter list.
        RecipesManager.Me.knownRecipes.RemoveRange(1, 2);
        Press(KeyCode.H);
        var view = (GUIHandbookRecipesView)handbook.ActiveView;
        Transform left = view.transform.Find("Grid/LeftContent/LeftGrid");
        int[] Order() => left.GetComponentsInChildren<GUIHandbookRecipesGridElement>().Select(e => e.Recipe.ID).ToArray();

        // The order 101, 104, 105 holds before sorting, after one ascending sort and after a
        // repeated click on it.
        Assert.Equal(new[] { 101, 104, 105 }, Order());
        Click(view, "SortNameAscending");
        Assert.Equal(new[] { 101, 104, 105 }, Order());
        Click(view, "SortNameAscending");
        Assert.Equal(new[] { 101, 104, 105 }, Order());
    }

    [Fact]
    public void HandbookTutorialsListSortSearchAndPresentTheConfirmedOne()
    {
        GUIHandbook handbook = StartShelterAndOpenHandbook();
        // One PageDown moves from recipes to tutorials.
        Press(KeyCode.PageDown);
        var view = (GUIHandbookTutorialsView)handbook.ActiveView;
        Transform list = view.transform.Find("List/Content");
        Transform presentation = view.transform.Find("Presentation");

        // With the tutorial on, only the tutorials it shows are listed; the first entry is confirmed
        // on open and its picture and text, with the key's icon, shown.
        Assert.Equal(new[] { "Farming", "Factions" }, Names(list));
        Assert.Equal("tutorial_farm_image", Find<Image>(presentation, "Image").sprite.name);
        // The key in the text is shown as a TMP sprite tag for the left-click icon.
        Assert.Equal("Plant seeds with <size=100%><sprite name=\"Left Click\"></size>.", Find<TMP_Text>(presentation, "Text").text);

        Click(view, "SortNameAscending");
        Assert.Equal(new[] { "Factions", "Farming" }, Names(list));
        // After sorting, the first entry's up navigation leads back to search.
        Assert.Same(Find<Selectable>(view, "Search"), list.GetChild(0).GetComponent<Selectable>().navigation.selectOnUp);

        Click(list.GetChild(0), "View");
        Assert.Equal("tutorial_factions_image", Find<Image>(presentation, "Image").sprite.name);
        Assert.Equal("tutorial_factions_msg", Find<TMP_Text>(presentation, "Text").text);
        // View presents the chosen tutorial and marks only that entry confirmed.
        Assert.True(list.GetChild(0).Find("Confirmed").gameObject.activeSelf);
        Assert.False(list.GetChild(1).Find("Confirmed").gameObject.activeSelf);
        // Upper case still matches "Farming".
        Find<TMP_InputField>(view, "Search").text = "FARM";
        Assert.Equal(new[] { "Farming" }, Names(list));
        // The entry the search hides drops out of the pad's way: search and the one left lead to each other.
        var farming = list.GetChild(1).GetComponent<Selectable>();
        Assert.Same(farming, Find<Selectable>(view, "Search").navigation.selectOnDown);
        Assert.Same(Find<Selectable>(view, "Search"), farming.navigation.selectOnUp);
        Assert.Same(farming, farming.navigation.selectOnDown);

        // H twice closes and reopens the handbook, and the two tutorial elements are reused rather
        // than added.
        Press(KeyCode.H, 2);
        Assert.Equal(2, view.GetComponentsInChildren<GUIHandbookTutorialsGridElement>(true).Length);
    }

    [Fact]
    public void HandbookQuestsFollowTheFactionsAndPerksUnlockAndLock()
    {
        GUIHandbook handbook = StartShelterAndOpenHandbook();
        // Two PageDowns move past tutorials to quests.
        Press(KeyCode.PageDown, 2);
        Transform view = handbook.ActiveView.transform;
        Transform quest = view.Find("Quest");
        Transform rows = quest.Find("Requirements");

        // The day's start activated the traders' quest and first order.
        Assert.Equal("quest_supplies", Find<TMP_Text>(quest, "Name").text);
        Assert.Equal("reward_cash, reward_seeds", Find<TMP_Text>(quest, "Reward").text);
        Assert.Equal("requirement_stew [0/3]", Find<TMP_Text>(rows.GetChild(0), "Description").text);
        Assert.True(rows.GetChild(0).Find("NotCompleted").gameObject.activeSelf);

        Transform orders = view.Find("Orders/Active");
        // Orders use three pooled cards, and only the first holds an order on the first day.
        Assert.Equal(new[] { true, false, false }, Enumerable.Range(0, orders.childCount).Select(i => orders.GetChild(i).Find("Order").gameObject.activeSelf));
        // Reward and penalty are signed dollar amounts with two decimals, coloured green and red.
        Assert.Equal("<color=green>+$120.00</color>", Find<TMP_Text>(orders.GetChild(0), "Reward").text);
        Assert.Equal("<color=red>-$40.00</color>", Find<TMP_Text>(orders.GetChild(0), "Penalty").text);
        Assert.Equal("2x Mutant stew", Find<TMP_Text>(orders.GetChild(0), "Requirement").text);

        // The next day brings the second order, and the open page rebuilds its cards from the pool.
        Game.CurrentGameService.DayFlow.EndDay();
        // Skip and five frames let the popup close and the next day begin.
        Click(Object.FindObjectOfType<GUIShelterEndDayPopup>(), "Skip");
        Run(5);
        Assert.Equal(new[] { true, true, false }, Enumerable.Range(0, orders.childCount).Select(i => orders.GetChild(i).Find("Order").gameObject.activeSelf));
        Assert.Equal("2", Find<TMP_Text>(orders.GetChild(1), "DaysLeft").text);
        // Still three card elements: the rebuild reused the pool.
        Assert.Equal(3, view.GetComponentsInChildren<GUIHandbookFactionOrdersGridElement>(true).Length);

        // One more PageDown reaches the perks page.
        Press(KeyCode.PageDown);
        Transform perks = handbook.ActiveView.transform;
        Assert.Equal("Thermal vision", Find<TMP_Text>(perks, "Perk0/Name").text);
        Click(perks, "Perk0/Activate");
        Assert.True(SkillSystemPerk(200).IsUnlock);
        Assert.True(perks.Find("Perk0/Deactivate").gameObject.activeSelf);
        int locks = 0;
        // The handler is attached after activation, so only the deactivate click counts, making
        // exactly one lock event.
        SkillSystemPerk(200).OnPerkLocked += () => locks++;
        Click(perks, "Perk0/Deactivate");
        Assert.False(SkillSystemPerk(200).IsUnlock);
        Assert.Equal(1, locks);
    }

    [Fact]
    public void TheLooseBoosterShowsNoWarningAfterTheSpotAndADishWithNoFactionShowsItsPanel()
    {
        StartShelterAndOpenHandbook();
        // H closes the handbook that the start-up left open.
        Press(KeyCode.H);
        var window = GUIKitchen.Me.hoverWindow;
        var boosterHover = window.GetComponentsInChildren<Shelter.GUI.Hovers.GUIHoverBooster>(true).Single();
        // The spot shows the booster hover with its warning; the booster itself keeps the same
        // hover but hides the warning.
        KitchenRun.LookAt(Object.FindObjectOfType<BoosterSpawnSpot>());
        Assert.True(boosterHover.transform.Find("warningLayout").gameObject.activeSelf);
        KitchenRun.LookAt(Object.FindObjectOfType<Booster>());
        Assert.Same(boosterHover, window.CurrentHover);
        Assert.False(boosterHover.transform.Find("warningLayout").gameObject.activeSelf);

        // A dish set at the checkout before the player chose the faction it goes to.
        KitchenRun.LookAt(Object.FindObjectsOfType<Container>().Single(c => c.name == "UnassignedDishPlate"));
        var dishHover = window.GetComponentsInChildren<Shelter.GUI.Hovers.CheckoutDishHover>(true).Single();
        Assert.Same(dishHover, window.CurrentHover);
        Assert.True(dishHover.IsShown);
    }

    /// <summary>
    /// Looked up afresh on each call among the shelter's available perks, by ID.
    /// </summary>
    private static BasicPerk SkillSystemPerk(int id) => ShelterSkillSystem.Me.GetShelterAvailablePerks().Find(p => p.ID == id);

    [Fact]
    public void EndOfDayPopupAnimatesOpenAndShutAndPlantPotMarkersFollowTheBooster()
    {
        StartShelterAndOpenHandbook();
        var popup = Object.FindObjectOfType<GUIShelterEndDayPopup>(true);

        // The day runs on the clock and ends at closing, and the day flow opens the popup.
        var clock = (StandardTimeManager)Game.CurrentGameService.Time;
        // One-second steps, at most 700, run the clock until the day flow opens the popup.
        for (int frame = 0; frame < 700 && !popup.IsActive; frame++)
        {
            Engine.Step(1f);
        }

        Assert.True(popup.IsActive);
        // The day ends at hour 20 with the clock stopped.
        Assert.Equal(20, clock.Day.Hour);
        Assert.False(clock.timeRunning);
        // Five frames fade the popup in to full alpha.
        Run(5);
        Assert.Equal(1f, popup.CanvasGroup.alpha);
        Click(popup, "Skip");
        // After Skip it stays active while it fades out, and only five frames later is it
        // inactive.
        Assert.True(popup.IsActive);
        Run(5);
        Assert.False(popup.IsActive);
        Assert.False(popup.gameObject.activeSelf);

        Game.CurrentGameService.DayFlow.EndDay();
        // CloseInstant skips the fade: the object is off and its alpha 0 at once.
        popup.CloseInstant();
        Assert.False(popup.gameObject.activeSelf);
        Assert.Equal(0f, popup.CanvasGroup.alpha);

        var stars = popup.GetComponentInChildren<GUIShelterStars>(true);
        stars.SetCount(3);
        stars.SetCount(7);
        Assert.Equal("stars_3", Find<Image>(stars, "Image").sprite.name);
        var row = popup.GetComponentInChildren<ShelterDayEarningsListElement>(true);
        row.SetData("Sales", -12.5f, false);
        row.PrepareForEntry();
        // A negative value comes out as red minus-dollar text with two decimals.
        Assert.Equal("<color=red>-$12.50</color>", Find<TMP_Text>(row, "Value").text);
        Assert.False(Find<Image>(row, "Divider").enabled);
        // With false passed, the divider is off; PrepareForEntry leaves the entry's alpha at 0.
        Assert.Equal(0f, Find<CanvasGroup>(row, "Entry").alpha);

        // Each pot has its marker, hidden until a booster the player puts into the pot cooks the seedling.
        PlantPot pot = Object.FindObjectsOfType<PlantPot>()[0];
        EGUIPlantPotMarker[] markers = EnviroGUI.Me.GetComponentsInChildren<EGUIPlantPotMarker>(true);
        Assert.Equal(2, markers.Length);
        EGUIPlantPotMarker marker = markers[0];
        Assert.False(marker.gameObject.activeSelf);
        // Clicking the booster makes it the player's movable, and clicking the pot's BoosterSlot
        // puts it in and empties the hands.
        ClickOn(Object.FindObjectOfType<Booster>());
        Assert.IsType<Booster>(Player.Me.ActiveMovable);
        ClickOn(pot.transform.Find("BoosterSlot"));
        Assert.Null(Player.Me.ActiveMovable);
        Run(50);
        // After 50 frames the marker shows, with the green fill about halfway and the thermometer
        // icon on.
        Assert.True(marker.gameObject.activeSelf);
        Assert.InRange(Find<RectTransform>(marker, "GreenFill").anchorMax.x, 0.48f, 0.52f);
        Assert.True(marker.transform.Find("ThermometerIcon").gameObject.activeSelf);
        Run(75);
        // 75 frames later the seedling is grown, and the marker switches to the timer icon with
        // the orange fill spanning about 0.11 to 0.89.
        Assert.Equal(Seedling.SeedlingState.Grown, pot.Seedling.CurrentState);
        Assert.True(marker.transform.Find("TimerIcon").gameObject.activeSelf);
        Assert.InRange(Find<RectTransform>(marker, "OrangeFill").anchorMin.x, 0.11f, 0.14f);
        Assert.InRange(Find<RectTransform>(marker, "OrangeFill").anchorMax.x, 0.86f, 0.89f);
        Run(80);
        // 80 more frames turn the seedling into a monster, and the marker hides.
        Assert.Equal(Seedling.SeedlingState.Monster, pot.Seedling.CurrentState);
        Assert.False(marker.gameObject.activeSelf);
    }
}
