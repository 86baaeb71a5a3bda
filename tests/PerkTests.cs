/*
 * Checks perks against a running kitchen: unlocking and save cells, each add-on's own perks when
 * its mode is played after the career, daily perks across a change of day and after their kitchen
 * is left, and icon bank lookups. Perks are fetched through SkillSystem.GetPerk after each start,
 * because a perk from a kitchen that has been left compares equal to null, as the last daily test
 * asserts.
 */
using BC.GamingPlatforms;
using CS.GUI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PerkTests
{
    [Fact]
    public void UnlockRaisesTheEventOnceAndTheSaveCellRestoresTheLivePerk()
    {
        KitchenRun.Start();
        var perk = SkillSystem.GetPerk<ThermalVision>();
        int unlocks = 0;
        perk.OnPerkUnlock += () => unlocks++;

        // A second Unlock on an already unlocked perk must not raise OnPerkUnlock again, so the
        // counter stays at 1.
        perk.Unlock();
        perk.Unlock();

        Assert.Equal(1, unlocks);
        Assert.Equal("Thermal vision", perk.name);
        // The save cell is taken while the perk is unlocked. After ForceSetUnlock(false),
        // AfterLoad writes the unlocked state back onto the live perk.
        BasicPerk.BasicPerkSaveCell cell = perk.GetSaveCell();
        perk.ForceSetUnlock(false);
        cell.AfterLoad();
        Assert.True(perk.IsUnlock);
    }

    /// <summary>
    /// Invokes the named child's Button onClick, as a player's click would.
    /// </summary>
    private static void Click(Component parent, string button) => parent.transform.Find(button).GetComponent<Button>().onClick.Invoke();

    /// <summary>Plays the career, quits it to the main menu through the pause menu, and plays the owned add-on's mode there.</summary>
    private static void StartAddOnAfterTheCareer(string mode, string addOn)
    {
        KitchenRun.Start();
        // Leaves through the pause menu's BackToMenu and accepts the confirm popup. The wait
        // passes false so that RunUntil confirms no windows on the menu, and it ends once the game
        // modes list has a current mode.
        KitchenRun.Press(KeyCode.Escape);
        Click(GUIKitchen.Me.pauseMenu, "BackToMenu");
        Click(GUIKitchen.Me.defaultPopup, "Accept");
        KitchenRun.RunUntil(() => GUIMenu.Me?.GameModesUI.CurrentGameMode != null, false);
        // The add-on is marked as owned after the menu is up and before its mode is selected. One
        // frame passes between selecting the mode and clicking Play, and five more frames let the
        // new kitchen load.
        GamingPlatformManager.OwnedAddOnsForTests.Add(addOn);
        var gameMode = GUIMenu.Me.GameModesUI.transform.Find(mode).GetComponent<CS.GUI.GameModes.GUIGameMode>();
        gameMode.SelectionButton.GetComponent<Button>().onClick.Invoke();
        Engine.Step(0.1f);
        Click(gameMode, "Play");
        for (int frame = 0; frame < 5; frame++)
        {
            Engine.Step(0.1f);
        }
    }

    [Fact]
    public void EachAddOnKitchenAfterTheCareerReadsItsOwnPerks()
    {
        // Each add-on is started right after a career kitchen, so each assertion shows that the
        // mode reads its own state: the Shelter game state, and the gloves perk unlocked in
        // Baking.
        StartAddOnAfterTheCareer("Shelter", "shelter");
        Assert.Equal(GameState.Shelter, GameManager.Me.GameState);

        StartAddOnAfterTheCareer("Baking", "cakescookies");
        Assert.True(SkillSystem.GetPerk<HeatProofGloves>().IsUnlock);

        StartAddOnAfterTheCareer("Pizza", "pizza");
        // In the pizza kitchen, with FairyTouch unlocked, the player stands one step in front of
        // the wand, takes it with the mouse and confirms any windows. F then uses it, and the
        // Firewood created beforehand must be gone.
        SkillSystem.GetPerk<FairyTouch>().Unlock();
        Engine.Step(0.1f);
        var log = new GameObject("Firewood").AddComponent<Firewood>();
        Camera.main.transform.position = Object.FindObjectOfType<MagicWand>().transform.position + new Vector3(0f, 0f, -1f);
        Camera.main.transform.rotation = Quaternion.identity;
        Engine.Step(0.1f);
        KitchenRun.Press(KeyCode.Mouse0);
        Program.ConfirmOpenWindows();
        KitchenRun.Press(KeyCode.F);
        Assert.True(log == null);
    }

    [Fact]
    public void DailyPerksActOnTheirRecipeAndAreUsableAgainTheNextDay()
    {
        KitchenRun.Start();
        var recipes = TemporalSingleton<RecipesManager>.Me;
        // An order of a recipe the kitchen no longer offers, so that a reroll always brings another.
        Recipe order = Scenes.RecipeAsset(9, 0).CreateOrder();
        recipes.StartRecipe(order);
        order.currentTime = 100f;
        var reset = SkillSystem.GetPerk<ResetDishTimePerk>();
        var enhancer = SkillSystem.GetPerk<TimeEnhancerPerk>();
        var reroll = SkillSystem.GetPerk<RerollPerk>();

        // While locked, the reset perk does nothing: the time stays at 100 and the perk is not
        // marked as used.
        reset.Execute(order);
        Assert.Equal((100f, false), (order.currentTime, reset.WasUsed));

        reset.ForceSetUnlock(true);
        enhancer.ForceSetUnlock(true);
        reroll.ForceSetUnlock(true);
        // Once unlocked, reset brings the order back to its full time and the enhancer adds 60
        // seconds, so the remaining time equals the estimate plus 60. The reroll then replaces the
        // first current recipe with one that has a different ID.
        reset.Execute(order);
        enhancer.Execute();
        Assert.Equal(order.EstimatedTime + 60f, order.RemainingTime);
        reroll.Execute(order);
        Assert.NotEqual(order.ID, recipes.currentRecipes[0].ID);

        SkillSystem.GetPerk<DishAnalyzerPerk>().Execute(recipes.currentRecipes[0]);
        Assert.True(GUIKitchen.Me.dishAnalyzerWindow.gameObject.activeSelf);

        var multiple = SkillSystem.GetPerk<MultiplePerDayPerk>();
        multiple.ForceSetUnlock(true);
        // MultiplePerDayPerk allows three uses a day, so the fourth Use returns false. The reset
        // perk's save cell is taken while it is marked as used, so it can be replayed after the
        // day changes.
        Assert.Equal(new[] { true, true, true, false }, new[] { multiple.Use(), multiple.Use(), multiple.Use(), multiple.Use() });
        BasicPerk.BasicPerkSaveCell saved = reset.GetSaveCell();

        // Ending the day and waiting until the clock runs again starts the next day. This clears
        // WasUsed and refills the multi-use perk to 3. Loading the earlier cell afterwards marks
        // reset as used again.
        Game.CurrentGameService.DayFlow.EndDay();
        KitchenRun.RunUntil(() => KitchenRun.Clock.timeRunning);

        Assert.False(reset.WasUsed);
        Assert.Equal(3, multiple.UsageLeft);
        saved.AfterLoad();
        Assert.True(reset.WasUsed);
    }

    [Fact]
    public void ADailyPerkOfAKitchenLeftForTheMenuHearsNoDayOfTheNextKitchen()
    {
        KitchenRun.Start();
        var left = SkillSystem.GetPerk<ResetDishTimePerk>();
        left.ForceSetUnlock(true);
        int resets = 0;
        left.OnPerkReset += () => resets++;
        // The perk's kitchen is left for the menu, and a new kitchen is played through to its
        // second day. The old perk must compare equal to null, and its OnPerkReset handler must
        // never have fired.
        KitchenRun.Press(KeyCode.Escape);
        Click(GUIKitchen.Me.pauseMenu, "BackToMenu");
        Click(GUIKitchen.Me.defaultPopup, "Accept");
        KitchenRun.RunUntil(() => GUIMenu.Me?.GameModesUI.CurrentGameMode != null, false);

        Program.PlayFromMenu();
        KitchenRun.RunUntil(() => Game.CurrentClassicGameService?.StandardTime.timeRunning == true);
        Game.CurrentGameService.DayFlow.EndDay();
        KitchenRun.RunUntil(() => PlayerStats.Me.currentDay.dayNum == 2 && KitchenRun.Clock.timeRunning);

        Assert.True(left == null);
        Assert.Equal(0, resets);
    }

    [Fact]
    public void TheIconsBankFindsIconsByRangeAndTypeOrGivesNone()
    {
        KitchenRun.Start();
        var bank = Singleton<IconsBank>.Me;

        // A value of 50 finds the hot temperature icon and 300 finds none. The product type lookup
        // returns null for Solid, which has no icon.
        Assert.Equal("icon_hot", bank.GetTemperatureIcon(50f).icon.name);
        Assert.Null(bank.GetTemperatureIcon(300f));
        Assert.Equal("icon_liquid", bank.GetProductTypeIcon(Cardboards.DishProductType.Liquid).icon.name);
        Assert.Null(bank.GetProductTypeIcon(Cardboards.DishProductType.Solid));
    }
}
