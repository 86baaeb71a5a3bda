/*
 * The recipe screens: the recipes configuration and the menu rules the kitchen points at, the recipe
 * menu builder in the menu choice before a new day with the menu's introduction, the notebook's
 * recipes on the wall screen, the tablet that starts recipes, and in the standard kitchen played as a sandbox
 * its sandbox recipe screen.
 */
using System.Collections.Generic;
using System.Linq;
using CS.GUI;
using CS.GUI.RecipeMenu;
using CS.GUI.ScreenUI;
using CS.GUI.TV;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static SceneBuilding;

public static partial class Scenes
{

    /// <summary>Recipe 6 is the upgrade of recipe 1.</summary>
    public const int UpgradeRecipeID = 6;

    /// <summary>
    /// Builds the recipe data before any screen: it links the first known recipe to its upgrade,
    /// prices the locked recipes, adds the upgrade recipe, and replaces the common recipes
    /// configuration and the menu selection settings with new instances; only then does it build
    /// the kitchen GUI parts, which reach the kitchen GUI, its menu selection and the wall screen
    /// through the root.
    /// </summary>
    private static void BuildRecipeScreens(Transform root)
    {
        var recipes = root.GetComponentInChildren<RecipesManager>(true);
        // Index 0 means at least one known recipe must already be under the root, or this throws;
        // only that recipe gets an upgrade link.
        recipes.knownRecipes[0].UpgradeID = UpgradeRecipeID;
        // The price grows with the ID: a locked recipe with ID 3 costs 20 * 3 = 60, ID 5 costs
        // 100.
        recipes.lockedRecipes.ForEach(r => r.Price = 20 * r.ID);
        Recipe upgrade = RecipeAsset(UpgradeRecipeID, 1, 1, 5, 6);
        // Tier and price are set by hand on the created asset, so the upgrade costs 30 whatever
        // its ID.
        upgrade.Tier = 1;
        upgrade.Price = 30;
        // A fresh configuration is created and assigned first, because the next line writes its
        // recipe list through the same path.
        GameManager.Me.configurations.Common.Recipes = ScriptableObject.CreateInstance<RecipesConfiguration>();
        // The order is known recipes, then locked ones, then the upgrade, and nothing removes
        // duplicates, so a recipe in both lists appears twice.
        GameManager.Me.configurations.Common.Recipes.recipes = recipes.knownRecipes.Concat(recipes.lockedRecipes).Append(upgrade).ToList();
        GameManager.Me.configurations.MenuSelectionSettings = ScriptableObject.CreateInstance<MenuSelectionSettings>();

        var gui = root.GetComponentInChildren<GUIKitchen>(true);
        // The introduction text is a child of the kitchen canvas, but its tutorial controller sits
        // on the root; the controller gets both the text object and its Confirm button.
        BuildMenuIntroduction(root, gui.transform);
        BuildMenuBuilder(gui.menuSelection);
        BuildNotebook(root.GetComponentInChildren<ScreenGUI>(true).transform);
        BuildTablet(root);
    }

    private static void BuildMenuIntroduction(Transform root, Transform canvas)
    {
        GameObject introduction = Object("MenuIntroduction", canvas, false);
        Add<AutoLocalizedText>("Text", introduction.transform).text = "ui_customMenu_introduction";
        Add<PizzaTutorialController>("MenuTutorial", root)
            .Set("introduction", introduction)
            .Set("continueButton", AddButton("Confirm", introduction.transform));
    }

    /// <summary>
    /// Builds two parts under the menu selection: a contest decision panel, which takes over two
    /// children the selection already has, and the recipe menu creation view; the selection is then
    /// given the decision, the view and the start day button.
    /// </summary>
    private static void BuildMenuBuilder(GUIMenuSelection selection)
    {
        Transform s = selection.transform;
        var decision = Add<GUIContestDecision>("ContestDecision", s, false);
        decision.Set("header", Add<AutoLocalizedTextMeshProUGUI>("Header", decision.transform))
            .Set("message", Add<AutoLocalizedTextMeshProUGUI>("Message", decision.transform))
            .Set("dishImage", Add<Image>("Dish", decision.transform));
        // Find returns null when a child of that name is missing, so both AttendContest and
        // PickMenu must already exist under the selection, or this throws.
        s.Find("AttendContest").SetParent(decision.transform, false);
        s.Find("PickMenu").SetParent(decision.transform, false);

        var view = Add<GUIRecipeMenuCreationView>("RecipeMenu", s, false);
        Transform v = view.transform;
        view.blockInput = true;

        var selected = Add<GUIRecipeMenuSelectedRecipes>("SelectedRecipes", v);
        selected.Set("rowTemplate", SelectedRecipeRow())
            .Set("content", Object("Content", selected.transform).transform)
            .Set("workloadText", Add<Text>("Workload", selected.transform));

        // The available list lives in its own AvailableSide object so that the details Back button
        // can show it again.
        Transform side = Object("AvailableSide", v).transform;
        var available = Add<GUIRecipeMenuAvailableRecipes>("AvailableRecipes", side);
        Transform list = Object("List", available.transform).transform;
        var details = RecipeInfoWrapper("Details", v);
        var detailsHints = details.gameObject.AddComponent<RecipeMenuRecipeDetailsControllerInputHandler>().Set("availableRecipes", available);
        Button back = AddButton("Back", details.transform);
        // Back runs its listeners in the order added: the side is shown again before the available
        // list is told the details view closed.
        back.onClick.AddListener(() => side.gameObject.SetActive(true));
        back.onClick.AddListener(available.HandleRecipeDetailsViewClosed);
        Button left = AddButton("SelectOnLeft", v), right = AddButton("SelectOnRight", v);
        // Navigation reuses two buttons: up goes to the same button as left, and down to the same
        // as right.
        available.Set("recipeDataTemplate", RecipeMenuButton())
            .Set("contentParent", Object("Content", list).transform)
            .Set("recipeListParent", list.gameObject)
            .Set("recipeDetailsWrapper", details)
            .Set("filteringInfo", Object("FilteringInfo", available.transform, false))
            .Set("selectOnLeft", left).Set("selectOnRight", right)
            .Set("selectOnUp", left).Set("selectOnDown", right);

        Button addAll = AddButton("AddAll", v);
        Button endButton = AddButton("StartDay", v);
        // The start day button is both the view's end button and its first selection on open, and
        // the menu selection gets it too.
        view.selectOnOpen = endButton;
        // Exactly three promoted products are built, named PromotedProduct1 to PromotedProduct3
        // from i + 1.
        var promoted = new RecipeMenuPromotedProduct[3];
        for (int i = 0; i < promoted.Length; i++)
        {
            promoted[i] = Add<RecipeMenuPromotedProduct>("PromotedProduct" + (i + 1), v);
            promoted[i].Set("productName", Add<AutoLocalizedText>("Name", promoted[i].transform))
                .Set("bonusMark", Object("Bonus", promoted[i].transform, false))
                .Set("filterMark", Object("FilterMark", promoted[i].transform, false))
                .Set("filterButton", AddButton("Filter", promoted[i].transform));
        }

        // Each scroll updater is a plain object, not a component, holding its own ScrollRect; the
        // add-all button's arrow and text are children of that button.
        view.Set("selectedRecipesPanel", selected)
            .Set("selectedRecipesScrollUpdater", new GUIJoystickScrollViewUpdater().Set("scrollRect", Add<ScrollRect>("SelectedScroll", v)))
            .Set("availableRecipesPanel", available)
            .Set("availableRecipesScrollUpdater", new GUIJoystickScrollViewUpdater().Set("scrollRect", Add<ScrollRect>("AvailableScroll", v)))
            .Set("addAllButton", addAll)
            .Set("arrow", Object("Arrow", addAll.transform))
            .Set("addAllButtonText", Add<AutoLocalizedTextMeshProUGUI>("Text", addAll.transform))
            .Set("dishOfTheDayInfo", Object("DishOfTheDayInfo", v, false))
            .Set("promotedProductInfoGroups", promoted)
            .Set("pointsText", Add<TextMeshProUGUI>("Points", v))
            .Set("fameStarsMask", Add<Image>("FameStars", v))
            .Set("recipeDetailsHintsController", detailsHints)
            .Set("endButton", endButton);

        // The hint template is a prefab outside the scene; the hints controller gets its
        // component, and the creation view serves as the generic joystick hints handler.
        GameObject hintPrefab = Engine.CreatePrefab("InputHint", typeof(RectTransform));
        var hint = hintPrefab.AddComponent<GUIInputTutorialTMP>();
        hint.Set("label", Add<Text>("Label", hintPrefab.transform))
            .Set("icon", Add<Image>("Icon", hintPrefab.transform))
            .Set("keyName", Add<Text>("Key", hintPrefab.transform));
        Add<GUIRecipeMenuHintsController>("Hints", v)
            .Set("customPrefab", hint)
            .Set("customParent", Object("HintsParent", v))
            .Set("genericJoystickHintsHandler", view);

        selection.Set("contestDecision", decision.gameObject)
            .Set("creationView", view)
            .Set("startDayButton", endButton);
    }

    /// <summary>
    /// Builds the row template for the selected recipes list; the prefab's own Button is the row's
    /// navigation selectable, apart from the star and remove buttons.
    /// </summary>
    private static GUIRecipeMenuSelectedRecipe SelectedRecipeRow()
    {
        GameObject prefab = Engine.CreatePrefab("SelectedRecipe", typeof(RectTransform), typeof(Button));
        Transform p = prefab.transform;
        GameObject star = Object("Star", p);
        var starFilling = Add<Image>("StarFilling", star.transform);
        // The star filling starts with alpha 0, so it is invisible until something changes its
        // color.
        starFilling.color = new Color(1f, 1f, 1f, 0f);
        return prefab.AddComponent<GUIRecipeMenuSelectedRecipe>()
            .Set("dishName", Add<AutoLocalizedTextMeshProUGUI>("Name", p))
            .Set("dishWorkload", Add<TextMeshProUGUI>("Workload", p))
            .Set("starFilling", starFilling)
            .Set("dishIcon", Add<Image>("Icon", p))
            .Set("starButton", AddButton("StarButton", star.transform))
            .Set("star", star)
            .Set("removeDishButton", AddButton("Remove", p))
            .Set("navigationSelectable", prefab.GetComponent<Button>());
    }

    /// <summary>
    /// Builds the template for one available recipe: a recipe card plus an Add button, an input
    /// handler and a tutorial handler that all point at the same selection button.
    /// </summary>
    private static GameObject RecipeMenuButton()
    {
        GameObject prefab = Engine.CreatePrefab("RecipeMenuButton", typeof(RectTransform), typeof(Button));
        Transform p = prefab.transform;
        // The Add button is made first so that the card and the input handler receive the same
        // instance.
        Button add = AddButton("Add", p);
        var button = prefab.AddComponent<RecipeMenuSelectionButton>();
        // Passing the selection button to RecipeCard only compiles because
        // RecipeMenuSelectionButton is a ScreenGUIRecipeButton, so the menu buttons and the
        // notebook cards share one wiring.
        RecipeCard(button, p)
            .Set("selectable", prefab.GetComponent<Button>())
            .Set("addToMenuButton", add)
            .Set("selectedMark", Object("Selected", p, false))
            .Set("hoverMark", Object("Hover", p, false));
        prefab.AddComponent<GUIRecipeMenuRecipeButtonInputHandler>().Set("recipeMenuSelectionButton", button).Set("addToMenuButton", add);
        prefab.AddComponent<RecipeMenuTutorialButtonInteractabilityHandler>().Set("button", button);
        return prefab;
    }

    /// <summary>A recipe card's name, details button, highlight and buy button.</summary>
    private static ScreenGUIRecipeButton RecipeCard(ScreenGUIRecipeButton card, Transform parent)
    {
        // Each call builds a new buy button under the parent, so each card has its own.
        return card.Set("recipeName", Add<AutoLocalizedText>("Name", parent))
            .Set("infoButton", AddButton("Info", parent))
            .Set("buyRecipeButton", BuyButton(parent))
            .Set("highlight", Object("Highlight", parent, false));
    }

    private static BuyRecipeButton BuyButton(Transform parent)
    {
        var buy = Add<BuyRecipeButton>("BuyRecipe", parent);
        Transform b = buy.transform;
        // The buy component's info field gets the button named SwitchVersion.
        return buy.Set("buyButton", AddButton("Buy", b))
            .Set("upgradeButton", AddButton("Upgrade", b))
            .Set("infoButton", AddButton("SwitchVersion", b))
            .Set("priceText", Add<Text>("Price", b))
            .Set("highlight", Object("Highlight", b, false));
    }

    private static TVUIRecipeInfo RecipeInfo(Transform parent)
    {
        var info = Add<TVUIRecipeInfo>("RecipeInfo", parent);
        info.Set("recipeName", Add<AutoLocalizedText>("Name", info.transform));
        return info;
    }

    private static SelectedDeselectedSpriteSwitcher BackSwitcher(Transform parent)
    {
        // The image is a sibling of the switcher under the parent, not its child.
        return Add<SelectedDeselectedSpriteSwitcher>("BackSwitcher", parent).Set("image", Add<Image>("BackImage", parent));
    }

    private static ScreenGUIRecipeInfoWrapper RecipeInfoWrapper(string name, Transform parent)
    {
        // The wrapper bundles a recipe info, a back switcher and another buy button; the recipe
        // menu and the notebook each use one as their details view.
        var wrapper = Add<ScreenGUIRecipeInfoWrapper>(name, parent, false);
        Transform w = wrapper.transform;
        return wrapper.Set("recipeInfo", RecipeInfo(w)).Set("backSwitcher", BackSwitcher(w)).Set("buyRecipeButton", BuyButton(w));
    }

    /// <summary>The notebook's recipes on the wall screen, opened by its tab.</summary>
    private static void BuildNotebook(Transform screen)
    {
        // Builds the notebook window with its list, a details wrapper and points and fame
        // readouts; the RecipesTab button, built last, opens it.
        var window = Add<ScreenGUIRecipes>("Recipes", screen, false);
        Transform w = window.transform;
        var list = Add<ScreenGUIRecipesList>("List", w);
        Transform grid = Object("Grid", list.transform).transform;
        // A ContentSizeFitter on the grid; the tablet and sandbox grids also get one, built
        // disabled there.
        grid.gameObject.AddComponent<ContentSizeFitter>();
        GameObject cardPrefab = Engine.CreatePrefab("NotebookRecipe", typeof(RectTransform));
        var card = RecipeCard(cardPrefab.AddComponent<ScreenGUIRecipeButton>(), cardPrefab.transform);
        Button owned = AddButton("OwnedTab", list.transform), locked = AddButton("LockedTab", list.transform);
        // Owned passes false and Locked passes true to the same list method, so each tab switches
        // the same grid.
        owned.onClick.AddListener(() => list.ShowRecipes(false));
        locked.onClick.AddListener(() => list.ShowRecipes(true));
        // The list's parent is assigned as a field, not through the Set helper used for the other
        // references.
        list.parent = window;
        list.Set("buttonTemplate", card)
            .Set("buttonGrid", grid)
            .Set("ownedButtonSwitcher", BackSwitcher(owned.transform))
            .Set("notOwnedButtonSwitcher", BackSwitcher(locked.transform))
            .Set("scroll", Add<Scrollbar>("Scroll", list.transform))
            .Set("tutorialTrigger", Object("TutorialTrigger", list.transform, false));
        var details = RecipeInfoWrapper("Details", w);
        AddButton("Back", details.transform).onClick.AddListener(window.BackFromDetails);
        window.Set("list", list)
            .Set("recipeInfo", details)
            .Set("pointsText", Add<Text>("Points", w))
            .Set("fameText", Add<Text>("Fame", w))
            .Set("fameStarsMask", Add<Image>("FameStars", w))
            .Set("fameFillMask", Add<Image>("FameFill", w));
        AddButton("Close", w).onClick.AddListener(window.Close);
        // The tab sits on the wall screen itself, outside the window, so it can still be clicked
        // while the window is not showing.
        AddButton("RecipesTab", screen).onClick.AddListener(window.Show);
    }

    /// <summary>The tablet by the counter, whose button opens the list of recipes to start.</summary>
    private static void BuildTablet(Transform root)
    {
        // The tablet holds one start recipe window; its Open button shows the window, and the
        // window's Close button hides it.
        var tablet = Add<TabletGUI>("Tablet", root, false);
        var window = Add<TabletGUIStartRecipe>("StartRecipe", tablet.transform, false);
        Transform w = window.transform;
        GameObject buttonPrefab = Engine.CreatePrefab("TabletRecipe", typeof(RectTransform));
        var choice = buttonPrefab.AddComponent<TabletGUIRecipeChoiceButton>()
            .Set("button", AddButton("Choose", buttonPrefab.transform))
            .Set("recipeName", Add<AutoLocalizedText>("Name", buttonPrefab.transform));
        var grid = Add<RectTransform>("Grid", w);
        var fitter = grid.gameObject.AddComponent<ContentSizeFitter>();
        // The grid's size fitter starts disabled and is handed to the window.
        fitter.enabled = false;
        window.Set("buttonTemplate", choice)
            .Set("gridParent", grid)
            .Set("scrollbar", Add<Scrollbar>("Scroll", w))
            .Set("contentFitter", fitter);
        AddButton("Close", w).onClick.AddListener(window.Close);
        tablet.Set("startRecipe", window);
        AddButton("Open", tablet.transform).onClick.AddListener(window.Show);
        // The tablet object is made active after all its parts and links exist.
        tablet.gameObject.SetActive(true);
    }

    /// <summary>The standard kitchen played as a sandbox has the sandbox's recipe screen on the wall screen.</summary>
    private static void BuildSandboxScreen(Transform root)
    {
        // Outside the sandbox game state the method returns before creating anything, so no
        // sandbox screen object exists at all.
        if (GameManager.Me.GameState != GameState.Sandbox)
        {
            return;
        }

        Transform screen = Object("SandboxScreen", root).transform;
        var window = Add<ScreenGUISandbox>("SandboxRecipes", screen, false);
        Transform w = window.transform;

        var listView = Add<ScreenGUISandboxRecipeStarter>("List", w);
        GameObject buttonPrefab = Engine.CreatePrefab("SandboxRecipe", typeof(RectTransform));
        var recipeButton = buttonPrefab.AddComponent<SandboxRecipeButton>()
            .Set("button", AddButton("Show", buttonPrefab.transform))
            .Set("recipeName", Add<AutoLocalizedText>("Name", buttonPrefab.transform));
        var content = Add<RectTransform>("Content", listView.transform);
        var fitter = content.gameObject.AddComponent<ContentSizeFitter>();
        fitter.enabled = false;
        listView.Set("windowManager", window)
            .Set("prefabRecipeButton", recipeButton)
            .Set("rtContentParent", content)
            .Set("csfContent", fitter)
            .Set("contentIDSortOrder", new List<string> { "base" })
            .Set("scrContentScroll", Add<Scrollbar>("Scroll", listView.transform));

        var details = Add<ScreenGUISandboxDetailsView>("Details", w, false);
        Button back = AddButton("Back", details.transform);
        // Back returns to the list view, while the details view's btnBack field holds the sprite
        // switcher on that button rather than the button.
        back.onClick.AddListener(window.ShowList);
        details.Set("windowManager", window)
            .Set("recipeInfo", RecipeInfo(details.transform))
            .Set("btnStartRecipe", AddButton("StartRecipe", details.transform))
            .Set("btnBack", BackSwitcher(back.transform));

        window.Set("listView", listView).Set("detailsView", details);
        AddButton("Close", w).onClick.AddListener(window.Close);
        AddButton("SandboxTab", screen).onClick.AddListener(window.Show);
    }
}
