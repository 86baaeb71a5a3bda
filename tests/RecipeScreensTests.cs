/*
 * Drives the recipe notebook, the end-of-day menu builder, the contest decision, and the tablet
 * and sandbox recipe screens through clicks, keys and a virtual gamepad. It checks what each
 * screen lists and what the game records afterwards. OpenMenuBuilder is the shared setup: it
 * starts the kitchen, adds points and the ManagersTrust perk, buys the locked recipes, ends the
 * day and waits for the builder view. Tests that use it then wait for
 * MenuService.wasAlreadyIntroduced before they act.
 */
using System.Collections.Generic;
using System.Linq;
using CS.GUI;
using CS.GUI.RecipeMenu;
using CS.GUI.ScreenUI;
using RecipeMenu;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static KitchenRun;

public class RecipeScreensTests
{
    private static void Click(Component parent, string path)
    {
        // Invoking onClick runs the listeners even on a button that is not interactable, so the
        // tests check interactable separately where it matters.
        parent.transform.Find(path).GetComponent<Button>().onClick.Invoke();
    }

    private static T Find<T>(string name) where T : Component
    {
        // true includes inactive objects, and First throws when no component of that type has the
        // name.
        return Object.FindObjectsOfType<T>(true).First(c => c.name == name);
    }

    /// <summary>With the menu on, buys the locked recipes in the notebook and closes the day into the menu builder.</summary>
    private static GUIRecipeMenuCreationView OpenMenuBuilder()
    {
        KitchenRun.Start();
        // Points and the perk are set before the notebook opens. The cards are copied with ToList
        // before buying, so the loop walks a fixed list; five known recipes afterwards confirms
        // the buys went through.
        PlayerStats.Me.cookingPoints = 300;
        SkillSystem.GetPerk<ManagersTrust>().Unlock();
        Click(ScreenGUI.Me, "RecipesTab");
        Click(ScreenGUI.Me, "Recipes/List/LockedTab");
        Engine.Step(0.1f);
        foreach (var card in ScreenGUI.Me.GetComponentsInChildren<ScreenGUIRecipeButton>().ToList())
        {
            card.BuyRecipeButton.Buy();
        }

        Assert.Equal(5, RecipesManager.Me.knownRecipes.Count);
        Game.CurrentGameService.DayFlow.EndDay();
        // Me is checked for null first, so the condition can be evaluated before the menu
        // selection exists.
        KitchenRun.RunUntil(() => GUIMenuSelection.Me != null && GUIMenuSelection.Me.GUIRecipeMenuCreationView.IsActive);
        return GUIMenuSelection.Me.GUIRecipeMenuCreationView;
    }

    [Fact]
    public void TheMenuBuilderPicksTheDaysMenuAfterTheIntroductionAndStartsTheNextDay()
    {
        GUIRecipeMenuCreationView view = OpenMenuBuilder();
        MenuService menu = Game.CurrentClassicGameService.MenuService;
        Button startDay = view.transform.Find("StartDay").GetComponent<Button>();
        List<RecipeMenuSelectionButton> buttons = view.AvailableRecipesPanel.SpawnedRecipes.ToList();

        KitchenRun.RunUntil(() => menu.wasAlreadyIntroduced);
        // Once introduced, the view lists recipes 1 to 5 with 120 points, every promoted product
        // set and StartDay disabled while nothing is selected.
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, buttons.Select(b => b.Recipe.ID).OrderBy(id => id));
        Assert.Equal("120", view.transform.Find("Points").GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.All(view.PromotedProductsInfoGroups, p => Assert.NotEqual(-1, p.ProductID));
        Assert.False(startDay.interactable);
        Assert.True(view.transform.Find("DishOfTheDayInfo").gameObject.activeSelf);

        RecipeMenuSelectionButton first = buttons.First(b => b.Recipe.ID == 1);
        Click(first, "BuyRecipe/Upgrade");
        // Upgrading recipe 1 puts the upgraded ID on the same button and takes points from 120 to
        // 90. The tuple compares both at once.
        Assert.Equal((Scenes.UpgradeRecipeID, "90"), (first.Recipe.ID, view.transform.Find("Points").GetComponent<TMPro.TextMeshProUGUI>().text));
        first.GetComponent<GUIRecipeMenuRecipeButtonInputHandler>().OnPointerEnter(null);
        Press(KeyCode.R);
        Assert.Equal(1, first.Recipe.ID);
        Press(KeyCode.I);
        Assert.Equal("recipe_1", view.transform.Find("Details/RecipeInfo/Name").GetComponent<AutoLocalizedText>().text);
        Assert.False(view.transform.Find("AvailableSide").gameObject.activeSelf);
        Click(view, "Details/Back");
        Assert.True(view.transform.Find("AvailableSide/AvailableRecipes/List").gameObject.activeInHierarchy);
        Assert.False(view.transform.Find("Details").gameObject.activeSelf);

        // AddAll works as a toggle: the first click selects all five and relabels the button
        // Remove all, and the second click clears the selection.
        Click(view, "AddAll");
        Assert.Equal(5, view.SelectedRecipesPanel.CurrentlySelectedRecipes.Count);
        Assert.Equal("Remove all", view.transform.Find("AddAll/Text").GetComponent<TMPro.TextMeshProUGUI>().text);
        Click(view, "AddAll");
        Assert.Empty(view.SelectedRecipesPanel.CurrentlySelectedRecipes);

        RecipeMenuPromotedProduct filter = view.PromotedProductsInfoGroups[0];
        filter.transform.Find("Filter").GetComponent<Button>().onClick.Invoke();
        // The filter leaves visible exactly the buttons whose recipe needs the promoted product; a
        // second click shows them all again.
        Assert.All(buttons, b => Assert.Equal(b.Recipe.neededProducts.Contains(filter.ProductID), b.gameObject.activeSelf));
        filter.transform.Find("Filter").GetComponent<Button>().onClick.Invoke();
        Assert.All(buttons, b => Assert.True(b.gameObject.activeSelf));

        EventSystem.current.SetSelectedGameObject(buttons[4].gameObject);
        // The test waits until selectOnUp has been set. The fifth button's neighbours are then the
        // second above, the first below and the fourth to the left.
        KitchenRun.RunUntil(() => buttons[4].Selectable.navigation.selectOnUp != null, false);
        Navigation navigation = buttons[4].Selectable.navigation;
        Assert.Equal((buttons[1].Selectable, buttons[0].Selectable, buttons[3].Selectable), (navigation.selectOnUp, navigation.selectOnDown, navigation.selectOnLeft));

        foreach (var button in buttons.Take(3))
        {
            Click(button, "Add");
        }

        List<GUIRecipeMenuSelectedRecipe> rows = view.SelectedRecipesPanel.CurrentlySelectedRecipes;
        // Starring the second row after the first moves the dish of the day to it, and only the
        // starred row's filling is white.
        Click(rows[0], "Star/StarButton");
        Click(rows[1], "Star/StarButton");
        Assert.Equal(rows[1].RecipeID, GUIRecipeMenuSelectedRecipe.DishesOfDayID);
        Assert.Equal(Color.white, rows[1].transform.Find("Star/StarFilling").GetComponent<Image>().color);
        Assert.NotEqual(Color.white, rows[0].transform.Find("Star/StarFilling").GetComponent<Image>().color);
        // Removing the third of three leaves StartDay disabled; adding the fourth enables it again
        // after a wait.
        Click(rows[2], "Remove");
        Assert.False(startDay.interactable);
        Click(buttons[3], "Add");
        KitchenRun.RunUntil(() => startDay.interactable, false);

        startDay.onClick.Invoke();
        KitchenRun.RunUntil(() => KitchenRun.Clock.timeRunning);
        Assert.Equal(2, PlayerStats.Me.currentDay.dayNum);
        // Day 2 runs with the recipes of buttons 0, 1 and 3 as the menu, in that order, and the
        // starred recipe as dish of the day.
        Assert.Equal(new[] { buttons[0], buttons[1], buttons[3] }.Select(b => b.Recipe.ID), menu.MenuItemsManager.SelectedMenu);
        Assert.Equal(rows[1].RecipeID, menu.MenuItemsManager.DishOfTheDay);
    }

    [Fact]
    public void TheLockedAddAllKeyAddsNothingAndAFilterLeftOnIsClearedWhenTheMenuOpensAgain()
    {
        GUIRecipeMenuCreationView view = OpenMenuBuilder();
        KitchenRun.RunUntil(() => Game.CurrentClassicGameService.MenuService.wasAlreadyIntroduced);
        List<RecipeMenuSelectionButton> buttons = view.AvailableRecipesPanel.SpawnedRecipes.ToList();

        // With adding locked, as a tutorial locks it, the pad's add-all button adds nothing.
        view.SetInteractabilityOfAddingToMenuButtons(false);
        // A gamepad is added through Rewired, and every change of a button's state is followed by
        // a step.
        Rewired.Joystick pad = Rewired.ReInput.AddJoystick("XInput Gamepad 1", new System.Guid(Scenes.XOneGuid));
        Engine.Step(0.1f);
        foreach (string button in new[] { "Left Stick Button", "Back" }) // the pad takes over, then adds all
        {
            pad.SetButton(button, true);
            Engine.Step(0.1f);
            pad.SetButton(button, false);
            Engine.Step(0.1f);
        }

        // The selection stays empty while adding is locked, and the lock is lifted before the
        // clicks below.
        Assert.Empty(view.SelectedRecipesPanel.CurrentlySelectedRecipes);
        view.SetInteractabilityOfAddingToMenuButtons(true);

        Click(view, "AddAll");
        view.PromotedProductsInfoGroups[0].transform.Find("Filter").GetComponent<Button>().onClick.Invoke();
        // At least one button is hidden when the day starts, so the filter is still on at that
        // point.
        Assert.Contains(buttons, b => !b.gameObject.activeSelf);
        Click(view, "StartDay");
        // Waiting for both a running clock and PauseMenuBlocked to clear lets the next EndDay
        // begin from an open day.
        KitchenRun.RunUntil(() => KitchenRun.Clock.timeRunning && !GUIKitchen.Me.PauseMenuBlocked);

        // The next day's end offers the contest; picking a menu instead opens the menu builder again.
        Game.CurrentGameService.DayFlow.EndDay();
        KitchenRun.RunUntil(() => view.IsActive);
        // When the builder opens again, every button is visible and the filtering info is hidden,
        // so the filter was cleared.
        Assert.All(buttons, b => Assert.True(b.gameObject.activeSelf));
        Assert.False(view.transform.Find("AvailableSide/AvailableRecipes/FilteringInfo").gameObject.activeSelf);
    }

    [Fact]
    public void APendingContestIsIntroducedAndAttendingItStartsTheDayWithoutAMenu()
    {
        GUIRecipeMenuCreationView view = OpenMenuBuilder();
        KitchenRun.RunUntil(() => Game.CurrentClassicGameService.MenuService.wasAlreadyIntroduced);
        Click(view, "AddAll");
        Click(view, "StartDay");
        KitchenRun.RunUntil(() => KitchenRun.Clock.timeRunning && !GUIKitchen.Me.PauseMenuBlocked);
        // After the first day a contest is waiting to be triggered.
        Assert.NotNull(Singleton<EventsManager>.Me.contestToTrigger);

        Game.CurrentGameService.DayFlow.EndDay();
        var decision = Find<GUIContestDecision>("ContestDecision");
        // Steps up to 5000 times until the decision shows, confirming any other window that opens
        // on the way. If the decision never shows, the assertions below fail.
        for (int frame = 0; frame < 5000 && !decision.gameObject.activeInHierarchy; frame++)
        {
            Engine.Step(0.1f);
            if (!decision.gameObject.activeInHierarchy)
            {
                Program.ConfirmOpenWindows();
            }
        }

        // The header and message come from the contest's key, and the dish image is recipe 2's;
        // the menu builder stays closed meanwhile.
        Assert.Equal("contest_7", decision.transform.Find("Header").GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.Equal(Localization.Format("ui_contestIntroduction_1", "contest_7"), decision.transform.Find("Message").GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.Equal(RecipesManager.Me.GetRecipeTemplate(2).image, decision.transform.Find("Dish").GetComponent<Image>().sprite);
        Assert.False(GUIMenuSelection.Me.GUIRecipeMenuCreationView.IsActive);

        // Attending starts day 3 directly as a contest day, with no menu chosen.
        Click(decision, "AttendContest");
        KitchenRun.RunUntil(() => KitchenRun.Clock.timeRunning);
        Assert.Equal(3, PlayerStats.Me.currentDay.dayNum);
        Assert.True(Singleton<EventsManager>.Me.ContestDay);
    }

    [Fact]
    public void TheNotebookListsRecipesAndBuyingOrUpgradingReturnsToTheLastTab()
    {
        KitchenRun.Start();
        PlayerStats.Me.cookingPoints = 100;
        var window = Find<ScreenGUIRecipes>("Recipes");
        Transform grid = window.List.transform.Find("Grid");
        List<int> Shown() => grid.GetComponentsInChildren<ScreenGUIRecipeButton>().Select(b => b.Recipe.ID).ToList();

        Click(ScreenGUI.Me, "RecipesTab");
        Engine.Step(0.1f);
        // Trace with 100 points: the owned tab lists 2, 3, 1 in that order and the locked tab
        // lists 4 and 5. The grid holds three children, one more than the cards.
        Assert.Equal(new[] { 2, 3, 1 }, Shown());
        Assert.Equal("100", window.transform.Find("Points").GetComponent<Text>().text);
        Click(window.List, "LockedTab");
        Engine.Step(0.1f);
        Assert.Equal(new[] { 4, 5 }, Shown());
        Assert.Equal(3, grid.childCount);

        // Passing recipe 5 with true makes only its Info button clickable, and this still holds
        // after switching away and back. The second call resets clickability before the steps that
        // follow.
        window.List.SetButtonsClickable(new List<int> { 5 }, true);
        Click(window.List, "OwnedTab");
        Engine.Step(0.1f);
        Click(window.List, "LockedTab");
        Engine.Step(0.1f);
        Assert.Equal(new[] { false, true }, grid.GetComponentsInChildren<ScreenGUIRecipeButton>().Select(b => b.transform.Find("Info").GetComponent<Button>().interactable));
        window.List.SetButtonsClickable(new List<int>(), true, true);

        var card = grid.GetComponentsInChildren<ScreenGUIRecipeButton>().First(b => b.Recipe.ID == 4);
        // Info swaps the list for the details of recipe 4. Close here leaves the notebook window
        // active.
        Click(card, "Info");
        var details = window.transform.Find("Details");
        Assert.True(details.gameObject.activeSelf);
        Assert.False(window.List.gameObject.activeSelf);
        Assert.Equal("recipe_4", details.Find("RecipeInfo/Name").GetComponent<AutoLocalizedText>().text);
        Click(window, "Close");
        Assert.True(window.gameObject.activeSelf);

        // Buying recipe 4 takes points from 100 to 20, closes the details and returns to the
        // locked tab, which now lists only 5.
        Click(details, "BuyRecipe/Buy");
        Engine.Step(0.1f);
        Assert.False(details.gameObject.activeSelf);
        Assert.Equal(new[] { 5 }, Shown());
        Assert.Equal("20", window.transform.Find("Points").GetComponent<Text>().text);

        Click(window.List, "OwnedTab");
        Engine.Step(0.1f);
        var first = grid.GetComponentsInChildren<ScreenGUIRecipeButton>().First(b => b.Recipe.ID == 1);
        // At 20 points Upgrade is disabled. At 30, once Update has refreshed the button, the
        // upgrade goes through, costs all 30 and replaces recipe 1 with the upgraded ID on the
        // owned tab.
        Assert.False(first.transform.Find("BuyRecipe/Upgrade").GetComponent<Button>().interactable);
        PlayerStats.Me.cookingPoints = 30;
        first.BuyRecipeButton.Update();
        Click(first, "BuyRecipe/Upgrade");
        Engine.Step(0.1f);
        Assert.Contains(Scenes.UpgradeRecipeID, Shown());
        Assert.DoesNotContain(1, Shown());
        Assert.Equal(0, PlayerStats.Me.cookingPoints);
    }

    [Fact]
    public void TheTabletAndTheSandboxScreenStartRecipes()
    {
        KitchenRun.Start();
        var tablet = Find<TabletGUI>("Tablet");
        Click(tablet, "Open");
        Transform grid = tablet.transform.Find("StartRecipe/Grid");
        // The start grid holds six entries, and clicks wait until its ContentSizeFitter has been
        // turned off.
        Assert.Equal(6, grid.childCount);
        KitchenRun.RunUntil(() => !grid.GetComponent<ContentSizeFitter>().enabled, false, 20);
        // Choosing the second entry starts recipe 2. Closing the panel empties the grid after a
        // step.
        Click(grid.GetChild(1), "Choose");
        Assert.Equal(2, RecipesManager.Me.currentRecipes.Last().ID);
        Click(tablet, "StartRecipe/Close");
        Engine.Step(0.1f);
        Assert.Equal(0, grid.childCount);

        // Quitting to the menu and starting a sandbox game changes scenes, so each stage waits for
        // its object to exist.
        GameManager.Me.QuitToMenu(null);
        KitchenRun.RunUntil(() => GUIMenu.Me != null, false);
        GUIMenu.Me.GameModesUI.BaseSandboxGame(Scenes.Kitchen);
        KitchenRun.RunUntil(() => Object.FindObjectOfType<ScreenGUISandbox>(true) != null, false);
        Assert.True(GameManager.Me.GameState.HasFlag(GameState.Sandbox));
        var sandbox = Object.FindObjectOfType<ScreenGUISandbox>(true);
        Click(sandbox.transform.parent, "SandboxTab");
        Engine.Step(0.1f);
        Transform list = sandbox.transform.Find("List/Content");
        // Names are parsed after the recipe_ prefix, so the list must show recipes 1 to 6 in
        // order.
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, list.GetComponentsInChildren<SandboxRecipeButton>().Select(b => b.transform.Find("Name").GetComponent<AutoLocalizedText>().text)
            .Select(t => int.Parse(t.Substring("recipe_".Length))));

        // Show on the fifth entry swaps the list for recipe 5's details, and Close then leaves the
        // screen open. StartRecipe starts recipe 5 and Back restores the list; Close on the list
        // hides the screen.
        Click(list.GetChild(4), "Show");
        Assert.False(sandbox.transform.Find("List").gameObject.activeSelf);
        Click(sandbox, "Close");
        Assert.True(sandbox.gameObject.activeSelf);
        Click(sandbox, "Details/StartRecipe");
        Assert.Equal(5, RecipesManager.Me.currentRecipes.Last().ID);
        Click(sandbox, "Details/Back");
        Assert.True(sandbox.transform.Find("List").gameObject.activeSelf);
        Click(sandbox, "Close");
        Assert.False(sandbox.gameObject.activeSelf);
    }
}
