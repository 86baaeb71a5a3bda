/*
 * The shelter kitchen ("ShelterKitchen", reached from the shelter mode behind its purchase check):
 * its service with the factions, tutorials and days, its recipes, products and perks, the farm's
 * plant pots with their markers, the handbook and the end-of-day popup.
 */
using System.Collections.Generic;
using System.Linq;
using Baking.GUI.PhoneUI.Bakedex;
using Rewired;
using CS.GUI;
using Shelter;
using Shelter.Farm;
using Shelter.GUI;
using Shelter.GUI.DaySummary.Earnings;
using Shelter.GUI.Handbook;
using Shelter.Tutorial;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static SceneBuilding;

public static partial class Scenes
{
    /// <summary>
    /// Scene name under which RegisterShelter files the kitchen builder; anything that loads the
    /// shelter kitchen by this name reaches BuildShelterKitchen.
    /// </summary>
    public const string ShelterKitchen = "ShelterKitchen";

    /// <summary>
    /// Pairs the scene name with its builder, so the scene's contents are built by
    /// BuildShelterKitchen on demand rather than here.
    /// </summary>
    private static void RegisterShelter()
    {
        SceneManager.RegisterScene(ShelterKitchen, BuildShelterKitchen);
    }

    /// <summary>The actions the shelter's handbook and end-of-day popup read, with their keys and pad buttons.</summary>
    private static readonly (string name, string key, string padButton)[] shelterActions =
    {
        ("ShelterHandbookToggle", "H", "Back"),
        ("ShelterHandbookAccept", "Return", "A"),
        ("ShelterHandbookBack", "Backspace", "B"),
        ("ShelterHandbookNextPage", "PageDown", "Right Shoulder"),
        ("ShelterHandbookPreviousPage", "PageUp", "Left Shoulder"),
        ("ShelterHandbookPinRecipe", "P", "Y"),
        ("Shelter Day Summary Accept", "Space", "X"),
    };

    /// <summary>
    /// Appends the shelter actions after the entries of the existing actions array, so their ids
    /// never collide with them: if actions held 20 entries, the seven shelter actions would take
    /// ids 20 to 26 in table order. The shelter map category is then registered with id 3.
    /// </summary>
    private static void DefineShelterInputActions()
    {
        // The table order fixes the ids, so reordering shelterActions changes which id each action
        // gets.
        for (int i = 0; i < shelterActions.Length; i++)
        {
            ReInput.AddAction(actions.Length + i, shelterActions[i].name, InputActionType.Button, shelterActions[i].name);
        }

        ReInput.AddMapCategory(3, "Shelter");
    }

    /// <summary>
    /// Files every shelter action under the "Shelter" category and builds its bindings from the
    /// same table. The keyboard maps and the Xbox One pad map therefore always cover the same seven
    /// actions.
    /// </summary>
    private static void AddShelterInputMaps(InputManagerConfiguration configuration, List<ActionMapCategory> categories)
    {
        // One category entry per action, with the action name kept exactly as in the table,
        // including the spaced "Shelter Day Summary Accept".
        categories.AddRange(shelterActions.Select(a => new ActionMapCategory { ActionName = a.name, CategoryName = "Shelter" }));
        // Both keyboard layouts get identical key codes, so the shelter keys do not move on
        // AZERTY.
        foreach (string layout in new[] { "QWERTY", "AZERTY" })
        {
            // Each pair is an action name and its binding attribute; for example, the toggle
            // becomes ("ShelterHandbookToggle", "keyCode=\"H\"").
            configuration.DefaultKeyboardMaps.Add(Map("Shelter", layout, shelterActions.Select(a => (a.name, $"keyCode=\"{a.key}\"")).ToArray()));
        }

        // Pad bindings use element names instead of key codes; for example, the pin action becomes
        // elementName="Y".
        configuration.XoneJoystickMaps.Add(Map("Shelter", "Default", shelterActions.Select(a => (a.name, $"elementName=\"{a.padButton}\"")).ToArray()));
    }

    /// <summary>
    /// Gives the shelter one radioactivity value per product id, from 1 to 6.
    /// </summary>
    private static ShelterConfiguration BuildShelterConfiguration()
    {
        var shelter = ScriptableObject.CreateInstance<ShelterConfiguration>();
        // Index i holds the value for product id i + 1.
        int[] radioactivity = { 0, 1, 0, 3, 2, 5 };
        // The loop starts at id 1 and reads index id - 1. Product 1 gets 0, product 4 gets 3, and
        // product 6 gets 5.
        for (int id = 1; id <= radioactivity.Length; id++)
        {
            shelter.ProductsRadioactivity.Add(new ShelterConfiguration.ProductRadioactivity { productId = id, radioactivity = radioactivity[id - 1] });
        }

        return shelter;
    }

    private static void BuildShelterKitchen()
    {
        // The root starts inactive and is only switched on at the very end. Every component below
        // is therefore added and wired before Unity runs Awake or OnEnable on any of them.
        Transform root = Object("ShelterKitchen", null, false).transform;
        // The shelter's day, phase by phase: preparation from 6, service from 8, cleaning from 18, closing at 20.
        var constants = Add<Constants>("Constants", root);
        // The phase index doubles as the DayTimeType value, so the enum's first four values must
        // follow this order. For example, index 2 becomes (DayTimeType)2 with startHour 18.
        constants.dayPhases = new[] { 6, 8, 18, 20 }.Select((hour, phase) => new Constants.DayPhase { type = (DayTimeType)phase, startHour = hour }).ToList();
        // A single default fame level, so fameLevels is never empty.
        constants.fameLevels = new List<FameInfo> { new FameInfo() };
        Add<PlayerStats>("PlayerStats", root);
        Add<EventsManager>("EventsManager", root);
        Add<UnityEngine.EventSystems.EventSystem>("EventSystem", root);
        Add<TextIconsBank>("TextIconsBank", root);
        var camera = Add<Camera>("Camera", root);
        // The MainCamera tag lets Camera.main find this camera.
        camera.tag = "MainCamera";
        var kitchenServices = Add<KitchenServicesComponent>("KitchenServices", root);
        // The input and stands objects are children of the services object, and the services
        // component holds references to both.
        kitchenServices.Set("kitchenInput", Add<KitchenInput>("KitchenInput", kitchenServices.transform));
        kitchenServices.Set("stands", Add<Stands>("Stands", kitchenServices.transform));

        var recipes = Add<RecipesManager>("RecipesManager", root);
        recipes.active = false;
        // Needed products are passed as listed, duplicates included: recipe 101 names product 2
        // twice. The product ids used (1 to 6) are the ones given radioactivity in
        // BuildShelterConfiguration.
        recipes.knownRecipes = new List<Recipe> { ShelterRecipe(101, 1, 2, 2), ShelterRecipe(102, 4, 5), ShelterRecipe(103, 1, 3) };
        // Locked recipes use the same product ids. Recipe 104 needs only product 6, the most
        // radioactive one (5).
        recipes.lockedRecipes = new List<Recipe> { ShelterRecipe(104, 6), ShelterRecipe(105, 2, 4) };
        // Only the first known recipe, 101, gets dish components: a broth with two step
        // descriptions and meat with one.
        recipes.knownRecipes[0].components = new List<Recipes.DishComponentData>
        {
            DishComponent("component_broth", "broth_boil", "broth_season"),
            DishComponent("component_meat", "meat_fry"),
        };
        // Icons are assigned only after the products exist, since the loop below looks them up in
        // the hierarchy.
        BuildProducts(root);
        // Passing true includes products on inactive objects; the whole root is still inactive at
        // this point.
        foreach (Product product in root.GetComponentsInChildren<Product>(true))
        {
            // Each product's group icon is named from the group's name. For example, a group named
            // "meat" gets "icon_meat".
            product.group.icon = new Sprite("icon_" + product.group.name);
        }

        var skills = Add<ShelterSkillSystem>("ShelterSkillSystem", root);
        // Each perk becomes its own child object named after its type. The cast requires every
        // type listed here to derive from BasicPerk.
        System.Type[] perkTypes = { typeof(ThermalVision), typeof(SteadyHand), typeof(QuickSteps) };
        // Perk ids are 200 plus the index: ThermalVision gets 200, SteadyHand 201, and QuickSteps
        // 202.
        for (int id = 0; id < perkTypes.Length; id++)
        {
            ((BasicPerk)Object(perkTypes[id].Name, skills.transform).AddComponent(perkTypes[id])).ID = 200 + id;
        }

        // This list has to name the same ids the loop above assigned.
        skills.Set("availablePerksIds", new List<int> { 200, 201, 202 });

        Transform gui = Add<Canvas>("ShelterGUI", root).transform;
        // The popup is built first because BuildShelterService hands it to the day-flow manager.
        GUIShelterEndDayPopup endDayPopup = BuildShelterEndDayPopup(gui);
        BuildShelterService(root, endDayPopup);
        BuildHandbook(gui);
        BuildFarm(root, gui);
        BuildShelterHovers(root);
        // A dish set at the checkout before the player has chosen the faction it goes to.
        Add<Shelter.Checkout.ShelterCheckoutDish>("UnassignedDish", root).DishContainer = HoverThing<Container>("UnassignedDishPlate", root, new Vector3(2.4f, 1f, 1.2f));

        // Activating the root last starts every component at once, with all references already
        // filled.
        root.gameObject.SetActive(true);
    }

    /// <summary>
    /// Wraps RecipeAsset, passing 0 as its second argument, and attaches an image named from the
    /// id; recipe 103, for example, gets "recipe_103".
    /// </summary>
    private static Recipe ShelterRecipe(int id, params int[] neededProducts)
    {
        Recipe recipe = RecipeAsset(id, 0, neededProducts);
        recipe.image = new Sprite("recipe_" + id);
        return recipe;
    }

    /// <summary>
    /// Builds the component data around a fresh DishComponent asset. The descriptions are copied
    /// into a new list, so later changes to the params array do not reach the asset.
    /// </summary>
    private static Recipes.DishComponentData DishComponent(string name, params string[] descriptions)
    {
        var component = ScriptableObject.CreateInstance<Recipes.DishComponent>();
        component.descriptions = new List<string>(descriptions);
        return new Recipes.DishComponentData { ComponentName = name, data = component };
    }

    /// <summary>
    /// Builds the game service object: factions, tutorials and managers all sit on the one
    /// "ShelterGameService" object, and ShelterGameService is wired to each of them.
    /// </summary>
    private static void BuildShelterService(Transform root, GUIShelterEndDayPopup endDayPopup)
    {
        GameObject service = Object("ShelterGameService", root);
        var factions = service.AddComponent<ShelterFactionsService>();
        // Faction 1 is the one set active here. It holds recipes 101 and 102, one quest and two
        // orders.
        factions.Factions.Add(new ShelterFaction
        {
            ID = 1, NameLocalizationId = "faction_traders", IsActive = true, RecipeIDs = new List<int> { 101, 102 },
            Quests = new List<FactionQuest>
            {
                new FactionQuest
                {
                    // One quest with two rewards. Its first requirement tracks progress up to 3
                    // and shows it; the second keeps every other field at its default.
                    Name = "quest_supplies", DescriptionActive = "quest_supplies_desc", RewardNames = new List<string> { "reward_cash", "reward_seeds" },
                    Requirements = new List<FactionQuestRequirement>
                    {
                        new FactionQuestRequirement { DescriptionLocalizationId = "requirement_stew", RequiredProgress = 3, DisplayProgress = true },
                        new FactionQuestRequirement { DescriptionLocalizationId = "requirement_visit" },
                    },
                },
            },
            Orders = new List<FactionOrder>
            {
                new FactionOrder
                {
                    // Penalties are stored as negative amounts. The first order pays 120 for two
                    // portions of recipe 101 within 3 days, or costs 40.
                    OrderRequirements = new List<FactionOrderRequirement> { new FactionOrderRequirement { RecipeID = 101, Amount = 2 } },
                    CashReward = 120f, CashPenalty = -40f, DaysLeft = 3,
                },
                new FactionOrder
                {
                    OrderRequirements = new List<FactionOrderRequirement> { new FactionOrderRequirement { RecipeID = 102, Amount = 1 } },
                    CashReward = 60f, CashPenalty = -20f, DaysLeft = 2,
                },
            },
        });
        // Faction 2 is built without IsActive, quests or orders, and owns only recipe 103.
        factions.Factions.Add(new ShelterFaction { ID = 2, NameLocalizationId = "faction_raiders", RecipeIDs = new List<int> { 103 } });

        // The tutorial is a plain object, not a component; its only holder is the game service
        // wired below.
        var tutorial = new ShelterTutorial();
        // Two of the three tutorials are flagged to show during the tutorial; the boosters one is
        // not.
        tutorial.GlobalData.Tutorials = new List<ShelterTutorialConfigurationData>
        {
            Tutorial("tutorial_farm", "tutorial_farm_msg", true),
            Tutorial("tutorial_boosters", "tutorial_boosters_msg", false),
            Tutorial("tutorial_factions", "tutorial_factions_msg", true),
        };

        // Kept in a local because the same instance is passed to the game service.
        var products = service.AddComponent<StandardProductsManager>();
        // Time, day flow and products are added to the same object they are wired from. The
        // day-flow manager receives the end-of-day popup built earlier.
        service.AddComponent<ShelterGameService>()
            .Set("time", service.AddComponent<StandardTimeManager>())
            .Set("dayFlow", service.AddComponent<ShelterDayFlowManager>().Set("endDayPopup", endDayPopup))
            .Set("products", products)
            .Set("tutorial", tutorial)
            .Set("factionsService", factions);
    }

    /// <summary>
    /// The attached image's name is derived from the title id; "tutorial_farm", for example, gets
    /// "tutorial_farm_image".
    /// </summary>
    private static ShelterTutorialConfigurationData Tutorial(string title, string message, bool showDuringTutorial)
    {
        var data = new ShelterTutorialConfigurationData { TutorialTitleID = title, TutorialMsgLocalizationID = message, ShowDuringTutorial = showDuringTutorial };
        data.AttachedImage.Asset = new Sprite(title + "_image");
        return data;
    }

    private static GUIShelterEndDayPopup BuildShelterEndDayPopup(Transform gui)
    {
        // The popup starts hidden.
        var popup = Add<GUIShelterEndDayPopup>("EndDayPopup", gui, false);
        Transform t = popup.transform;
        // The animator fades the popup through the popup's own CanvasGroup, which must already
        // exist when it is read here.
        var animator = popup.gameObject.AddComponent<GUIWindowAnimator>();
        animator.Set("canvasGroup", popup.CanvasGroup);
        popup.Set("skipCleanupButton", AddButton("Skip", t)).Set("windowAnimator", animator);

        var stars = Add<GUIShelterStars>("Stars", t);
        var starsImage = Add<Image>("Image", stars.transform);
        // The stars' count-to-sprite pairs are a type of their own that only the inspector fills.
        System.Type setupType = typeof(GUIShelterStars).GetNestedType("StarSetup", System.Reflection.BindingFlags.NonPublic);
        // The list is built through MakeGenericType so its element type is exactly StarSetup,
        // matching the field's declared list type.
        var setups = (System.Collections.IList)System.Activator.CreateInstance(typeof(List<>).MakeGenericType(setupType));
        // Six setups, for star counts 0 through 5 inclusive.
        for (int count = 0; count <= 5; count++)
        {
            // Passing true lets Activator use a non-public parameterless constructor.
            object setup = System.Activator.CreateInstance(setupType, true);
            // GetField with a name alone finds only public instance fields. starsCount and sprite
            // must therefore be public on StarSetup, or GetField returns null and SetValue throws.
            setupType.GetField("starsCount").SetValue(setup, count);
            // Sprite names follow the count: three stars pair with "stars_3".
            setupType.GetField("sprite").SetValue(setup, new Sprite("stars_" + count));
            setups.Add(setup);
        }

        stars.Set("image", starsImage).Set("setups", setups);

        // One row per earnings line (sales, orders, costs). Each row starts hidden and gets its
        // own single animated entry.
        Transform earnings = Object("Earnings", t).transform;
        foreach (string row in new[] { "Sales", "Orders", "Costs" })
        {
            var element = Add<ShelterDayEarningsListElement>(row, earnings, false);
            var entry = Add<GUIAnimatedEntryElement>("Entry", element.transform);
            // Each entry fades through a CanvasGroup on its own object.
            entry.Set("canvasGroup", entry.gameObject.AddComponent<CanvasGroup>());
            element.Set("label", Add<TextMeshProUGUI>("Label", element.transform))
                .Set("value", Add<TextMeshProUGUI>("Value", element.transform))
                .Set("bottomDivider", Add<Image>("Divider", element.transform))
                .Set("animatedElements", new List<GUIAnimatedEntryElement> { entry });
        }

        return popup;
    }

    private static void BuildFarm(Transform root, Transform gui)
    {
        // Plant pot markers are parented under this object's "Markers" child.
        var enviro = Add<EnviroGUI>("EnviroGUI", gui);
        enviro.Set("markersParent", Object("Markers", enviro.transform).transform);

        // The marker is a prefab with a RectTransform, combining the fill bars, the timer and
        // thermometer icons, and a fader.
        GameObject prefab = Engine.CreatePrefab("PlantPotMarker", typeof(RectTransform));
        var marker = prefab.AddComponent<EGUIPlantPotMarker>();
        var fader = prefab.AddComponent<GUIFader>();
        fader.Set("canvasGroup", prefab.AddComponent<CanvasGroup>());
        marker.Set("fader", fader)
            .Set("greenFill", Add<RectTransform>("GreenFill", prefab.transform))
            .Set("orangeFill", Add<RectTransform>("OrangeFill", prefab.transform))
            .Set("timerIcon", Object("TimerIcon", prefab.transform))
            .Set("thermometerIcon", Object("ThermometerIcon", prefab.transform));
        // Markers are spawned from this prefab and raised 0.5 units above their pot.
        Add<EGUIShelter>("EGUIShelter", gui)
            .Set("plantPotMarkerPrefab", marker)
            .Set("plantPotMarkerOffset", new Vector3(0f, 0.5f, 0f));

        Add<RepairMode>("RepairMode", root);
        Transform farm = Object("Farm", root).transform;
        // Two pots, at x = 0 and x = 1, at height 1 and depth 3.
        for (int i = 0; i < 2; i++)
        {
            GameObject pot = Object("PlantPot" + i, farm);
            pot.transform.position = new Vector3(i, 1f, 3f);
            // A booster is put on the pot's soil, a spot that takes boosters only.
            var boosterSpot = Slot<DummySpawnPoint>("BoosterSlot", pot.transform, 70 + i, MovableDestination.UniqueID);
            boosterSpot.transform.localPosition = new Vector3(0f, 0.15f, 0f);
            // The 601 here is the same value given to the booster at the bottom of this method.
            boosterSpot.uniqueId = new List<int> { 601 };
            pot.AddComponent<PlantPotBoosters>().Set("boosterSpawnPoint", boosterSpot);
            // Each pot carries both its booster handler and a seedling child.
            pot.AddComponent<PlantPot>().Set("seedling", Add<Seedling>("Seedling", pot.transform));
        }

        // A single booster, carrying 601, placed at x = 2 beside the two pots.
        Movable<Booster>("Booster", 72, 601, MovableDestination.Any).transform.position = new Vector3(2f, 1f, 3f);
    }

    /// <summary>
    /// Builds a scroll rect with a Content child as its content and a Scrollbar child as its
    /// vertical scrollbar.
    /// </summary>
    private static ScrollRect ScrollView(string name, Transform parent)
    {
        var scroll = Add<ScrollRect>(name, parent);
        scroll.content = Add<RectTransform>("Content", scroll.transform);
        scroll.verticalScrollbar = Add<Scrollbar>("Scrollbar", scroll.transform);
        return scroll;
    }

    /// <summary>
    /// A label whose text is filled in through localization.
    /// </summary>
    private static AutoLocalizedTextMeshProUGUI Label(string name, Transform parent) => Add<AutoLocalizedTextMeshProUGUI>(name, parent);

    /// <summary>
    /// Builds one sort control per value of GenericGridContentSortType, so adding an enum value
    /// adds a control. Each control's "Selected" child starts hidden.
    /// </summary>
    private static List<GUIHandbookSortControl> SortControls(Transform parent)
    {
        var controls = new List<GUIHandbookSortControl>();
        foreach (GenericGridContentSortType type in System.Enum.GetValues(typeof(GenericGridContentSortType)))
        {
            var control = Add<GUIHandbookSortControl>("Sort" + type, parent);
            control.Set("sortType", type).Set("button", control.gameObject.AddComponent<Button>())
                .Set("selectedPresentation", Object("Selected", control.transform, false));
            controls.Add(control);
        }

        return controls;
    }

    private static void BuildHandbook(Transform gui)
    {
        // The pages' parts let go of the handbook when they are destroyed, so it comes after them.
        GameObject window = Object("HandbookWindow", gui, false);
        Transform w = window.transform;
        // The page order in this list is recipes, tutorials, quests, perks, then faction quests;
        // only the last is created in place, without its own builder.
        Add<GUIHandbook>("Handbook", gui).Set("window", window).Set("views", new List<GUIHandbookViewBase>
        {
            BuildRecipesPage(w), BuildTutorialsPage(w), BuildQuestsPage(w), BuildPerksPage(w),
            Add<GUIHandbookFactionsQuestsView>("FactionsQuests", w, false),
        });
    }

    /// <summary>
    /// The recipes page has a split grid and a details view. The left half sits in plain content
    /// that relays its scroll events to the right scroll rect, so both halves move with the right
    /// scroll.
    /// </summary>
    private static GUIHandbookViewBase BuildRecipesPage(Transform window)
    {
        var view = Add<GUIHandbookRecipesView>("Recipes", window, false);
        Transform t = view.transform;
        var search = Add<TMP_InputField>("Search", t);
        GameObject gridPresentation = Object("Grid", t);
        Transform g = gridPresentation.transform;

        GameObject prefab = Engine.CreatePrefab("RecipeElement", typeof(RectTransform));
        Transform p = prefab.transform;
        var element = prefab.AddComponent<GUIHandbookRecipesGridElement>();
        // The locked and unlocked presentations are both built; each element chooses between them
        // per recipe. The pin mark and the unpin button start hidden.
        element.Set("unlockedPresentation", Object("Unlocked", p))
            .Set("lockedPresentation", Object("Locked", p))
            .Set("hoverCanvasGroup", Add<CanvasGroup>("Hover", p))
            .Set("hoverAnimationSeconds", 0.2f)
            .Set("recipeNameLabel", Label("Name", p))
            .Set("radiationLabel", Add<TextMeshProUGUI>("Radiation", p))
            .Set("recipeIconImage", Add<Image>("Icon", p))
            .Set("detailsButton", AddButton("Details", p))
            .Set("pinButton", AddButton("Pin", p))
            .Set("unpinButton", Add<Button>("Unpin", p, false))
            .Set("targetSelectable", prefab.AddComponent<Selectable>())
            .Set("pinnedActiveGameObjects", new List<GameObject> { Object("PinnedMark", p, false) })
            .Set("unpinnedActiveGameObjects", new List<GameObject>());

        // Only the right side is a real ScrollRect; the left side is a plain RectTransform.
        ScrollRect right = ScrollView("Right", g);
        var leftContent = Add<RectTransform>("LeftContent", g);
        leftContent.gameObject.AddComponent<GUIHandbookRecipesScrollRectEventsRepeater>().Set("scrollRectToRepeatEvents", right);
        RectTransform leftSpawn = Add<RectTransform>("LeftGrid", leftContent);
        RectTransform rightSpawn = Add<RectTransform>("RightGrid", right.content);
        var leftGrid = leftSpawn.gameObject.AddComponent<GridLayoutGroup>();
        var rightGrid = rightSpawn.gameObject.AddComponent<GridLayoutGroup>();
        // Both halves are given the same column count, 3.
        leftGrid.constraintCount = 3;
        rightGrid.constraintCount = 3;
        leftContent.sizeDelta = new Vector2(600f, 800f);
        // The joystick updater drives the right-hand scroll rect.
        var updater = new GUIJoystickScrollViewUpdater().Set("scrollRect", right);
        var grid = Add<GUIHandbookRecipesGrid>("RecipesGrid", g);
        // Moving up from the grid leads to the search field. Pooled elements wait under a hidden
        // "Pool" object.
        grid.Set("recipeGridElementTemplate", element)
            .Set("leftSideGrid", leftGrid).Set("rightSideGrid", rightGrid)
            .Set("leftSideContentRectTransform", leftContent)
            .Set("rightSideScrollRect", right)
            .Set("pooledElementsParent", Object("Pool", g, false))
            .Set("leftSideGridSpawnParent", leftSpawn)
            .Set("rightSideGridSpawnParent", rightSpawn)
            .Set("gridJoystickScrollUpdater", updater)
            .Set("upSelectables", new List<Selectable> { search });

        // The details view starts hidden; its contents scroll inside the "Description" scroll
        // view.
        var details = Add<GUIHandbookRecipeDetailsView>("Details", t, false);
        Transform d = details.transform;
        ScrollRect description = ScrollView("Description", d);

        GameObject ingredientPrefab = Engine.CreatePrefab("Ingredient", typeof(RectTransform));
        var ingredient = ingredientPrefab.AddComponent<RecipeIngredientElement>();
        ingredient.Set("iconImage", Add<Image>("Icon", ingredientPrefab.transform))
            .Set("nameLabel", Label("Name", ingredientPrefab.transform))
            .Set("filledPresentation", Object("Filled", ingredientPrefab.transform))
            .Set("emptyPresentation", Object("Empty", ingredientPrefab.transform, false));
        var ingredients = Add<GUIShelterHandbookRecipeIngredientsGrid>("Ingredients", description.content);
        // The ingredients grid spawns at least four elements, even for a recipe with fewer
        // ingredients, such as 103 with two. The empty presentation starts hidden.
        ingredients.Set("minimumElementsToSpawn", 4).Set("templateToSpawn", ingredient).Set("spawnRoot", ingredients.transform);

        GameObject componentPrefab = Engine.CreatePrefab("Component", typeof(RectTransform));
        var component = componentPrefab.AddComponent<GUIShelterHandbookRecipeComponentInfo>();
        component.Set("componentNameLabel", Label("Name", componentPrefab.transform))
            .Set("componentDescriptionLabel", Label("Description", componentPrefab.transform));

        // The details view receives the component template and its parent inside the scrolling
        // description.
        details.Set("backButton", AddButton("Back", d))
            .Set("pinButton", AddButton("Pin", d))
            .Set("unpinButton", AddButton("Unpin", d))
            .Set("recipeNameLabel", Label("Name", d))
            .Set("recipeFactionNameLabel", Label("Faction", d))
            .Set("recipeRadiationLabel", Add<TextMeshProUGUI>("Radiation", d))
            .Set("recipeIconImage", Add<Image>("Icon", d))
            .Set("descriptionScrollRect", description)
            .Set("recipeIngredientsGrid", ingredients)
            .Set("recipeComponentPrefab", component)
            .Set("recipeComponentsParent", Add<RectTransform>("Components", description.content));

        // Grid and details each have their own presentation list, which the view switches between.
        // The back hint starts hidden, while the select and pin hints start shown.
        view.Set("recipesGridPresentations", new List<GameObject> { gridPresentation })
            .Set("recipesDetailsPresentations", new List<GameObject> { details.gameObject })
            .Set("recipeDetailsView", details)
            .Set("handbookRecipesGrid", grid)
            .Set("searchInputField", search)
            .Set("recipesGridContentSortControls", SortControls(t))
            .Set("selectRecipeHint", Object("SelectHint", t))
            .Set("backFromRecipeDetailsHint", Object("BackHint", t, false))
            .Set("pinUnpinRecipeHint", Object("PinHint", t));
        return view;
    }

    /// <summary>
    /// The tutorials page has a searchable list of tutorial entries and a presentation area for the
    /// selected one.
    /// </summary>
    private static GUIHandbookViewBase BuildTutorialsPage(Transform window)
    {
        var view = Add<GUIHandbookTutorialsView>("Tutorials", window, false);
        Transform t = view.transform;
        var search = Add<TMP_InputField>("Search", t);

        GameObject prefab = Engine.CreatePrefab("TutorialElement", typeof(RectTransform));
        var element = prefab.AddComponent<GUIHandbookTutorialsGridElement>();
        // Names are drawn yellow once confirmed and white otherwise. The selected and confirmed
        // marks start hidden.
        element.Set("tutorialNameLabel", Label("Name", prefab.transform))
            .Set("confirmedNameLabelColor", Color.yellow)
            .Set("normalNameLabelColor", Color.white)
            .Set("selectedGameObject", Object("Selected", prefab.transform, false))
            .Set("confirmedGameObject", Object("Confirmed", prefab.transform, false))
            .Set("viewTutorialButton", AddButton("View", prefab.transform))
            .Set("targetSelectable", prefab.AddComponent<Selectable>());

        ScrollRect list = ScrollView("List", t);
        var grid = Add<GUIHandbookTutorialsGrid>("TutorialsGrid", t);
        // Active elements live in the list's content; the grid scrolls at speed 10 and leads up to
        // the search field.
        grid.Set("tutorialElementTemplate", element)
            .Set("activeElementsParent", list.content.gameObject)
            .Set("pooledElementsParent", Object("Pool", t, false))
            .Set("gridScrollRect", list)
            .Set("gridJoystickScrollUpdater", new GUIJoystickScrollViewUpdater().Set("scrollRect", list))
            .Set("upSelectables", new List<Selectable> { search })
            .Set("scrollSpeed", 10f);

        var presentation = Add<GUIHandbookTutorialPresentation>("Presentation", t);
        presentation.Set("tutorialIconImage", Add<Image>("Image", presentation.transform))
            .Set("tutorialDescriptionLabel", Label("Text", presentation.transform))
            .Set("gridScrollRect", ScrollView("Scroll", presentation.transform));

        view.Set("tutorialsGrid", grid)
            .Set("tutorialPresentation", presentation)
            .Set("searchInputField", search)
            .Set("recipesGridContentSortControls", SortControls(t))
            .Set("selectInputHint", Object("SelectHint", t, false));
        return view;
    }

    /// <summary>
    /// The quests page shows one faction quest, with its requirements, and a grid of faction
    /// orders.
    /// </summary>
    private static GUIHandbookViewBase BuildQuestsPage(Transform window)
    {
        var view = Add<GUIHandbookQuestsView>("Quests", window, false);
        Transform t = view.transform;

        GameObject requirementPrefab = Engine.CreatePrefab("Requirement", typeof(RectTransform));
        var requirement = requirementPrefab.AddComponent<GUIHandbookFactionQuestRequirement>();
        // The completed format wraps the description in the TextMeshPro <s> tag, striking it
        // through; the plain format shows it unchanged.
        requirement.Set("notCompletedCheckmark", Object("NotCompleted", requirementPrefab.transform))
            .Set("completedCheckmark", Object("Completed", requirementPrefab.transform, false))
            .Set("descriptionLabel", Add<TextMeshProUGUI>("Description", requirementPrefab.transform))
            .Set("notCompletedDescriptionLabelFormat", "{0}")
            .Set("completedDescriptionLabelFormat", "<s>{0}</s>");

        var quest = Add<GUIHandbookFactionQuest>("Quest", t);
        Transform q = quest.transform;
        quest.Set("requirementTemplate", requirement)
            .Set("requirementsParent", Object("Requirements", q))
            .Set("factionNameLabel", Label("Faction", q))
            .Set("questNameLabel", Label("Name", q))
            .Set("descriptionLabel", Label("Description", q))
            .Set("rewardLabel", Label("Reward", q))
            .Set("questsGridScrollRect", ScrollView("Scroll", q));

        GameObject orderPrefab = Engine.CreatePrefab("Order", typeof(RectTransform));
        Transform o = orderPrefab.transform;
        var order = orderPrefab.AddComponent<GUIHandbookFactionOrdersGridElement>();
        // Each order element can show either an empty slot or a concrete order with days left,
        // reward and penalty.
        order.Set("nullOrderPresentation", Object("NoOrder", o))
            .Set("concreteOrderPresentation", Object("Order", o))
            .Set("factionNameLabel", Label("Faction", o))
            .Set("requirementLabel", Label("Requirement", o))
            .Set("remainingTimeLabel", Add<TextMeshProUGUI>("DaysLeft", o))
            .Set("cashRewardLabel", Add<TextMeshProUGUI>("Reward", o))
            .Set("cashPenaltyLabel", Add<TextMeshProUGUI>("Penalty", o));

        var orders = Add<GUIHandbookFactionOrdersGrid>("Orders", t);
        // Orders are spawned from the template into "Active" and pooled under a hidden "Pool".
        orders.Set("questElementTemplate", order)
            .Set("activeElementsParent", Object("Active", orders.transform))
            .Set("pooledElementsParent", Object("Pool", orders.transform, false));

        view.Set("factionQuest", quest).Set("factionOrdersGrid", orders);
        return view;
    }

    /// <summary>
    /// Builds a fixed set of three perk elements, matching the three ids in availablePerksIds. Each
    /// has activate and deactivate buttons and a hidden selected mark.
    /// </summary>
    private static GUIHandbookViewBase BuildPerksPage(Transform window)
    {
        var view = Add<GUIHandbookPerksView>("Perks", window, false);
        var elements = new List<GUIHandbookPerkElement>();
        for (int i = 0; i < 3; i++)
        {
            var element = Add<GUIHandbookPerkElement>("Perk" + i, view.transform);
            Transform e = element.transform;
            element.Set("iconImage", Add<Image>("Icon", e))
                .Set("nameLabel", Add<TextMeshProUGUI>("Name", e))
                .Set("descriptionLabel", Add<TextMeshProUGUI>("Description", e))
                .Set("activateButton", AddButton("Activate", e))
                .Set("deactivateButton", AddButton("Deactivate", e))
                .Set("selectedPresentation", Object("Selected", e, false));
            elements.Add(element);
        }

        view.Set("availablePerkElements", elements).Set("selectInputHint", Object("SelectHint", view.transform, false));
        return view;
    }
}
