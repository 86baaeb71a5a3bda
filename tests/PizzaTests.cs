/*
 * Plays the pizza mode through KitchenRun's input and running helpers, then checks what the GUI
 * panels and world objects show afterwards. Each test begins with StartPizza, which resets the
 * engine, loads the boot scene and enters the pizza kitchen. Find, Point and TakeAtSpot are the
 * shared steps. Find looks components up by name, hidden ones included. Point moves the
 * world-space virtual cursor. TakeAtSpot faces a decoration spot, opens it and picks from a
 * provider, leaving the cursor over the pizza. Assertions mostly read sprite names, texts and
 * activeSelf flags, so they check what the player would see.
 */
using System.Linq;
using CS.GUI;
using Pizza;
using Pizza.Decoration;
using Pizza.GUI;
using Pizza.GUI.Hovers;
using Pizza.GUI.PhoneUI;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static KitchenRun;

public class PizzaTests
{
    /// <summary>Starts the game, then the pizza mode directly through GameManager (the menu's way there is behind the add-on check).</summary>
    private static void StartPizza()
    {
        // Reset comes before the scene registry and the boot load, so those start from a fresh
        // engine.
        Engine.Reset();
        Engine.RethrowExceptions = true;
        Scenes.Register();
        SceneManager.LoadScene(Scenes.Boot);
        Run(10);
        // The mode is entered through GameManager after the boot scene has run. ConfirmOpenWindows
        // comes after two more runs, so windows opened during the load are answered before any
        // test sends input.
        GameManager.Me.StartPizza(Scenes.PizzaKitchen, false, false);
        Run(2);
        Program.ConfirmOpenWindows();
    }

    private static T Find<T>(string name) where T : Component
    {
        // Passing true includes inactive objects, which matters because many panels start hidden.
        // First throws when no component of that type carries the name, so a misspelt name fails
        // at the lookup. With duplicate names, whichever FindObjectsOfType returns first is used.
        return Object.FindObjectsOfType<T>(true).First(c => c.name == name);
    }

    /// <summary>Moves the decoration cursor over a point of the world, or to the screen's centre.</summary>
    private static void Point(Vector3? world = null)
    {
        // With no point the cursor goes to the screen's centre, where these tests rely on the
        // pizza lying. A world point is projected through the main camera, and its depth is
        // dropped because the cursor is given only x and y.
        Vector3 screen = world.HasValue ? Camera.main.WorldToScreenPoint(world.Value) : new Vector3(Screen.width / 2f, Screen.height / 2f);
        GUIKitchen.Me.WorldSpaceVirtualCursor.SetPosition(new Vector3(screen.x, screen.y));
    }

    /// <summary>Looks at the spot and presses Accept, then points at the provider and clicks it.</summary>
    private static void TakeAtSpot(string spot, string provider)
    {
        Transform camera = Camera.main.transform;
        // The camera is turned but not moved, so the spot only has to lie in front of it. E then
        // opens the spot the camera now faces.
        camera.rotation = Quaternion.LookRotation(Find<Transform>(spot).position - camera.position);
        Press(KeyCode.E);
        Point(Find<Transform>(provider).position);
        Press(KeyCode.Mouse0);
        // Centring the cursor after the pick leaves it over the pizza, so the caller's next left
        // click places or pours what was taken. Run(1) lets the panels refresh.
        Point();
        Run(1);
    }

    /// <summary>
    /// Looked up on each access, so a test that reparents the pizza still finds the same object by
    /// its name.
    /// </summary>
    private static PizzaBase Pizza => Find<PizzaBase>("Pizza");

    [Fact]
    public void TheDecorateWindowOpensAtASpotRepaintsOnEachAdditionAndClosesOnLeaving()
    {
        StartPizza();
        var window = Object.FindObjectOfType<PizzaDecorateWindow>(true);
        // The window is found even though it is hidden, because FindObjectOfType is given true.
        Assert.False(window.gameObject.activeSelf);

        Transform camera = Camera.main.transform;
        camera.rotation = Quaternion.LookRotation(Find<Transform>("Spot1").position - camera.position);
        Press(KeyCode.E);
        Assert.True(window.gameObject.activeSelf);
        // Opening Spot1 marks its icon as current while Spot2 stays empty.
        Assert.Equal("spot_current", Find<Image>("SpotIcon1").sprite.name);
        Assert.Equal("spot_empty", Find<Image>("SpotIcon2").sprite.name);

        Point(Find<Transform>("PepperoniBemar").position);
        Run(1);
        var hover = Find<PizzaDecorateHoverPanel>("HoverPanel");
        Assert.True(hover.gameObject.activeSelf);
        // The hover reports the bain-marie's stock and capacity while the cursor is over it.
        Assert.Equal("10", hover.transform.Find("InBemar").GetComponent<TextMeshProUGUI>().text);
        Assert.Equal("20", hover.transform.Find("bemarCapacity").GetComponent<TextMeshProUGUI>().text);
        Press(KeyCode.Mouse0);
        var inHand = Find<PizzaDecorateInHandPanel>("InHandPanel");
        Assert.True(inHand.gameObject.activeSelf);
        Assert.Equal("1", inHand.transform.Find("inHandCount").GetComponent<TextMeshProUGUI>().text);

        Point();
        Run(1);
        Assert.False(hover.gameObject.activeSelf);
        // Two clicks over the pizza put the held portion down. A single row for product 7 with a
        // count of 20 shows that both clicks landed in one row rather than two.
        Press(KeyCode.Mouse0);
        Press(KeyCode.Mouse0);
        var rows = Find<RectTransform>("PizzaContent").GetComponentsInChildren<PizzaHoverElement>();
        Assert.Single(rows);
        Assert.Equal(7, rows[0].ProductID);
        Assert.Equal(20f, rows[0].Count);

        // Right click leaves the spot, and leaving closes the window.
        Press(KeyCode.Mouse1);
        Assert.False(window.gameObject.activeSelf);

        // The sauce pot holds a mix of no known recipe: both panels show its tinted custom icon.
        TakeAtSpot("Spot1", "SaucePot");
        Assert.True(inHand.transform.Find("SauceIcon/CustomIcon").gameObject.activeSelf);
        Assert.Equal(new Color(0.8f, 0.1f, 0.1f), inHand.transform.Find("SauceIcon/Tint").GetComponent<Image>().color);
        var sauceRow = Find<PizzaHoverElement>("Sauce");
        Assert.False(sauceRow.gameObject.activeSelf);
        // The sauce row stays hidden until a ladle is poured, then names the unrecognised mix.
        Press(KeyCode.Mouse0);
        Assert.True(sauceRow.gameObject.activeSelf);
        Assert.Equal("Custom sauce", sauceRow.transform.Find("Name").GetComponent<TextMeshProUGUI>().text);

        // A finished topping input repaints after the bain-marie gave its portion.
        Press(KeyCode.Mouse1);
        TakeAtSpot("Spot1", "CheeseBemar");
        Press(KeyCode.Mouse0);
        // The InBemar text of 4 is read from the cheese bain-marie just taken from, not from the
        // pepperoni one used earlier.
        Assert.Equal("4", inHand.transform.Find("InBemar").GetComponent<TextMeshProUGUI>().text);
    }

    [Fact]
    public void TheHologramFollowsTheCursorOnThePizzaTurnsWithTheAxisAndPlacesARealProduct()
    {
        StartPizza();
        TakeAtSpot("Spot1", "PepperoniBemar");
        // Single requires exactly one decoration product: the hologram spawned by taking
        // pepperoni. With the cursor centred it is green and sits at x 0.
        Transform hologram = Object.FindObjectsOfType<PizzaDecorationProduct>().Single().transform;
        Assert.Equal((int)UnityLayer.Hologram, hologram.gameObject.layer);
        Assert.Equal("hologram_green", hologram.GetComponent<MeshRenderer>().material.name);
        Assert.Equal(0f, hologram.position.x, 3);

        // The mouse moves the cursor off the pizza's edge (still inside the cursor's circle), 7.5
        // pixels a frame for each unit of the look axis: the preview turns red.
        float edge = Camera.main.WorldToScreenPoint(Pizza.transform.position + new Vector3(0.14f, 0f, 0f)).x - Screen.width / 2f;
        // edge is the distance in pixels from the screen centre to a point 0.14 units right of the
        // pizza's centre. Dividing by 7.5 gives the axis value that covers it in one run; for
        // example, 150 pixels gives an axis of 20.
        UnityEngine.Input.SetAxis("Mouse X", edge / 7.5f);
        Run(1);
        // The axis is zeroed and one more run passes before reading, so the hologram has settled
        // at the new cursor spot.
        UnityEngine.Input.SetAxis("Mouse X", 0f);
        Run(1);
        Assert.Equal("hologram_red", hologram.GetComponent<MeshRenderer>().material.name);
        // To two decimals the hologram followed the cursor to 0.14, and its red material marks it
        // as off the pizza.
        Assert.Equal(0.14f, hologram.position.x, 2);
        // Back to the centre, so the placement below lands on the pizza.
        Point();
        Run(1);

        float yaw = hologram.rotation.eulerAngles.y;
        // Holding C for three runs turns the hologram. Only a change of yaw is checked, not its
        // size.
        UnityEngine.Input.SetKey(KeyCode.C, true);
        Run(3);
        UnityEngine.Input.SetKey(KeyCode.C, false);
        Assert.NotEqual(yaw, hologram.rotation.eulerAngles.y);

        // The click creates a separate product parented to the pizza. It keeps the hologram's
        // rotation, so the turn made above carries over. Quaternion == in Unity compares with a
        // small tolerance, so tiny float drift still passes.
        Press(KeyCode.Mouse0);
        var placed = Pizza.PizzaIngredientsComponent.AttachedProducts.Single();
        Assert.NotSame(hologram.gameObject, placed.ProductGameObject);
        Assert.True(hologram.rotation == placed.ProductGameObject.transform.rotation);
        Assert.Same(Pizza.transform, placed.ProductGameObject.transform.parent);
    }

    [Fact]
    public void TheLadleFillsForThePizzaOrWhatIsLeftAndTakesTheSauceColour()
    {
        StartPizza();
        var ladle = Object.FindObjectOfType<PizzaDecorationLadleComponent>();
        // Before any sauce is taken, every fill mesh of the ladle is hidden.
        Assert.All(ladle.LadleStatesDatas.DataCollection, s => Assert.False(s.FillMeshObject.activeSelf));

        TakeAtSpot("Spot1", "SaucePot");
        // A full ladle holds 100 g and shows Fill100 alone. The sauce colour is read from the
        // still hidden Fill50 mesh, so the colour reaches that mesh even while it is not shown.
        Assert.Equal(100f, ladle.GramsWeight);
        Assert.True(ladle.transform.Find("Fill100").gameObject.activeSelf);
        Assert.False(ladle.transform.Find("Fill50").gameObject.activeSelf);
        Material sauce = ladle.transform.Find("Fill50").GetComponent<MeshRenderer>().material;
        Assert.Equal(new Color(0.8f, 0.1f, 0.1f), sauce.color);
        Assert.Equal("ladle_sauce", sauce.name);

        // 250 g in the pot: two ladles for the medium pizza, then the 50 g left shows the nearest mesh.
        Press(KeyCode.Mouse0);
        Press(KeyCode.Mouse0);
        // Trace: 250 g minus two pours of 100 g puts 200 g on the pizza and leaves 50 g. The
        // refill can only take those 50 g, so Fill50 replaces Fill100.
        Assert.Equal(50f, ladle.GramsWeight);
        Assert.True(ladle.transform.Find("Fill50").gameObject.activeSelf);
        Assert.False(ladle.transform.Find("Fill100").gameObject.activeSelf);
        Assert.Equal(200f, Pizza.PizzaIngredientsComponent.PizzaSauceStats.Grams);
    }

    [Fact]
    public void TheRollingPinMovesOntoTheDoughRollsWhileHeldAndGoesBackToRest()
    {
        StartPizza();
        var pin = Object.FindObjectOfType<RollingPin>();
        var dough = Object.FindObjectOfType<PizzaDough>();
        Vector3 rest = Find<Transform>("RollingPinRest").position;
        TakeAtSpot("Spot2", "RollingPin");
        // Fifteen runs give the pin time to travel onto the dough. Its x then matches the dough's
        // to three decimals, and no rolling has happened yet.
        Run(15);
        Assert.Equal(dough.transform.position.x, pin.transform.position.x, 3);
        Assert.Equal(0f, dough.RollProgress);

        // Holding the left button through five runs, then releasing, brings the dough to 0.25
        // progress.
        UnityEngine.Input.SetKey(KeyCode.Mouse0, true);
        Run(5);
        UnityEngine.Input.SetKey(KeyCode.Mouse0, false);
        Run(1);
        Assert.Equal(0.25f, dough.RollProgress, 3);

        // Right click sends the pin back. After fifteen runs it is at its rest, compared with
        // Vector3 ==, which in Unity allows a small tolerance.
        Press(KeyCode.Mouse1);
        Run(15);
        Assert.True(rest == pin.transform.position);
    }

    [Fact]
    public void TheRecipesAppSwitchesTabsListsKnownSaucesShowsDetailsAndOffersPurchase()
    {
        StartPizza();
        var pizzaTab = Object.FindObjectOfType<PizzaRecipesTabView>(true);
        var sauceTab = Object.FindObjectOfType<SauceRecipesTabView>(true);
        // Names reads each element's Name text in list order, so a change of sorting also fails
        // these assertions.
        string[] Names(Component tab) => tab.GetComponentsInChildren<RecipesListElement>().Select(r => r.transform.Find("Name").GetComponent<TextMeshProUGUI>().text).ToArray();
        Assert.Equal(new[] { "pizza_recipe_31", "pizza_recipe_32" }, Names(pizzaTab));

        // The sauce tab hides the pizza tab and lists the sauce recipes; the pizza tab button
        // brings the pizza list back.
        Find<Button>("SauceTab").onClick.Invoke();
        Assert.False(pizzaTab.gameObject.activeSelf);
        Assert.Equal(new[] { "pizza_recipe_21", "pizza_recipe_22" }, Names(sauceTab));
        Find<Button>("PizzaTab").onClick.Invoke();
        Assert.True(pizzaTab.gameObject.activeSelf);

        var popup = Object.FindObjectOfType<RecipePurchasePopup>(true);
        // The first recipe's Buy button opens the purchase popup and Cancel hides it again; no
        // purchase is made here.
        pizzaTab.GetComponentsInChildren<RecipesListElement>()[0].transform.Find("Buy").GetComponent<Button>().onClick.Invoke();
        Assert.True(popup.gameObject.activeSelf);
        popup.transform.Find("Cancel").GetComponent<Button>().onClick.Invoke();
        Assert.False(popup.gameObject.activeSelf);

        pizzaTab.GetComponentsInChildren<RecipesListElement>()[0].DetailsButton.onClick.Invoke();
        var details = Object.FindObjectOfType<RecipeDetailsView>();
        // Single requires exactly one tracked row for ingredient 7 in the details, with a target
        // of 30.
        var pepperoni = details.GetComponentsInChildren<TrackedIngredientsListElement>().Single(e => e.IngredientID == 7);
        Assert.Equal("30", pepperoni.transform.Find("Target").GetComponent<TextMeshProUGUI>().text);

        // 30 g wanted, within 10 %: 20 g is under, 30 g right, 40 g over.
        string State() => pepperoni.transform.Find("State").GetComponent<Image>().sprite.name;
        // After taking pepperoni, each left click pours one portion; two clicks reach the under
        // state, so every pour here adds 10 g.
        TakeAtSpot("Spot1", "PepperoniBemar");
        Press(KeyCode.Mouse0);
        Press(KeyCode.Mouse0);
        Assert.Equal("tracked_under", State());
        Press(KeyCode.Mouse0);
        Assert.Equal("tracked_right", State());
        Assert.Equal("30", pepperoni.transform.Find("Current").GetComponent<TextMeshProUGUI>().text);
        Press(KeyCode.Mouse0);
        Assert.Equal("tracked_over", State());

        // Olive oil, a liquid that is also a spice, is counted in millilitres like its target.
        pizzaTab.GetComponentsInChildren<RecipesListElement>(true)[1].DetailsButton.onClick.Invoke();
        // The second recipe's details are opened from the list with hidden elements included, and
        // one run lets the tracked rows refill.
        Run(1);
        var oil = details.GetComponentsInChildren<TrackedIngredientsListElement>().Single(e => e.IngredientID == 10);
        Assert.Equal("ml", oil.transform.Find("TargetUnit").GetComponent<TextMeshProUGUI>().text);
        Assert.Equal("ml", oil.transform.Find("CurrentUnit").GetComponent<TextMeshProUGUI>().text);
    }

    [Fact]
    public void TheHoversShowAProductBainMariesOwnIconAfterASauceAndAPaidStacksPriceAfterAFreeStack()
    {
        StartPizza();
        var bemarHover = Find<BemarHover>("pizzaBemarHover");
        GameObject customIcon = bemarHover.transform.Find("customIcon.customIcon").gameObject;
        GameObject standardIcon = bemarHover.transform.Find("customIcon.standardIcon").gameObject;
        // Looking at the sauce pot first checks that turning afterwards to a product bain-marie
        // swaps back to the product's name and the standard icon.
        LookAt("SaucePot");
        Assert.True(customIcon.activeSelf);
        LookAt("PepperoniBemar");
        Assert.Equal("product_7", bemarHover.transform.Find("productOrSauceText").GetComponent<TextMeshProUGUI>().text);
        Assert.False(customIcon.activeSelf);
        Assert.True(standardIcon.activeSelf);

        var stackHover = Find<StackHover>("stackWindow");
        GameObject currency = stackHover.transform.Find("currencyIcon").gameObject;
        // Free bowls use the stack hover with no currency icon. Plates looked at next show a price
        // of 15 with the icon, so a free stack seen first does not hide a later price.
        LookAt("FreeBowls");
        Assert.Same(stackHover, GUIKitchen.Me.hoverWindow.CurrentHover);
        Assert.False(currency.activeSelf);
        LookAt("Plates");
        Assert.Equal("15", stackHover.transform.Find("priceText").GetComponent<TextMeshProUGUI>().text);
        Assert.True(currency.activeSelf);
    }

    [Fact]
    public void TheOvenPanelsFollowItsPizzasHeatTheStarsAndOrderTimerShowAndThePizzaGUICaches()
    {
        StartPizza();
        var ovenUI = Object.FindObjectOfType<PizzaInOvenUI>();
        var left = Find<RectTransform>("leftPanel").GetComponent<CanvasGroup>();
        var right = Find<RectTransform>("rightPanel").GetComponent<CanvasGroup>();
        // Parenting to RightSpot with worldPositionStays false places the pizza in that slot.
        // Twelve runs then let it heat and let the panels change: left stays hidden, right is
        // shown.
        Pizza.transform.SetParent(Find<Transform>("RightSpot"), false);
        Run(12);
        Assert.NotNull(ovenUI.PizzaOven);
        Assert.Equal(0f, left.alpha);
        Assert.Equal(1f, right.alpha);
        Assert.Equal("Pizza base", Find<RectTransform>("rightPanel").Find("Name").GetComponent<TextMeshProUGUI>().text);
        float heat = Pizza.PizzaHeatTakerComponent.TakenHeat;
        // The heat bar may trail the heat read afterwards by up to one unit; for example, 42 heat
        // accepts a fill from 0.41 to 0.42.
        Assert.InRange(Find<RectTransform>("rightPanel").Find("Heat").GetComponent<Image>().fillAmount, (heat - 1f) / 100f, heat / 100f);
        Assert.True(Pizza.PizzaHeatTakerComponent.TakenHeat > 10f);

        // Clearing the parent takes the pizza out, and twelve runs later the right panel is hidden
        // again.
        Pizza.transform.SetParent(null, false);
        Run(12);
        Assert.Equal(0f, right.alpha);

        var score = Object.FindObjectOfType<PizzaScoreUI>(true);
        // The three scores give a gold star, a failed star and a star with no sprite, which ?.
        // turns into null.
        score.SetData(new[] { 3, 0, 5 });
        Assert.Equal(new[] { "star_gold", "star_failed", null }, new[] { "Star1", "Star2", "Star3" }.Select(s => Find<Image>(s).sprite?.name));

        var timer = Object.FindObjectOfType<TimeCounterAscendentUI>();
        var label = timer.transform.parent.Find("Value").GetComponent<TextMeshProUGUI>();
        // A fresh order starts the ascending timer at zero. Thirty-five runs later it shows 2 or 3
        // seconds, and once disabled the label stops changing.
        timer.SetData(new PizzaOrder());
        Assert.Equal("00:00:00", label.text);
        Run(35);
        string shown = label.text;
        Assert.Contains(shown, new[] { "00:00:02", "00:00:03" });
        timer.enabled = false;
        Run(20);
        Assert.Equal(shown, label.text);

        // PizzaUI.Me must hand back the same skip-day and tutorial controller instances that are
        // in the scene.
        Assert.Same(Object.FindObjectOfType<GUIPizzaSkipDay>(true), PizzaUI.Me.SkipDay);
        Assert.Same(Object.FindObjectOfType<UIPizzaTutorialMessageController>(), PizzaUI.Me.TutorialMessageController);
    }
}
