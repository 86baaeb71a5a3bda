/*
 * The pizza add-on's kitchen ("PizzaKitchen", the scene the pizza mode loads; it is reached only
 * from behind the add-on's purchase check) and the add-on's configuration. The kitchen holds two
 * decoration spots (a pizza on one, dough on the other) with the bain-maries, sauce pot and rolling
 * pin beside them, the decoration tools, the oven, and the pizza GUI: the decoration window, the
 * oven panels, the order timer, the score stars and the phone's recipes app; beside the hover
 * things, a stack of bowls that costs nothing.
 */
using System.Collections.Generic;
using Baking.GUI.PhoneUI;
using CS.GUI;
using Pizza;
using Pizza.Decoration;
using Pizza.GUI;
using Pizza.GUI.Hovers;
using Pizza.GUI.PhoneUI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static SceneBuilding;

public static partial class Scenes
{
    /// <summary>
    /// Scene name of the pizza kitchen.
    /// </summary>
    public const string PizzaKitchen = "PizzaKitchen";
    /// <summary>
    /// Bundle path shared by the sauce resources in AddPizzaConfiguration and the material
    /// registered in BuildPizzaKitchen, so the two must stay the same.
    /// </summary>
    public const string SauceBundle = "pizza/sauces";

    /// <summary>The pizza add-on's configuration, its product kinds and the hologram materials.</summary>
    private static void AddPizzaConfiguration(Configurations configurations)
    {
        // Both hologram materials use the Hologram shader and differ only in name.
        var materials = ScriptableObject.CreateInstance<MaterialsConfiguration>();
        materials.GreenHologramMaterial = new Material(Shader.Find("Hologram")) { name = "hologram_green" };
        materials.RedHologramMaterial = new Material(Shader.Find("Hologram")) { name = "hologram_red" };
        configurations.Common.Materials = materials;

        // Product groups 7 to 10 are given a kind and an icon; 10 combines two flags, Liquid and
        // Spice, and its icon is named "icon_product_10".
        foreach (var (id, type) in new[] { (7, ProductType.Solid), (8, ProductType.Solid), (9, ProductType.Spice), (10, ProductType.Liquid | ProductType.Spice) })
        {
            ProductGroup group = ProductGroupOf(id);
            group.type = type;
            group.icon = new Sprite("icon_product_" + id);
            configurations.Common.Products.Groups.Add(group);
        }

        var sauce = ScriptableObject.CreateInstance<PizzaSauceConfiguration>();
        // Sauce resources cover recipe 0, which the sauce pot's sauce uses, and sauce recipes 21
        // and 22; all of them point at the same bundle and the same ladle material name.
        foreach (int recipeId in new[] { 0, 21, 22 })
        {
            sauce.SauceResources.Add(new PizzaSauceResourcesData { RecipeID = recipeId, AssetBundlePath = SauceBundle, AssetBundleMaterialForSauceInLadleName = "ladle_sauce" });
        }

        var recipes = ScriptableObject.CreateInstance<PizzaRecipesConfiguration>();
        // Pizza recipes map a product ID to an amount; for example recipe 31 takes 30 of product 7
        // and 20 of product 8, while the sauce recipes have empty ingredient maps.
        recipes.Recipes = new List<PizzaRecipeBase>
        {
            PizzaRecipe(31, PizzaRecipeType.PizzaRecipe, new Dictionary<int, float> { { 7, 30f }, { 8, 20f } }),
            PizzaRecipe(32, PizzaRecipeType.PizzaRecipe, new Dictionary<int, float> { { 8, 40f }, { 10, 15f } }),
            PizzaRecipe(21, PizzaRecipeType.SauceRecipe, new Dictionary<int, float>()),
            PizzaRecipe(22, PizzaRecipeType.SauceRecipe, new Dictionary<int, float>()),
            PizzaRecipe(23, PizzaRecipeType.SauceRecipe, new Dictionary<int, float>()),
        };

        var pizza = ScriptableObject.CreateInstance<PizzaConfiguration>();
        pizza.Sauce = sauce;
        pizza.Recipes = recipes;
        pizza.Constants = ScriptableObject.CreateInstance<PizzaConstantsConfiguration>();
        configurations.Pizza = pizza;
    }

    /// <summary>
    /// The name and the localization key are the same string, for example "pizza_recipe_31" for ID
    /// 31; the icon name follows the same pattern.
    /// </summary>
    private static PizzaRecipeBase PizzaRecipe(int id, PizzaRecipeType type, Dictionary<int, float> ingredients)
    {
        var recipe = ScriptableObject.CreateInstance<PizzaRecipeBase>();
        recipe.name = "pizza_recipe_" + id;
        recipe.ID = id;
        recipe.RecipeType = type;
        recipe.LocalizationKey = "pizza_recipe_" + id;
        recipe.RecipeIcon = new Sprite("icon_pizza_recipe_" + id);
        recipe.Ingredients = ingredients;
        return recipe;
    }

    /// <summary>
    /// Builds the whole pizza kitchen under one root that is created with false and switched on
    /// only by the final SetActive(true), once every part below is in place.
    /// </summary>
    private static void BuildPizzaKitchen()
    {
        Transform root = Object("PizzaKitchen", null, false).transform;
        // Registers the ladle material under SauceBundle with the name that the sauce resources
        // ask for.
        Game.AssetBundles.Add(SauceBundle, new Material(Shader.Find("Standard")) { name = "ladle_sauce" });

        Add<UnityEngine.EventSystems.EventSystem>("EventSystem", root);
        var camera = Add<Camera>("Camera", root);
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0f, 1.6f, 0f);
        // The look direction (0, -0.7, 1) tilts the view about 35 degrees below the horizontal,
        // since atan(0.7) is about 35 degrees, from an eye height of 1.6.
        camera.transform.rotation = Quaternion.LookRotation(new Vector3(0f, -0.7f, 1f));
        var hand = Add<PlayerHandSpawnPoint>("Hand", camera.transform);
        hand.transform.localPosition = new Vector3(0.3f, -0.3f, 0.5f); // out of the line the player points along
        Add<Player>("Player", root).HandSpawnPoint = hand;
        Add<ActionsManager>("ActionsManager", root);
        Add<ContextStrategyController>("ContextStrategy", root);

        // KitchenInput is created under the services object and also stored as its kitchenInput.
        var kitchenServices = Add<KitchenServicesComponent>("KitchenServices", root);
        kitchenServices.Set("kitchenInput", Add<KitchenInput>("KitchenInput", kitchenServices.transform));
        GameObject service = Object("PizzaService", root);
        // The time manager, products manager and service sit on one object; the recipes manager is
        // a plain object that starts with sauce recipes 22 and 21 known.
        service.AddComponent<PizzaService>()
            .Set("time", service.AddComponent<TimeManager>())
            .Set("products", service.AddComponent<StandardProductsManager>())
            .Set("decorationProductFactory", BuildProductFactory(service.transform))
            .Set("recipesManager", new PizzaRecipesManager().Set("knownSauceRecipes", new List<int> { 22, 21 }));

        BuildGUI(root);
        // BuildGUI must run before this lookup, since the kitchen GUI it finds is created there.
        GUIKitchen gui = root.GetComponentInChildren<GUIKitchen>(true);
        var cursorRect = Add<RectTransform>("DecorationCursor", gui.transform);
        // Both anchors are set to (0, 1), which pins the cursor rect to the canvas's top-left
        // corner.
        cursorRect.anchorMin = cursorRect.anchorMax = new Vector2(0f, 1f);
        var cursor = cursorRect.gameObject.AddComponent<WorldSpaceVirtualCursor>();
        cursor.screenSpace = true;
        cursor.Set("cursorImageTransform", Object("Image", cursor.transform).transform);
        gui.Set("worldSpaceVirtualCursor", cursor);

        // The pizza GUI is built before the oven, because BuildOven needs the oven panels it
        // returns.
        var ovenUI = BuildPizzaGUI(gui.transform);
        BuildDecoration(root);
        BuildOven(root, ovenUI);
        BuildPizzaHovers(root);
        // BuildFreeStack looks up HoverShelf and a StackHover under the root, so both have to
        // exist when it runs.
        BuildFreeStack(root);
        BuildFairyTouch(root);
        root.gameObject.SetActive(true);
    }

    /// <summary>A stack of bowls that costs nothing, for which the stack hover hides its price parts.</summary>
    private static void BuildFreeStack(Transform root)
    {
        // The stack sits on HoverShelf at (-2, 1, 1.2), creates item 71, and has a cost of 0.
        HoverThing<Stack>("FreeBowls", root.Find("HoverShelf"), new Vector3(-2f, 1f, 1.2f)).Set("idToCreate", 71).Set("cost", 0f);
        var stackHover = root.GetComponentInChildren<StackHover>(true);
        // The two hidden parts are found by name under the StackHover; if either is missing, Find
        // returns null and .gameObject throws.
        stackHover.Set("toTurnOffOnSandbox", new List<GameObject> { stackHover.transform.Find("priceText").gameObject, stackHover.transform.Find("currencyIcon").gameObject });
    }

    /// <summary>
    /// One decoration prefab is made per product: 7 as slices of 10 grams, 8 grated at 20 grams and
    /// 9 as spice at 1 gram, each with a 4×1×4 cm box collider and a mesh renderer.
    /// </summary>
    private static PizzaDecorationProductFactory BuildProductFactory(Transform parent)
    {
        var factory = Add<PizzaDecorationProductFactory>("ProductFactory", parent);
        var prefabs = new List<PizzaDecorationProduct>();
        foreach (var (id, grams, type) in new[] { (7, 10f, PizzaDecorationProductType.Slice), (8, 20f, PizzaDecorationProductType.Grated), (9, 1f, PizzaDecorationProductType.Spice) })
        {
            GameObject prefab = Engine.CreatePrefab("decoration_" + id);
            var collider = prefab.AddComponent<BoxCollider>();
            collider.size = new Vector3(0.04f, 0.01f, 0.04f);
            prefabs.Add(prefab.AddComponent<PizzaDecorationProduct>()
                .Set("productID", id).Set("gramsQuantity", grams).Set("productType", type)
                .Set("mainCollider", collider).Set("mainMeshRenderer", prefab.AddComponent<MeshRenderer>()));
        }

        return factory.Set("prefabs", prefabs);
    }

    /// <summary>
    /// Sets the world position rather than the local one, so the coordinates given are scene
    /// coordinates whatever the parent; the layer is set only when a layer name is passed.
    /// </summary>
    private static Transform Place(string name, Transform parent, Vector3 position, Vector3 colliderSize, string layer = null)
    {
        Transform t = Object(name, parent).transform;
        t.position = position;
        t.gameObject.AddComponent<BoxCollider>().size = colliderSize;
        if (layer != null)
        {
            t.gameObject.layer = LayerMask.NameToLayer(layer);
        }

        return t;
    }

    /// <summary>
    /// Each spot has a 0.4×0.05×0.4 collider and a CameraPoint 0.6 above it, rotated 90 degrees
    /// about x so that it looks straight down.
    /// </summary>
    private static PizzaDecorationSpot Spot(string name, Transform parent, Vector3 position)
    {
        Transform t = Place(name, parent, position, new Vector3(0.4f, 0.05f, 0.4f));
        Transform view = Object("CameraPoint", t).transform;
        view.localPosition = new Vector3(0f, 0.6f, 0f);
        view.rotation = Quaternion.Euler(90f, 0f, 0f);
        return t.gameObject.AddComponent<PizzaDecorationSpot>().Set("cameraPoint", view);
    }

    private static void BuildDecoration(Transform root)
    {
        Transform counter = Object("DecorationCounter", root).transform;
        // The two spots are one unit apart on x at counter height 0.9; the pizza goes on the first
        // spot and the dough on the second.
        var spot1 = Spot("Spot1", counter, new Vector3(0f, 0.9f, 1f));
        var spot2 = Spot("Spot2", counter, new Vector3(1f, 0.9f, 1f));

        // The pizza is placed 0.03 above its spot on the Ingredient layer and carries its base,
        // ingredient and heat components together.
        Transform pizza = Place("Pizza", spot1.transform, new Vector3(0f, 0.93f, 1f), new Vector3(0.3f, 0.02f, 0.3f), "Ingredient");
        pizza.gameObject.AddComponent<PizzaBase>().Set("localizationKey", "pizza_base").Set("size", PizzaSize.Medium)
            .Set("icon", new Sprite("icon_pizza"));
        pizza.gameObject.AddComponent<PizzaIngredientsComponent>();
        pizza.gameObject.AddComponent<PizzaHeatTakerComponent>();
        Place("Dough", spot2.transform, new Vector3(1f, 0.93f, 1f), new Vector3(0.2f, 0.04f, 0.2f), "Ingredient").gameObject.AddComponent<PizzaDough>();

        Vector3 cube = new Vector3(0.1f, 0.1f, 0.1f);
        // Pepperoni (product 7) starts at 10 of a capacity of 20, and cheese (product 8) at 5 of
        // 10; each uses a different input system type.
        Place("PepperoniBemar", counter, new Vector3(0.35f, 0.9f, 1.15f), cube).gameObject.AddComponent<BemarBase>()
            .Set("productId", 7).Set("inputSystemType", PizzaDecorationInputSystemType.NormalSizeSlice).Set("amount", 10f).Set("capacity", 20f);
        Place("CheeseBemar", counter, new Vector3(-0.35f, 0.9f, 1.15f), cube).gameObject.AddComponent<BemarBase>()
            .Set("productId", 8).Set("inputSystemType", PizzaDecorationInputSystemType.Topping).Set("amount", 5f).Set("capacity", 10f);
        // The pot's sauce is recipe 0 with a single red colour at amount 1.
        var sauce = new PizzaSauceStats { RecipeID = 0 };
        sauce.FluidColorData.Colors.Add(new Color(0.8f, 0.1f, 0.1f));
        sauce.FluidColorData.Amounts.Add(1f);
        // The pot starts at 250 of a capacity of 500, with a portion of 50.
        Place("SaucePot", counter, new Vector3(0.35f, 0.9f, 0.85f), cube).gameObject.AddComponent<SauceBemar>()
            .Set("sauce", sauce).Set("inputSystemType", PizzaDecorationInputSystemType.Sauce)
            .Set("amount", 250f).Set("capacity", 500f).Set("portion", 50f);
        Place("RollingPin", counter, new Vector3(1.35f, 0.9f, 1f), new Vector3(0.05f, 0.05f, 0.3f)).gameObject.AddComponent<RollingPin>();
        // The rest stands at the same position as the pin and becomes the pin tool's
        // inactivePosition.
        Transform pinRest = Object("RollingPinRest", counter).transform;
        pinRest.position = new Vector3(1.35f, 0.9f, 1f);

        var flow = Add<PizzaDecorationFlowManager>("DecorationFlow", root);
        var view = Add<PizzaDecorationViewController>("DecorationTools", flow.transform);
        // The flow manager gets both spots in order, together with the view controller that holds
        // the tools.
        flow.Set("decorationSpots", new List<PizzaDecorationSpot> { spot1, spot2 }).Set("pizzaDecorationViewController", view);

        Add<PizzaDecorationHologramComponent>("Hologram", view.transform);
        Add<PizzaDecorationToppingComponent>("Topping", view.transform);
        var ladle = Add<PizzaDecorationLadleComponent>("Ladle", view.transform);
        // The largest fill state, 150 for a large pizza, equals maxVolumeCapacity; small and
        // medium pizzas take 50 and 100.
        var states = new PizzaDecorationLadleSauceStatesCollection().Set("maxVolumeCapacity", 150f).Set("dataCollection", new List<PizzaDecorationLadleStatesData>());
        foreach (var (size, grams) in new[] { (PizzaSize.Small, 50f), (PizzaSize.Medium, 100f), (PizzaSize.Large, 150f) })
        {
            // Fill objects are named from the float amount, for example "Fill50", and each one
            // carries a mesh renderer.
            GameObject fill = Object("Fill" + grams, ladle.transform);
            fill.AddComponent<MeshRenderer>();
            states.DataCollection.Add(new PizzaDecorationLadleStatesData { FillMeshObject = fill }.Set("volumeCapacity", grams).Set("pizzaSize", size));
        }

        // The ladle component's own object serves as the ladle, and LadleRest under the tools is
        // its default transform.
        ladle.Set("pizzaSauceLadle", ladle.gameObject).Set("pizzaSauceLadleDefaultTransform", Object("LadleRest", view.transform).transform)
            .Set("ladleStatesDatas", states);
        // The sauce tool is given the ladle built just above.
        Add<PizzaDecorationSauceComponent>("Sauce", view.transform).Set("ladle", ladle);
        Add<PizzaDecorationRollingPinComponent>("RollingPinTool", view.transform).Set("inactivePosition", pinRest);
    }

    private static void BuildOven(Transform root, PizzaInOvenUI ovenUI)
    {
        Transform oven = Object("Oven", root).transform;
        oven.position = new Vector3(-1.5f, 1f, 1.5f);
        // The oven stands at (-1.5, 1, 1.5), and its two spots lie 0.2 to each side of it, at
        // world x -1.7 and -1.3.
        var spots = new List<Transform> { Object("LeftSpot", oven).transform, Object("RightSpot", oven).transform };
        spots[0].localPosition = new Vector3(-0.2f, 0f, 0f);
        spots[1].localPosition = new Vector3(0.2f, 0f, 0f);
        oven.gameObject.AddComponent<PizzaOvenStand>()
            .Set("pizzaOvenFlowManager", new PizzaOvenFlowManager().Set("spots", spots))
            .Set("inOvenUI", ovenUI);
    }

    /// <summary>
    /// The standard icon is created active and the custom icon with false; the Tint image is stored
    /// as targetImage.
    /// </summary>
    private static CustomColoredProduct CustomIcon(Transform parent)
    {
        Transform t = Object("SauceIcon", parent).transform;
        return new CustomColoredProduct()
            .Set("targetImage", Add<Image>("Tint", t))
            .Set("standardIcon", Object("StandardIcon", t))
            .Set("customIcon", Object("CustomIcon", t, false));
    }

    /// <summary>
    /// One row layout serves both the inactive Sauce row and the row prefab: name, count, icon,
    /// sauce icon, and a Thermal object holding green and red fills.
    /// </summary>
    private static PizzaHoverElement HoverRow(GameObject row)
    {
        Transform t = row.transform;
        GameObject slider = Object("Thermal", t);
        return row.AddComponent<PizzaHoverElement>()
            .Set("productName", Add<AutoLocalizedTextMeshProUGUI>("Name", t))
            .Set("productCount", Add<TextMeshProUGUI>("Count", t))
            .Set("thermalSlider", slider)
            .Set("icon", Add<Image>("Icon", t))
            .Set("greenFill", Add<Image>("Green", slider.transform))
            .Set("redFill", Add<Image>("Red", slider.transform))
            .Set("sauceCustomIcon", CustomIcon(t));
    }

    /// <summary>
    /// The name of the third count field is also used as its child's name: "inHandCount" for the
    /// in-hand panel and "bemarCapacity" for the hover panel.
    /// </summary>
    private static T ElementPanel<T>(string name, Transform parent, string thirdCount) where T : MonoBehaviour
    {
        var panel = Add<T>(name, parent, false);
        Transform t = panel.transform;
        return panel.Set("elementName", Add<AutoLocalizedTextMeshProUGUI>("Name", t))
            .Set("inBemarCount", Add<TextMeshProUGUI>("InBemar", t))
            .Set(thirdCount, Add<TextMeshProUGUI>(thirdCount, t))
            .Set("icon", Add<Image>("Icon", t))
            .Set("sauceCustomIcon", CustomIcon(t));
    }

    /// <summary>
    /// The name, icon and heat images are added to the parent itself, as siblings of the Info
    /// object rather than under it.
    /// </summary>
    private static ThermalProductBar ThermalBar(Transform parent)
    {
        return Add<ThermalProductBar>("Info", parent)
            .Set("productName", Add<AutoLocalizedTextMeshProUGUI>("Name", parent))
            .Set("icon", Add<Image>("Icon", parent))
            .Set("heatFill", Add<Image>("Heat", parent));
    }

    /// <summary>The pizza screens on the kitchen's canvas; returns the oven panels for the oven.</summary>
    private static PizzaInOvenUI BuildPizzaGUI(Transform canvas)
    {
        // The window is added after its panels, so they have started before it hides itself.
        GameObject window = Object("PizzaDecorateWindow", canvas);
        // The pizza panel shows one icon per decoration spot, two here to match the two spots in
        // BuildDecoration.
        var pizzaPanel = Add<PizzaDecoratePizzaPanel>("PizzaPanel", window.transform);
        Transform p = pizzaPanel.transform;
        GameObject rowPrefab = Engine.CreatePrefab("PizzaPanelRow", typeof(RectTransform));
        pizzaPanel.Set("spotImages", new List<Image> { Add<Image>("SpotIcon1", p), Add<Image>("SpotIcon2", p) })
            .Set("noPizzaInSpotSprite", new Sprite("spot_empty"))
            .Set("pizzaInSpotSprite", new Sprite("spot_pizza"))
            .Set("pizzaInCurrentSpotSprite", new Sprite("spot_current"))
            .Set("sauceElement", HoverRow(Object("Sauce", p, false)))
            .Set("productPrefab", HoverRow(rowPrefab))
            .Set("contentTransform", Add<RectTransform>("PizzaContent", p))
            .Set("scrollbar", Add<Scrollbar>("Scrollbar", p));
        var inHand = ElementPanel<PizzaDecorateInHandPanel>("InHandPanel", window.transform, "inHandCount");
        var hover = ElementPanel<PizzaDecorateHoverPanel>("HoverPanel", window.transform, "bemarCapacity");
        window.AddComponent<PizzaDecorateWindow>().Set("decoratePanel", pizzaPanel).Set("inHandPanel", inHand).Set("hoverPanel", hover);

        // The oven UI's rect is 1920×1080; field names are built from the side, for example
        // "leftPanel", "leftPanelRect", "leftPanelOutline" and "leftPizzaInfo".
        var ovenUI = Add<PizzaInOvenUI>("PizzaInOven", canvas);
        var canvasRect = Add<RectTransform>("OvenCanvas", ovenUI.transform);
        canvasRect.sizeDelta = new Vector2(1920f, 1080f);
        ovenUI.Set("canvasRect", canvasRect);
        foreach (string side in new[] { "left", "right" })
        {
            var panel = Add<RectTransform>(side + "Panel", ovenUI.transform);
            panel.sizeDelta = new Vector2(500f, 120f);
            // Each side panel's CanvasGroup starts at alpha 0.
            panel.gameObject.AddComponent<CanvasGroup>().alpha = 0f;
            ovenUI.Set(side + "Panel", panel.gameObject).Set(side + "PanelRect", panel)
                .Set(side + "PanelOutline", Add<Image>("Outline", panel))
                .Set(side + "PizzaInfo", ThermalBar(panel));
        }

        Add<PizzaUI>("PizzaUI", canvas);
        Add<GUIPizzaSkipDay>("SkipDay", canvas, false);
        Add<UIPizzaTutorialMessageController>("TutorialMessages", canvas);
        // The score screen starts with false and holds three star images along with the sprite set
        // for failed, bronze, silver and gold.
        Add<PizzaScoreUI>("PizzaScore", canvas, false)
            .Set("stars", new[] { Add<Image>("Star1", canvas), Add<Image>("Star2", canvas), Add<Image>("Star3", canvas) })
            .Set("starIcons", new PizzaScoreStarsSet
            {
                failed = new Sprite("star_failed"), bronze = new Sprite("star_bronze"), silver = new Sprite("star_silver"), gold = new Sprite("star_gold"),
            });
        // The order timer writes its value in the Digital format with a Short suffix.
        Add<TimeCounterAscendentUI>("OrderTime", canvas)
            .Set("timeValueLabel", Add<TextMeshProUGUI>("Value", canvas))
            .Set("timeFormat", TimeTextFormat.Digital).Set("suffixFormat", TimeTextFormat.Short);
        BuildPhone(canvas);
        return ovenUI;
    }

    /// <summary>
    /// Builds the phone with the pizza recipes app: a details view with tracked ingredient rows,
    /// and a list with a Pizza tab and a Sauce tab, recipe rows and a purchase popup.
    /// </summary>
    private static void BuildPhone(Transform canvas)
    {
        var phone = Add<PhoneController>("Phone", canvas);
        Transform app = Add<PizzaRecipesApp>("PizzaRecipesApp", phone.transform).transform;

        var details = Add<RecipeDetailsView>("RecipeDetails", app, false);
        GameObject ingredientPrefab = Engine.CreatePrefab("TrackedIngredient", typeof(RectTransform));
        Transform i = ingredientPrefab.transform;
        // The tracked-state stylesheet holds three sprites for the normal, error and highlight
        // states; the background stylesheet is left empty.
        var style = ScriptableObject.CreateInstance<GUIStylesheet>();
        style.normalSprite = new Sprite("tracked_under");
        style.errorSprite = new Sprite("tracked_over");
        style.highlightSprite = new Sprite("tracked_right");
        var ingredient = ingredientPrefab.AddComponent<TrackedIngredientsListElement>()
            .Set("ingredientIconImage", Add<Image>("Icon", i))
            .Set("ingredientNameLabel", Add<AutoLocalizedTextMeshProUGUI>("Name", i))
            .Set("backgroundImage", Add<Image>("Background", i))
            .Set("ingredientCurrentQuantityLabel", Add<TextMeshProUGUI>("Current", i))
            .Set("ingredientCurrentQuantityTypeLabel", Add<TextMeshProUGUI>("CurrentUnit", i))
            .Set("ingredientTargetQuantityLabel", Add<TextMeshProUGUI>("Target", i))
            .Set("ingredientTargetQuantityTypeLabel", Add<TextMeshProUGUI>("TargetUnit", i))
            .Set("trackedStateIconImage", Add<Image>("State", i))
            .Set("elementStylesheet", style)
            .Set("elementBackgroundStylesheet", ScriptableObject.CreateInstance<GUIStylesheet>());
        // The ingredients list uses the details view as its parent behaviour and the tracked
        // ingredient prefab for its rows.
        details.Set("recipeName", Add<AutoLocalizedTextMeshProUGUI>("Name", details.transform))
            .Set("recipeIcon", Add<Image>("Icon", details.transform))
            .Set("ingredientsList", new RecipeDetailsView.IngredientsListUI()
                .Set("parentBehaviour", details).Set("content", Object("Ingredients", details.transform).transform).Set("elementPrefab", ingredient));

        var list = Add<RecipesListView>("RecipesList", app);
        Transform l = list.transform;
        var tabs = Add<GUIButtonGroup>("Tabs", l);
        // The two tab buttons are listed in the same order as the two tab views set on the list
        // below.
        tabs.Set("buttons", new List<Button> { Add<Button>("PizzaTab", tabs.transform), Add<Button>("SauceTab", tabs.transform) });

        GameObject rowPrefab = Engine.CreatePrefab("RecipeRow", typeof(RectTransform));
        var row = rowPrefab.AddComponent<RecipesListElement>()
            .Set("recipeName", Add<AutoLocalizedTextMeshProUGUI>("Name", rowPrefab.transform))
            .Set("recipeIcon", Add<Image>("Icon", rowPrefab.transform))
            .Set("detailsButton", Add<Button>("Details", rowPrefab.transform))
            .Set("buyButton", Add<Button>("Buy", rowPrefab.transform));
        // Each tab gets a scroll view whose content also serves as the recipe list's content; the
        // shared row prefab fills the list, and the joystick updater drives that same scroll view.
        T Tab<T>(string name, bool active) where T : RecipesListViewTab
        {
            var tab = Add<T>(name, l, active);
            var scroll = Add<ScrollRect>("Scroll", tab.transform);
            scroll.content = Add<RectTransform>("Content", scroll.transform);
            return tab.Set("recipesList", new RecipesListViewTab.RecipesListUI().Set("parentBehaviour", list).Set("content", scroll.content).Set("elementPrefab", row))
                .Set("scrollView", scroll)
                .Set("joystickScrollViewUpdater", new GUIJoystickScrollViewUpdater().Set("scrollRect", scroll));
        }

        var popup = Add<RecipePurchasePopup>("PurchasePopup", l, false);
        popup.Set("txtTitle", Add<TextMeshProUGUI>("Title", popup.transform))
            .Set("txtDescription", Add<TextMeshProUGUI>("Description", popup.transform))
            .Set("btnAccept", Add<Button>("Accept", popup.transform))
            .Set("btnCancel", Add<Button>("Cancel", popup.transform));
        // The pizza tab starts active and the sauce tab inactive; both tabs use the list view as
        // their parent behaviour.
        list.Set("tabs", tabs)
            .Set("pizzaRecipesTabView", Tab<PizzaRecipesTabView>("PizzaRecipes", true))
            .Set("sauceRecipesTabView", Tab<SauceRecipesTabView>("SauceRecipes", false))
            .Set("popup", popup);
    }
}
