/*
 * Checks the kitchen TV during preparation: a started recipe shows in its order list, and the skip
 * panel shows its label and the real time left. The panel's button moves the day to serving and
 * hides the panel, and finishing the day empties the orders.
 */
using CS.GUI;
using CS.GUI.TV;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TVTests
{
    [Fact]
    public void TheTVShowsTheOrdersAndOffersToSkipPreparation()
    {
        KitchenRun.Start();
        TVUI tv = TVUI.GetTVs()[0];
        Engine.Step(0.1f);

        TemporalSingleton<RecipesManager>.Me.StartRecipe(Scenes.RecipeAsset(1, 0));
        Assert.Equal(1, tv.orders.Count);

        GameObject panel = tv.daySkipPanel.transform.Find("Panel").gameObject;
        Assert.True(panel.activeSelf);
        Assert.Equal("Skip preparation", tv.daySkipPanel.GetComponentInChildren<AutoLocalizedText>().text);
        // The real time left in the game hour, at a game minute a real second.
        Assert.Matches("^(01:00|00:5[0-9])$", tv.daySkipPanel.GetComponentInChildren<TextMeshProUGUI>().text);

        // The skip takes effect at once, but the panel hides only after the next step.
        tv.daySkipPanel.transform.Find("SkipTime").GetComponent<Button>().onClick.Invoke();

        Assert.Equal(DayTimeType.Serve, KitchenRun.Clock.GetCurrentDayTime);
        Engine.Step(0.1f);
        Assert.False(panel.activeSelf);

        TemporalSingleton<RecipesManager>.Me.FinishDay();
        Assert.Equal(0, tv.orders.Count);
    }
}
