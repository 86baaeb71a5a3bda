/*
 * Plays the kitchen TV and the kitchen timer through simulated mouse input. Clicks are fed in as
 * separate engine steps, screen points come from the player camera, and tip windows are checked
 * and closed along the way. The TV test opens an order's info, goes back with a right click and
 * cancels one order. The timer test opens the timer window, sets it with its arrows and lets it
 * count down once hidden.
 */
using CS.GUI;
using CS.GUI.TV;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TVAndTimerTests
{
    private static Camera Eyes => FpsCamera.Me.normalCamera;

    /// <summary>
    /// Moving, pressing and releasing each get their own 0.1-second step, so the game sees the
    /// cursor in place before the press and the press before the release.
    /// </summary>
    private static void Click(int button, Vector3 at)
    {
        UnityEngine.Input.SetMousePosition(at);
        Engine.Step(0.1f);
        UnityEngine.Input.SetMouseButton(button, true);
        Engine.Step(0.1f);
        UnityEngine.Input.SetMouseButton(button, false);
        Engine.Step(0.1f);
    }

    /// <summary>Where the mouse is when the TV's cursor (drawn 20 pixels below it) is on the point.</summary>
    private static Vector3 OnTV(Transform point) => Eyes.WorldToScreenPoint(point.position) + new Vector3(0f, 20f, 0f);

    /// <summary>
    /// A null expectation asserts that no tip is open; the close button is invoked either way.
    /// </summary>
    private static void CloseTip(string expected)
    {
        GUIHintorialWindow tips = GUIKitchen.Me.hintorialWindow;
        Assert.Equal(expected, tips.IsActive ? tips.Title : null);
        tips.transform.Find("Close").GetComponent<Button>().onClick.Invoke();
    }

    [Fact]
    public void TheTVInTheKitchenTakesClicksOnAnOrderARightClickBackAndACancelWithItsTip()
    {
        KitchenRun.Start();
        TVUI tv = TVUI.GetTVs()[0];
        KitchenRun.Clock.SkipToNextDayPhase();
        // With two orders started, the second icon belongs to order, which is the one the clicks
        // target.
        Recipe first = Scenes.RecipeAsset(1, 0).CreateOrder(), order = Scenes.RecipeAsset(2, 0).CreateOrder();
        TemporalSingleton<RecipesManager>.Me.StartRecipe(first);
        TemporalSingleton<RecipesManager>.Me.StartRecipe(order);
        // Starting the first order raises the new-order tip, which is closed before the TV is
        // clicked.
        CloseTip("A new order");
        Engine.Step(0.1f);
        Transform icon = tv.orders.GetComponentsInChildren<TVUIOrderIcon>()[1].transform;

        Click(0, OnTV(icon.Find("buttonRT")));
        Assert.Equal(new Vector3(0f, 1.5f, 1f), tv.transform.position);
        Assert.True(tv.cursorSprite.gameObject.activeSelf);
        Assert.Equal((TVUIMode.RecipeInfo, order), (tv.CurrentMode, tv.recipeInfo.Recipe));
        // A right click on the same spot goes back from the order's info to the icon grid.
        Click(1, OnTV(icon.Find("buttonRT")));
        Assert.Equal(TVUIMode.IconGrid, tv.CurrentMode);

        Click(0, OnTV(icon.Find("cancelRT")));
        Assert.DoesNotContain(order, TemporalSingleton<RecipesManager>.Me.currentRecipes);
        Assert.Contains(first, TemporalSingleton<RecipesManager>.Me.currentRecipes);
        CloseTip("Order cancelled");
        TemporalSingleton<RecipesManager>.Me.StartRecipe(Scenes.RecipeAsset(3, 0).CreateOrder());
        // A third new order is expected to bring up no tip.
        CloseTip(null);
    }

    [Fact]
    public void TheKitchenTimerOpensOnAClickIsSetByTheArrowsAndCountsDownOnceClosed()
    {
        KitchenRun.Start();
        KitchenTimer timer = Object.FindObjectOfType<KitchenTimer>();
        GUITimer window = GUIKitchen.Me.timerWindow;
        // A click 0.3 units to the side of the timer misses it and must not open the window.
        Click(0, Eyes.WorldToScreenPoint(timer.transform.position + new Vector3(0.3f, 0f, 0f)));
        Assert.False(window.IsActive);

        Click(0, Eyes.WorldToScreenPoint(timer.transform.position));
        Assert.True(window.IsActive);
        // Two ups and one down on each field leave 1 minute and 1 second.
        foreach (string arrow in new[] { "MinutesUp", "MinutesUp", "MinutesDown", "SecondsUp", "SecondsUp", "SecondsDown" })
        {
            window.transform.Find("Arrows/" + arrow).GetComponent<Button>().onClick.Invoke();
        }

        Engine.Step(0.1f);
        Assert.Equal(("01", "01"), (window.transform.Find("Minutes").GetComponent<TextMeshProUGUI>().text, window.transform.Find("Seconds").GetComponent<TextMeshProUGUI>().text));
        Assert.False(timer.Running);

        window.transform.Find("Hide").GetComponent<Button>().onClick.Invoke();
        Assert.False(window.IsActive);
        // Counting from 61 seconds, reaching 51 shows that the countdown runs once the window is
        // hidden; it then stops at 0:00.
        KitchenRun.RunUntil(() => timer.Seconds == 51, confirmWindows: false);
        Assert.True(timer.Running);
        KitchenRun.RunUntil(() => !timer.Running, confirmWindows: false);
        Assert.Equal((0, 0), (timer.Minutes, timer.Seconds));
    }
}
