/*
 * Plays three add-on careers (Pizza, Baking, Shelter) through the real game modes menu and checks
 * what the kitchen's hover window shows for each object the player aims at. StartAddOn boots the
 * engine, marks the add-on as owned and clicks through the menu, so each test begins in a running
 * kitchen with its first tip confirmed. The Find helpers look objects up by exact name, inactive
 * ones included, and Window reads the hover window from GUIKitchen.Me. Assertions compare the
 * window's CurrentDisplayed and CurrentHover with panels found by name. LookAt, Press and Run come
 * from KitchenRun and advance the game between checks.
 */
using System.Linq;
using Baking.GUI.Hovers;
using BC.GamingPlatforms;
using CS.GUI;
using CS.GUI.GameModes;
using Pizza;
using Pizza.GUI.Hovers;
using Shelter.GUI.Hovers;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static KitchenRun;

public class HoverTests
{
    /// <summary>Plays an add-on's career from the game modes menu, the add-on owned, and closes the first tip.</summary>
    private static void StartAddOn(string mode, string dlc)
    {
        // Engine state is reset before exception rethrowing is switched on, and both happen before
        // any scene loads, so errors raised during boot reach the test.
        Engine.Reset();
        Engine.RethrowExceptions = true;
        Scenes.Register();
        // The add-on id is added to the owned list before the Boot scene is loaded.
        GamingPlatformManager.OwnedAddOnsForTests.Add(dlc);
        SceneManager.LoadScene(Scenes.Boot);
        // Steps at most ten frames of 0.1 s, stopping as soon as the menu exists and has a current
        // game mode; the null-conditional keeps the check from throwing while GUIMenu.Me is still
        // null, and if the menu never appears the Find on the next line throws instead.
        for (int frame = 0; frame < 10 && GUIMenu.Me?.GameModesUI.CurrentGameMode == null; frame++)
            Engine.Step(0.1f);
        // Game mode entries are children of GameModesUI named after the mode, e.g. "Pizza".
        var gameMode = GUIMenu.Me.GameModesUI.transform.Find(mode).GetComponent<GUIGameMode>();
        // Selecting the mode and pressing its Play button are two separate clicks with one engine
        // step between them.
        gameMode.SelectionButton.GetComponent<Button>().onClick.Invoke();
        Engine.Step(0.1f);
        gameMode.transform.Find("Play").GetComponent<Button>().onClick.Invoke();
        // Run(5) lets the kitchen load before open windows are confirmed, and Run(1) lets the game
        // settle afterwards.
        Run(5);
        Program.ConfirmOpenWindows();
        Run(1);
    }

    /// <summary>
    /// Searches every loaded component of type T, inactive ones too, and returns the first with
    /// exactly that name; First throws when nothing matches, which fails the test.
    /// </summary>
    private static T Find<T>(string name) where T : Component => Object.FindObjectsOfType<T>(true).First(c => c.name == name);

    /// <summary>
    /// Same lookup limited to the children of under, also including inactive ones, so hidden parts
    /// such as pricePanel can still be found and checked.
    /// </summary>
    private static T Find<T>(string name, Component under) where T : Component =>
        under.GetComponentsInChildren<T>(true).First(c => c.name == name);

    /// <summary>
    /// Read from GUIKitchen.Me on every access, so it follows whichever kitchen is currently
    /// loaded.
    /// </summary>
    private static GUIHoverWindow Window => GUIKitchen.Me.hoverWindow;

    [Fact]
    public void ThePointedThingShowsItsPanelPlacedFadedInAndFilledInThePizzaKitchen()
    {
        StartAddOn("Pizza", "pizza");
        // The canvas group's alpha is the fade level read at the start and at the end.
        var canvasGroup = Window.GetComponent<CanvasGroup>();

        LookAt("Tomato");
        var productHover = Find<Pizza.GUI.Hovers.ProductHover>("pizzaProductHover");
        Assert.Same(Find<Product>("Tomato"), Window.CurrentDisplayed);
        Assert.Same(productHover, Window.CurrentHover);
        // Among all hovers under the window, only the product panel is shown at this point.
        Assert.Equal(new[] { productHover }, Window.GetComponentsInChildren<GUIObjectHover>().Where(x => x.IsShown));
        Assert.Equal("3", Find<TMP_Text>("priceValue", productHover).text);
        // The two property icons must differ in colour; their exact colours are not pinned.
        Assert.NotEqual(Find<Image>("propertyIcons0", productHover).color, Find<Image>("propertyIcons1", productHover).color);
        Assert.True(canvasGroup.alpha > 0f);
        // Kept to check later that the window moves when a different object is pointed at.
        Vector2 placed = Window.GetComponent<RectTransform>().anchoredPosition;

        // A slice shows its tastes and how baked it is, and no price.
        LookAt("TomatoSlice");
        // The same product panel serves the slice; only its content changes.
        Assert.Same(productHover, Window.CurrentHover);
        Assert.False(Find<Transform>("pricePanel", productHover).gameObject.activeSelf);
        Assert.Equal("product_9 5", Find<TMP_Text>("tastesText", productHover).text);
        // The precision argument compares the fill amount rounded to three decimal places.
        Assert.Equal(0.4f, Find<Image>("greenFill", productHover).fillAmount, 3);

        // The player has 10: the plates at 15 are priced in another colour than the bowls at 5.
        LookAt("Plates");
        var stackHover = Find<StackHover>("stackWindow");
        Assert.Same(stackHover, Window.CurrentHover);
        Assert.False(productHover.IsShown);
        var price = Find<TextMeshProUGUI>("priceText", stackHover);
        Assert.Equal("15", price.text);
        Color tooDear = price.color;
        LookAt("Bowls");
        Assert.Equal("5", price.text);
        // The price text component is reused between the two stacks; only its colour is
        // recomputed.
        Assert.NotEqual(tooDear, price.color);
        // The window's anchored position differs from where the tomato placed it.
        Assert.NotEqual(placed, Window.GetComponent<RectTransform>().anchoredPosition);

        // While clicks are locked nothing new is shown.
        Game.KitchenServices.KitchenInput.DisableClick();
        // Show is called directly with the tomato while clicks are disabled, and the window keeps
        // displaying the bowls.
        Window.Show(Find<Product>("Tomato"));
        Assert.Same(Find<Stack>("Bowls"), Window.CurrentDisplayed);
        // Clicks are enabled again so later aiming can change what is shown.
        Game.KitchenServices.KitchenInput.EnableClick();

        LookAt("SaucePot");
        var bemarHover = Find<BemarHover>("pizzaBemarHover");
        Assert.True(bemarHover.IsShown);
        Assert.Equal("Custom sauce", Find<AutoLocalizedTextMeshProUGUI>("productOrSauceText", bemarHover).text);
        Assert.Equal("250ml", Find<TMP_Text>("bemarCurrentQuantityText", bemarHover).text);

        // The sauce machine lists its bowl; the sauce it would make shows once the perk is unlocked.
        LookAt("SauceMachine");
        var termomix = Find<TermomixHover>("pizzaTermomixHover");
        Assert.True(termomix.IsShown);
        Assert.Equal(2, termomix.GetComponentsInChildren<ContainerHoverElement>().Length);
        GameObject preview = Find<Transform>("sauceOutput", termomix).gameObject;
        Assert.False(preview.activeSelf);
        // Two units of Run after unlocking the perk let the sauce output preview become active.
        SkillSystem.GetPerk<PizzaioloEyePizzaPerk>().Unlock();
        Run(2);
        Assert.True(preview.activeSelf);
        Assert.Equal("Custom sauce", Find<AutoLocalizedTextMeshProUGUI>("sauceText", termomix).text);

        // Pepperoni goes on the pizza at its decoration spot: one row, which the hover content key
        // folds away.
        LookAt("Spot1");
        // E is pressed while aiming at the decoration spot, before the pepperoni is picked.
        Press(KeyCode.E);
        // The container's world position is turned into a screen point and the virtual cursor
        // moved there, so the next click lands on the container.
        Vector3 bemar = Camera.main.WorldToScreenPoint(Find<Transform>("PepperoniBemar").position);
        GUIKitchen.Me.WorldSpaceVirtualCursor.SetPosition(new Vector3(bemar.x, bemar.y));
        Press(KeyCode.Mouse0);
        // The cursor is put back at the screen centre before the clicks that follow.
        GUIKitchen.Me.WorldSpaceVirtualCursor.SetPosition(new Vector3(Screen.width / 2f, Screen.height / 2f));
        Run(1);
        Press(KeyCode.Mouse0);
        Press(KeyCode.Mouse1);
        LookAt("Pizza");
        var pizzaHover = Find<PizzaHover>("pizzaPizzaHover");
        Assert.True(pizzaHover.IsShown);
        Assert.Equal("Pizza base", Find<AutoLocalizedTextMeshProUGUI>("headerText", pizzaHover).text);
        var row = pizzaHover.GetComponentsInChildren<PizzaHoverElement>().Single();
        // The only row holds product 7 with a count of 10.
        Assert.Equal((7, 10f), (row.ProductID, row.Count));
        // Y is the hover content key; after it the pizza panel has no rows left.
        Press(KeyCode.Y);
        Assert.Empty(pizzaHover.GetComponentsInChildren<PizzaHoverElement>());

        // Looking away fades the panel out and hides it.
        Camera.main.transform.rotation = Quaternion.LookRotation(Vector3.back);
        Run(10);
        Assert.Equal(0f, canvasGroup.alpha);
        Assert.False(Window.Shown);
    }

    /// <summary>
    /// Builds one "hashtag percent" string per tag element under panel, e.g. "#chocolate 31%", in
    /// child order, so a panel's tags compare as one array.
    /// </summary>
    private static string[] Tags(Component panel) =>
        panel.GetComponentsInChildren<CakeHoverTagElement>().Select(x => Find<TMP_Text>("hashtagText", x).text + " " + Find<TMP_Text>("percentText", x).text).ToArray();

    [Fact]
    public void TheBakingHoversListContentsCakesDoughTagsAndFigurines()
    {
        StartAddOn("Baking", "cakescookies");

        // The oven's panel sits at its snap point without the panels' offset, also when it was already shown.
        var oven = new GameObject("Oven").AddComponent<Baking.BakingOvenController>();
        Window.Show(oven, Find<Transform>("MixingBowl"));
        Vector2 atSnap = Window.GetComponent<RectTransform>().anchoredPosition;
        // Showing the same object a second time keeps the same position, with no offset added.
        Window.Show(oven, Find<Transform>("MixingBowl"));
        Assert.Equal(atSnap, Window.GetComponent<RectTransform>().anchoredPosition);
        // HideImmediate clears the window before the next object is aimed at.
        Window.HideImmediate();

        // One row per product in the bowl, the pieces' masses summed.
        LookAt("MixingBowl");
        var containerHover = Find<Baking.GUI.Hovers.ContainerHover>("bakingContainerHover");
        Assert.Same(containerHover, Window.CurrentHover);
        var rows = containerHover.GetComponentsInChildren<ContainerHoverElement>();
        // Rows come out as product 11 then 12; Count is compared to three decimal places.
        Assert.Equal(new[] { 11, 12 }, rows.Select(r => r.ProductID));
        Assert.Equal(0.5f, rows[0].Count, 3);
        // The cake info block stays hidden for the mixing bowl and appears once the cake tin is
        // aimed at.
        Assert.False(Find<ContainerHoverCakeInfo>("cakeInfo", containerHover).gameObject.activeSelf);

        LookAt("CakeTin");
        var cakeInfo = Find<ContainerHoverCakeInfo>("cakeInfo", containerHover);
        // Minutes, temperature and slices are read in that order; the seconds field stays hidden.
        Assert.Equal(new[] { "10", "180", "8" }, new[] { "tmpMinutes", "tmpTemperature", "tmpSlicesCount" }.Select(n => Find<TMP_Text>(n, cakeInfo).text));
        Assert.False(Find<TMP_Text>("tmpSeconds", cakeInfo).gameObject.activeSelf);

        // The two cookies bake at one heat but not for one time: the time is left out.
        LookAt("CookieSheet");
        var formInfo = Find<BakingFormHoverCakeInfo>("cakeInfo", Find<CookiesFormHover>("cookiesFormHover"));
        Assert.False(Find<TMP_Text>("tmpMinutes", formInfo).gameObject.activeSelf);
        Assert.Equal("180", Find<TMP_Text>("tmpTemperature", formInfo).text);
        Assert.Equal("2", Find<TMP_Text>("tmpSlicesCount", formInfo).text);

        // 500 ml of dough gives five pieces of 100; its tags are each one's share, two a panel.
        LookAt("DoughDispenser");
        var dispenserHover = Find<DoughDispenserHover>("doughDispenserWindow");
        // The pieces left are 500 divided by 100, i.e. 5.
        Assert.Equal("5", Find<TMP_Text>("cakesProduceLeftLabel", dispenserHover).text);
        Assert.Equal("10", Find<TMP_Text>("cakeBakingTimePropertiesCollection.timerMinutesLabel", dispenserHover).text);
        // Ingredient tags and taste tags live in separate panels, each read with its own Tags
        // call.
        Assert.Equal(new[] { "#chocolate 31%" }, Tags(Find<Transform>("ingredientsTagsPanel.content", dispenserHover)));
        Assert.Equal(new[] { "#fluffy 38%", "#sweet 31%" }, Tags(Find<Transform>("tasteTagsPanel.content", dispenserHover)));
        Assert.False(Find<Transform>("specialContent", dispenserHover).gameObject.activeSelf);
        // Y moves to the second tab, index 1, where the tags are listed as plain text.
        Press(KeyCode.Y);
        Assert.Equal(1, dispenserHover.CurrentTabIndex);
        Assert.Equal("#cocoa", Find<TMP_Text>("tagsText", dispenserHover).text);

        LookAt("RawDough");
        // The dough hover is found as a plain GUIObjectHover by name, so no concrete panel type is
        // needed.
        var doughHover = Object.FindObjectsOfType<GUIObjectHover>(true).First(x => x.name == "bakingDoughHover");
        Assert.True(doughHover.IsShown);
        Assert.Equal("100ml", Find<TMP_Text>("cakeQuantity", doughHover).text);

        LookAt("Figurine");
        var figurineHover = Find<FigurineHover>("figurineHover");
        Assert.Equal("12", Find<TMP_Text>("figurineCost", figurineHover).text);
        Assert.Equal(new[] { "#cute 75%" }, Tags(Find<Transform>("specialTagsPanel.content", figurineHover)));

        // With the measuring cup in hand the bowl's rows show which product it takes; the special
        // action's key and pad button pick the next one.
        LookAt("MeasuringCup");
        // Clicking the cup picks it up; with it held, the bowl's rows mark the product it takes
        // with a selected frame.
        Press(KeyCode.Mouse0);
        Assert.IsType<Baking.MeasuringCup>(Player.Me.ActiveMovable);
        LookAt("MixingBowl");
        // Reads each row's selectedFrame in row order, so the selection can be compared as an
        // array.
        bool[] Selected() => containerHover.GetComponentsInChildren<ContainerHoverElement>().Select(r => Find<Image>("selectedFrame", r).enabled).ToArray();
        Assert.Equal(new[] { true, false }, Selected());
        // While the cup is held over the bowl, the tutorial area shows a "Next product" hint.
        Assert.Contains(GUIKitchen.Me.tutorial.GetComponentsInChildren<Text>(), t => t.text == "Next product");
        // F moves the selection from the first row to the second.
        Press(KeyCode.F);
        Assert.Equal(new[] { false, true }, Selected());
        // A newly added pad takes over after a left stick click; its X then moves the selection
        // again, wrapping from the second row back to the first.
        var pad = Rewired.ReInput.AddJoystick("XInput Gamepad 1", new System.Guid(Scenes.XOneGuid));
        pad.SetButton("Left Stick Button", true); // the pad takes over
        Run(1);
        pad.SetButton("Left Stick Button", false);
        pad.SetButton("X", true);
        Run(1);
        Assert.Equal(new[] { true, false }, Selected());
    }

    [Fact]
    public void TheShelterHoversSumMassesShowRadiationAndTheDishesOrderAndStayAwayWhileARifleIsHeld()
    {
        StartAddOn("Shelter", "shelter");

        // Two pieces of product 4 make one row; its radiation of 3 shows, the bowl's 0 does not.
        LookAt("Pot");
        var containerHover = Find<Shelter.GUI.Hovers.ContainerHover>("shelterContainerHover");
        Assert.Same(containerHover, Window.CurrentHover);
        var rows = containerHover.GetComponentsInChildren<GUIHoverWindowElement>();
        // Rows come out as product 4 then product 1; the first row's Count is compared to three
        // decimal places.
        Assert.Equal(new[] { 4, 1 }, rows.Select(r => r.ProductID));
        Assert.Equal(0.5f, rows[0].Count, 3);
        Assert.Equal("3", Find<TMP_Text>("radiationValue", containerHover).text);
        Assert.True(Find<Transform>("radiationLayoutGroup", containerHover).gameObject.activeSelf);
        // The bowl's radiation of 0 hides the whole radiation line instead of showing a zero.
        LookAt("Bowl");
        Assert.False(Find<Transform>("radiationLayoutGroup", containerHover).gameObject.activeSelf);
        // The skewer holds a single row of 0.3 with radiation 2.
        LookAt("Skewer");
        Assert.Equal(0.3f, containerHover.GetComponentsInChildren<GUIHoverWindowElement>().Single().Count, 3);
        Assert.Equal("2", Find<TMP_Text>("radiationValue", containerHover).text);

        // The dish panel and its order text are fetched once and reused for all three plates.
        var dishHover = Find<CheckoutDishHover>("shelterCheckoutDishHover");
        var order = Find<AutoLocalizedTextMeshProUGUI>("orderRequirements", dishHover);
        // The quest plate shows the quest icon and a text key, the order plate a header and
        // generated text, and the trade plate neither icon nor header.
        LookAt("QuestDishPlate");
        Assert.Same(dishHover, Window.CurrentHover);
        Assert.True(Find<Image>("questOrderIcon", dishHover).gameObject.activeSelf);
        Assert.Equal("quest_supplies", order.text);
        LookAt("OrderDishPlate");
        Assert.True(Find<TMP_Text>("orderRequirementsHeader", dishHover).gameObject.activeSelf);
        Assert.StartsWith("Special order for ", order.text);
        LookAt("TradeDishPlate");
        Assert.False(Find<Image>("questOrderIcon", dishHover).gameObject.activeSelf);
        Assert.False(Find<TMP_Text>("orderRequirementsHeader", dishHover).gameObject.activeSelf);

        // Each spawner kind has its own hover type, found by its own name.
        LookAt("AmmoShelf");
        Assert.Equal("12", Find<TMP_Text>("ammoCount", Find<GUIHoverAmmoSpawner>("shelterAmmoSpawner")).text);
        LookAt("BoosterSpot");
        var boosterHover = Find<GUIHoverBooster>("shelterBoosterHover");
        Assert.Equal("3", Find<TMP_Text>("spawnerCount", boosterHover).text);
        // The booster panel shows its warning layout next to a count of 3.
        Assert.True(Find<Transform>("warningLayout", boosterHover).gameObject.activeSelf);
        LookAt("JarCrate");
        Assert.Equal("2", Find<TMP_Text>("itemCount", Find<GUIHoverCustomSpawner>("shelterHoverCustomSpawner")).text);
        LookAt("CannedMeat");
        var limited = Find<GUIHoverLimitedProduct>("shelterLimitedProduct");
        Assert.Equal(new[] { "2", "3" }, new[] { "itemCount", "itemRadiation" }.Select(n => Find<TMP_Text>(n, limited).text));

        // The player walks up to the farm: the pot whose seedling became a monster shows the monster.
        Camera.main.transform.position = new Vector3(0f, 1.5f, 2f);
        LookAt("PlantPot0");
        Assert.Same(Find<GUIHoverMonster>("shelterMonster"), Window.CurrentHover);
        // Marking the monster dead and running one unit hides its panel.
        Find<Shelter.Farm.SeedlingMonster>("Monster").IsDead = true;
        Run(1);
        Assert.False(Find<GUIHoverMonster>("shelterMonster").IsShown);

        // With the rifle in hand the dish shows nothing.
        Camera.main.transform.position = Vector3.zero;
        LookAt("Rifle");
        Press(KeyCode.Mouse0);
        Assert.IsType<Shelter.Rifle>(Player.Me.ActiveMovable);
        LookAt("QuestDishPlate");
        Assert.False(dishHover.IsShown);
        // What is held does not stand in the way of what the player points at.
        LookAt("AmmoShelf");
        Assert.Same(Find<GUIHoverAmmoSpawner>("shelterAmmoSpawner"), Window.CurrentHover);
    }
}
