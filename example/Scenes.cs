/*
 * The scenes the game loads by name. "Boot" holds what lives across scenes and opens the main menu,
 * whose modes start their kitchens; "Kitchen" is the standard kitchen. The add-on kitchens
 * (Scenes.Pizza, Scenes.Baking, Scenes.Shelter) are reached only from behind the add-on check.
 */
using System.Collections.Generic;
using Cardboards;
using CS.CookingSchool;
using CS.GUI;
using CS.GUI.Common;
using CS.GUI.Elements;
using CS.GUI.Popups;
using CS.GUI.ScreenUI;
using CS.GUI.TV;
using RecipeMenu;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static SceneBuilding;

public static partial class Scenes
{
    public const string Boot = "Boot";
    public const string Kitchen = "Kitchen";

    /// <summary>
    /// Maps each scene name to the method that builds it. Kitchen and FoodNetworkKitchen both map
    /// to BuildKitchen, so those two names give the same standard kitchen. The shelter is
    /// registered through RegisterShelter instead of a direct RegisterScene call.
    /// </summary>
    public static void Register()
    {
        SceneManager.RegisterScene(Boot, BuildBoot);
        SceneManager.RegisterScene(GameManager.MenuScene, BuildMenu);
        SceneManager.RegisterScene(Kitchen, BuildKitchen);
        SceneManager.RegisterScene(FoodNetworkKitchen, BuildKitchen);
        SceneManager.RegisterScene(BakingKitchen, BuildBakingKitchen);
        SceneManager.RegisterScene(PizzaKitchen, BuildPizzaKitchen);
        RegisterShelter();
    }

    /// <summary>
    /// Input actions are defined first. Next comes the GameManager object with its managers and
    /// photo mode effects. OpenMenu is added last, after that object is active.
    /// </summary>
    private static void BuildBoot()
    {
        DefineInputActions();
        // Made inactive and only activated at the end, so GameManager already holds its
        // configurations when the object wakes, as with the kitchen's root.
        GameObject root = Object("GameManager", null, false);
        root.AddComponent<GameManager>().configurations = BuildConfigurations();
        root.AddComponent<Initialization>();
        root.AddComponent<MusicManager>();
        root.AddComponent<AchievementsManager>();
        BuildPhotoModeEffects(root.AddComponent<PhotoModeEffects>());
        root.SetActive(true);

        // OpenMenu sits on its own object, added after the GameManager object is switched on, so
        // its Start opens the menu once the boot objects exist.
        Add<OpenMenu>("Start");
    }

    /// <summary>Once the game is set up, the main menu opens.</summary>
    private class OpenMenu : MonoBehaviour
    {
        /// <summary>
        /// Start runs once, before this object's first frame, so the menu opens right after boot.
        /// </summary>
        private void Start()
        {
            // Boot has no earlier scene to leave, so QuitToMenu gets null.
            GameManager.Me.QuitToMenu(null);
        }
    }

    /// <summary>
    /// Builds the product setup for groups 1 to 6, with 1 and 2 unlocked at start and product 3
    /// connected to 4. It wraps that in the common configuration with input, then adds the game
    /// mode, baking, pizza and shelter parts.
    /// </summary>
    private static Configurations BuildConfigurations()
    {
        var products = ScriptableObject.CreateInstance<ProductsConfiguration>();
        products.UnlockedAtStartProductsIDs = new List<int> { 1, 2 };
        for (int id = 1; id <= 6; id++)
        {
            products.Groups.Add(ProductGroupOf(id));
        }
        products.connections = new List<ProductsConfiguration.Connection>
        {
            new ProductsConfiguration.Connection { productId = 3, connectedIds = new List<int> { 4 } },
        };

        var common = ScriptableObject.CreateInstance<CommonConfiguration>();
        common.Products = products;
        common.InputManager = BuildInputConfiguration();

        var configurations = ScriptableObject.CreateInstance<Configurations>();
        configurations.Common = common;
        // This call and AddPizzaConfiguration take the Configurations object itself, while baking
        // and shelter return their part to assign.
        BuildGameModesConfiguration(configurations);
        configurations.Baking = BuildBakingConfiguration();
        AddPizzaConfiguration(configurations);
        configurations.Shelter = BuildShelterConfiguration();
        return configurations;
    }

    /// <summary>
    /// Builds the whole standard kitchen under one root. It sets up constants, managers, recipes,
    /// skills and icons, then the player and camera, kitchen services, shelf products and the
    /// classic game service, then the GUI, TV and other screens. The root is activated only at the
    /// very end.
    /// </summary>
    private static void BuildKitchen()
    {
        // Built inactive and woken at the end, so every component wakes with its values set.
        Transform root = Object("Kitchen", null, false).transform;

        var constants = Add<Constants>("Constants", root);
        // Phases are listed in rising start hour: preparation at 8, serving at 12, cleaning at 20,
        // end of day at 22.
        constants.dayPhases = new List<Constants.DayPhase>
        {
            new Constants.DayPhase { type = DayTimeType.Preparation, startHour = 8 },
            new Constants.DayPhase { type = DayTimeType.Serve, startHour = 12 },
            new Constants.DayPhase { type = DayTimeType.Clean, startHour = 20 },
            new Constants.DayPhase { type = DayTimeType.EndDay, startHour = 22 },
        };
        // The minimum fame rises with each level: 0, 100, 300.
        constants.fameLevels = new List<FameInfo>
        {
            new FameInfo { level = 0, minFame = 0 },
            new FameInfo { level = 1, minFame = 100 },
            new FameInfo { level = 2, minFame = 300 },
        };
        constants.contestExperience = new List<int> { 300, 200, 100 };
        // The minimum experience rises with the level: 0, 100, 300, 600. Only level 2 unlocks
        // decoration.
        constants.ExperienceLevelsThreshold = new List<Constants.ExperienceLevel>
        {
            new Constants.ExperienceLevel { Level = 0, LevelMinExp = 0 },
            new Constants.ExperienceLevel { Level = 1, LevelMinExp = 100 },
            new Constants.ExperienceLevel { Level = 2, LevelMinExp = 300, UnlockDecoration = true },
            new Constants.ExperienceLevel { Level = 3, LevelMinExp = 600 },
        };

        Add<UnityEngine.EventSystems.EventSystem>("EventSystem", root);
        Add<PlayerStats>("PlayerStats", root);
        Add<EventsManager>("EventsManager", root).Set("contests", new List<Contest> { new Contest { ID = 7, day = 3, recipeIDs = { 2 } } });
        Add<ActionsManager>("ActionsManager", root);
        Add<ScreenGUI>("ScreenGUI", root);
        Add<CookSchoolManager>("CookSchool", root, false);
        Add<FirstPlayTutorial>("FirstPlayTutorial", root, false);

        var recipes = Add<RecipesManager>("RecipesManager", root);
        // Each call is RecipeAsset(id, workload, needed products...). For example, recipe 1 has
        // workload 0 and needs products 1 and 5.
        recipes.knownRecipes = new List<Recipe> { RecipeAsset(1, 0, 1, 5), RecipeAsset(2, 0, 2, 3), RecipeAsset(3, 0, 1, 2) };
        // The locked recipes have workload 1. Recipe 4 needs products 4 and 6.
        recipes.lockedRecipes = new List<Recipe> { RecipeAsset(4, 1, 4, 6), RecipeAsset(5, 1, 2, 6) };

        BuildSkillSystem(root);
        // The temperature ranges adjoin at 10 and 50 and together span -50 to 300. Product type
        // icons exist only for Liquid and Spice.
        Add<IconsBank>("IconsBank", root)
            .Set("temperatureIcon", new List<TemperatureIcon>
            {
                new TemperatureIcon { minTemperature = -50f, maxTemperature = 10f, icon = new Sprite("icon_cold") },
                new TemperatureIcon { minTemperature = 10f, maxTemperature = 50f, icon = new Sprite("icon_warm") },
                new TemperatureIcon { minTemperature = 50f, maxTemperature = 300f, icon = new Sprite("icon_hot") },
            })
            .Set("productTypeIcon", new List<ProductTypeIcon>
            {
                new ProductTypeIcon { ProductType = DishProductType.Liquid, icon = new Sprite("icon_liquid") },
                new ProductTypeIcon { ProductType = DishProductType.Spice, icon = new Sprite("icon_spice") },
            });
        Add<TextIconsBank>("TextIconsBank", root);

        Add<Player>("Player", root);
        var camera = Add<Camera>("Camera", root);
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0f, 1.5f, 0f);
        // FpsCamera receives the same Camera component as its normal camera.
        Add<FpsCamera>("FpsCamera", root).normalCamera = camera;

        var kitchenServices = Add<KitchenServicesComponent>("KitchenServices", root);
        // KitchenInput and Stands are children of the services object, and each is handed to the
        // services component.
        kitchenServices.Set("kitchenInput", Add<KitchenInput>("KitchenInput", kitchenServices.transform));
        kitchenServices.Set("stands", Add<Stands>("Stands", kitchenServices.transform));

        BuildProducts(root);

        // The time, day flow, products and menu service components all sit on this one object
        // beside ClassicGameService.
        GameObject service = Object("ClassicGameService", root);
        var products = service.AddComponent<StandardProductsManager>();
        // Group 6 is the cached object from BuildConfigurations, joining the unlocked groups 1 and
        // 2 at the start.
        products.additionalStartingProducts = new List<ProductGroup> { ProductGroupOf(6) };
        service.AddComponent<ClassicGameService>()
            .Set("time", service.AddComponent<StandardTimeManager>())
            .Set("dayFlow", service.AddComponent<StandardDayFlowManager>())
            .Set("products", products)
            .Set("menuService", service.AddComponent<MenuService>().Set("menuEnabled", true));

        BuildGUI(root);
        BuildTV(root);
        BuildPhotoMode(root);
        BuildRecipeScreens(root);
        BuildSandboxScreen(root);
        BuildKitchenObjects(root);
        BuildHoverWindow(root);

        // Activated last, after every component's values are set.
        root.gameObject.SetActive(true);
    }

    /// <summary>
    /// Makes a recipe named "recipe_" plus its id. The needed products are copied into a new list,
    /// and a call with no products gives an empty list.
    /// </summary>
    public static Recipe RecipeAsset(int id, int workloadIntensity, params int[] neededProducts)
    {
        var recipe = ScriptableObject.CreateInstance<Recipe>();
        recipe.name = "recipe_" + id;
        recipe.ID = id;
        recipe.WorkloadIntensity = workloadIntensity;
        recipe.neededProducts = new List<int>(neededProducts);
        return recipe;
    }

    /// <summary>
    /// Every perk and skill, as the skill system's asset holds them: skills cost 1, 2 and 3 points
    /// and give 10, 20 and 30 percent, the slower-getting ones 1.25, 1.5 and 2 times.
    /// </summary>
    private static void BuildSkillSystem(Transform root)
    {
        var skillSystem = Add<SkillSystem>("SkillSystem", root);
        // A perk's ID is its index in this array, from BetterCashGrantsFromRecipes at 0 to
        // MultiplePerDayPerk at 40. Reordering or inserting types changes the IDs.
        var perkTypes = new[]
        {
            typeof(BetterCashGrantsFromRecipes), typeof(BetterCookingPointGrantsFromRecipes), typeof(BetterDailyQuestRewards),
            typeof(BetterDecorationPrices), typeof(BetterExpReward), typeof(BetterFameOnStrike), typeof(BetterFameRewards),
            typeof(BetterLiquidPrices), typeof(BetterProductPrices), typeof(BetterRecipePrices), typeof(BetterRepairPrices),
            typeof(BetterSpicePrices), typeof(BetterTips), typeof(FasterRepairs), typeof(LighterEventScoreJudgment),
            typeof(LighterTasteJudgment), typeof(LongerCleaningPhaseTime), typeof(LongerOvertime),
            typeof(LongerPreparationPhaseTime), typeof(LongerRecipeTime), typeof(SlowerGettingBurnt), typeof(SlowerGettingCold),
            typeof(SlowerStandsDestruction), typeof(SmallerFameLost),
            typeof(BusyDay), typeof(Contacts), typeof(HeatProofGloves), typeof(LongRange), typeof(ManagersTrust), typeof(QuickSteps),
            typeof(Refund), typeof(SlowMotion), typeof(SteadyHand), typeof(ThermalVision), typeof(UnbreakableBottles),
            typeof(UnbreakablePlates), typeof(DishAnalyzerPerk), typeof(RerollPerk), typeof(ResetDishTimePerk),
            typeof(TimeEnhancerPerk), typeof(MultiplePerDayPerk),
        };

        for (int id = 0; id < perkTypes.Length; id++)
        {
            // Each perk gets its own child object named after its type. The cast throws
            // InvalidCastException for a type that is not a BasicPerk.
            var perk = (BasicPerk)Object(perkTypes[id].Name, skillSystem.transform).AddComponent(perkTypes[id]);
            perk.ID = id;
            if (perk is BasicSkill skill)
            {
                skill.SkillPointsCost = new List<float> { 1f, 2f, 3f };
                // MainValues holds four entries to the three costs. BetterExpReward takes 0, 12,
                // 14, 16, which the summary above does not list.
                skill.MainValues = perk is SlowerGettingBurnt || perk is SlowerGettingCold
                    ? new List<float> { 1f, 1.25f, 1.5f, 2f }
                    : perk is BetterExpReward ? new List<float> { 0f, 12f, 14f, 16f } : new List<float> { 0f, 0.1f, 0.2f, 0.3f };
            }
            else if (perk is MultiplePerDayPerk)
            {
                // Reached only for perks that are not a BasicSkill.
                perk.Set("maxUsesPerDay", 3);
            }
        }
    }

    /// <summary>
    /// The cache is static, so it lasts for the whole run, and every scene built later reuses the
    /// same group assets.
    /// </summary>
    private static readonly Dictionary<int, ProductGroup> productGroups = new Dictionary<int, ProductGroup>();

    private static ProductGroup ProductGroupOf(int id)
    {
        // ProductGroup is a ScriptableObject, so == null is also true for a destroyed group. A
        // group destroyed that way is made anew under the same id.
        if (!productGroups.TryGetValue(id, out ProductGroup group) || group == null)
        {
            group = ScriptableObject.CreateInstance<ProductGroup>();
            group.id = id;
            group.name = "product_" + id;
            productGroups[id] = group;
        }

        return group;
    }

    private static void BuildProducts(Transform root)
    {
        // Six products, product_1 to product_6, each holding its cached group.
        Transform shelf = Object("Shelf", root).transform;
        for (int id = 1; id <= 6; id++)
        {
            Add<Product>("product_" + id, shelf).group = ProductGroupOf(id);
        }
    }

    private static Button AddButton(string name, Transform parent)
    {
        return Add<Button>(name, parent);
    }

    /// <summary>
    /// Every window is created blocking input and gets a Confirm child button whose click closes
    /// that window.
    /// </summary>
    private static T Window<T>(string name, Transform parent) where T : GUIGenericWindow
    {
        var window = Add<T>(name, parent, false);
        window.blockInput = true;
        AddButton("Confirm", window.transform).onClick.AddListener(window.CloseWindow);
        return window;
    }

    /// <summary>
    /// Creates the kitchen GUI canvas and its windows. These are the contest and day summaries, day
    /// end, menu selection, dish analyzer, intercom, tutorial, settings, pause menu and default
    /// popup, plus the fader and day end background.
    /// </summary>
    private static void BuildGUI(Transform root)
    {
        // GUIKitchen's own object carries the Canvas and GraphicRaycaster, so its transform is the
        // canvas the windows go under.
        var gui = Add<GUIKitchen>("GUIKitchen", root);
        gui.gameObject.AddComponent<Canvas>();
        gui.gameObject.AddComponent<GraphicRaycaster>();
        BuildWindows(gui, root);
        Transform canvas = gui.transform;

        gui.contestSummary = Window<GUIContestSummary>("ContestSummary", canvas);
        gui.contestSummary
            .Set("placeText", Add<Text>("Place", gui.contestSummary.transform))
            .Set("scoreText", Add<Text>("Score", gui.contestSummary.transform))
            .Set("experienceText", Add<Text>("Experience", gui.contestSummary.transform))
            .Set("previousScoreText", Add<Text>("PreviousScore", gui.contestSummary.transform));
        gui.daySummary = Window<GUIDaySummary>("DaySummary", canvas);
        gui.daySummary
            .Set("dayText", Add<Text>("Day", gui.daySummary.transform))
            .Set("experienceText", Add<Text>("Experience", gui.daySummary.transform))
            .Set("previousExperienceText", Add<Text>("PreviousExperience", gui.daySummary.transform))
            .Set("contestPlaceText", Add<Text>("ContestPlace", gui.daySummary.transform));
        gui.dayend = Window<GUIDayEnd>("DayEnd", canvas);

        gui.menuSelection = Add<GUIMenuSelection>("MenuSelection", canvas, false);
        gui.menuSelection
            .Set("attendContestButton", AddButton("AttendContest", gui.menuSelection.transform))
            .Set("pickMenuButton", AddButton("PickMenu", gui.menuSelection.transform));

        gui.dishAnalyzerWindow = Window<GUIDishAnalyzerWindow>("DishAnalyzer", canvas);
        gui.dishAnalyzerWindow
            .Set("recipeName", Add<AutoLocalizedText>("Name", gui.dishAnalyzerWindow.transform))
            .Set("products", Add<Text>("Products", gui.dishAnalyzerWindow.transform));

        gui.intercom = Add<Intercom>("Intercom", canvas);
        var intercomMessage = Add<Text>("Message", gui.intercom.transform);
        intercomMessage.rectTransform.anchoredPosition = new Vector2(0f, 440f); // at the top of the screen, clear of the view
        gui.intercom.Set("messageText", intercomMessage);

        BuildTutorial(gui);
        BuildSettingsAndPopups(gui);
        BuildPauseMenu(gui);
        gui.defaultPopup = Popup<GUIPopup>("DefaultPopup", gui.transform); // after the pause menu: on an Escape, the menu sees its question open before the question closes

        gui.fader = Add<CanvasGroup>("Fader", canvas, false);
        // The fader starts fully transparent.
        gui.fader.alpha = 0f;
        gui.dayEndBackground = Object("DayEndBackground", canvas, false);
    }

    /// <summary>
    /// Builds the TV as a world-space canvas. It sets its sprites and anchor points, the orders
    /// grid with its icon prefab, recipe info and the day skipping panel with its recipes viewport.
    /// </summary>
    private static void BuildTV(Transform root)
    {
        GameObject tvObject = Object("TV", root);
        tvObject.AddComponent<Canvas>().renderMode = RenderMode.WorldSpace;
        tvObject.transform.position = new Vector3(0f, 1.5f, 1f);
        tvObject.AddComponent<GraphicRaycaster>();
        var tv = tvObject.AddComponent<TVUI>();
        Transform t = tvObject.transform;

        tv.Sprites = new TVUI.SpritesBase
        {
            standardBackground = new Sprite("tv_background"), highlightedBackground = new Sprite("tv_background_highlighted"),
            modifiedStandardBackground = new Sprite("tv_background_modified"), modifiedHighlightedBackground = new Sprite("tv_background_modified_highlighted"),
            standardMask = new Sprite("tv_mask"), modifiedMask = new Sprite("tv_mask_modified"),
            green = new Sprite("bar_green"), yellow = new Sprite("bar_yellow"), orange = new Sprite("bar_orange"), subzero = new Sprite("bar_subzero"),
            iconRibbons = new TVUI.SpritesBase.RibbonsBase
            {
                green = new Sprite("ribbon_green"), yellow = new Sprite("ribbon_yellow"), orange = new Sprite("ribbon_orange"), subzero = new Sprite("ribbon_subzero"),
            },
        };
        // Creates a named child of the TV at a position local to it.
        Transform Point(string name, Vector3 localPosition)
        {
            Transform point = Object(name, t).transform;
            point.localPosition = localPosition;
            return point;
        }

        // Top and bottom sit 0.3 above and below the centre. TopForward is also 0.1 toward -z, the
        // camera's side, since the TV at z 1 is given no rotation. Left is 0.5 to the side.
        tv.Set("top", Point("Top", new Vector3(0f, 0.3f, 0f)))
            .Set("bottom", Point("Bottom", new Vector3(0f, -0.3f, 0f)))
            .Set("topForward", Point("TopForward", new Vector3(0f, 0.3f, -0.1f)))
            .Set("left", Point("Left", new Vector3(-0.5f, 0f, 0f)))
            .Set("locker", Object("Locker", t, false))
            .Set("desktop", Object("Desktop", t));
        tv.cursorSprite = Object("Cursor", t, false).transform;

        tv.orders = Add<TVUIOrdersChoice>("Orders", t);
        // The order icon prefab is built under its own IconContent child of the TV.
        TVUIOrderIcon iconPrefab = BuildOrderIconPrefab(Object("IconContent", t).transform);
        tv.orders
            .Set("tv", tv)
            .Set("orderIconPrefab", iconPrefab)
            .Set("content", OrdersGrid(tv.orders.transform))
            .Set("perksPanel", Object("PerksPanel", tv.orders.transform));

        // Six order icons, 0.2 wide, in three columns and two rows on the TV's screen.
        static Transform OrdersGrid(Transform orders)
        {
            // The sizes agree: three 0.2 cells plus two 0.1 gaps make the width 0.8, and two rows
            // plus one gap make the height 0.5.
            var grid = Add<GridLayoutGroup>("Content", orders);
            ((RectTransform)grid.transform).sizeDelta = new Vector2(0.8f, 0.5f);
            grid.cellSize = new Vector2(0.2f, 0.2f);
            grid.spacing = new Vector2(0.1f, 0.1f);
            grid.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
            grid.constraintCount = 3;
            return grid.transform;
        }

        tv.recipeInfo = Add<TVUIRecipeInfo>("RecipeInfo", t, false);
        tv.recipeInfo.Set("recipeName", Add<AutoLocalizedText>("Name", tv.recipeInfo.transform));

        tv.daySkipPanel = Add<TVUIDaySkipping>("DaySkipping", t);
        Transform skip = tv.daySkipPanel.transform;
        // The viewport is a child of the TV, not of the day skipping panel, and is sized 400 by
        // 300.
        var viewport = Add<RectTransform>("RecipesViewport", t);
        viewport.sizeDelta = new Vector2(400f, 300f);
        tv.daySkipPanel
            .Set("tv", tv)
            .Set("panel", Object("Panel", skip, false))
            .Set("btnSkipTime", AddButton("SkipTime", skip))
            .Set("text", Add<AutoLocalizedText>("Text", skip))
            .Set("time", Add<TextMeshProUGUI>("Time", skip))
            .Set("tvBottomBar", Object("BottomBar", skip, false))
            .Set("pinRecipesHint", Object("PinRecipesHint", skip, false))
            .Set("recipesViewport", viewport)
            .Set("viewportHeightOffset", 60);
    }
}
