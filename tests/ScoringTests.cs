/*
 * Tests the per-product scoring of a dish component and the mistakes grid that displays the
 * results. A ProductPartStats is scored against one DishComponentQualityRequirements for thermal,
 * technical (cut), taste and temperature. A whole ProductDetailedScore is also failed. The shared
 * requirements ask for 200 g of product 1, a 10 g perfect cut, frying to 100, product 2's taste at
 * 0.1 per gram, and 50–70 degrees with 60 as good. All four weights take one value, so passing 0
 * turns every weighted check off. Each score method returns its detail object and reports problems
 * through out parameters.
 */
using System.Collections.Generic;
using System.Linq;
using CS.GUI;
using Recipes.Scoring;
using UnityEngine;
using Xunit;

public class ScoringTests
{
    /// <summary>
    /// Only productID and quantity are set; each test fills in doneness, flavours or temperature
    /// itself.
    /// </summary>
    private static ProductPartStats Part(float quantity) => new ProductPartStats { productID = 1, quantity = quantity };

    private static DishComponentQualityRequirements Requirements(float weight = 0.5f) => new DishComponentQualityRequirements
    {
        productID = 1, targetQuantity = 200f, CutPartPerfectQuantity = 10f,
        thermalWeight = weight, technicalWeight = weight, tasteWeight = weight, temperatureWeight = weight,
        cookingType = new List<GoodnessTypeValue> { new GoodnessTypeValue { goodnesType = GoodnesType.Fried, value = 100f } },
        SmallTechnicalLimit = new DishComponentQualityRequirements.Limits { X = 5f, Y = 15f },
        BigTechnicalLimit = new DishComponentQualityRequirements.Limits { X = 16f, Y = 40f },
        tasteRequirements = new List<DishComponentTasteDescription>
        {
            new DishComponentTasteDescription
            {
                // Bands scale with the part's grams: for 200 g the target is 20, perfect within
                // ±4, good within ±8, eatable within ±16.
                productID = 2, targetTasteValuePerGram = 0.1f, TargetTastePerfectRangeOverPerGram = 0.02f,
                TargetTasteGoodRangeOverPerGram = 0.04f, TargetTasteEatableRangeOverPerGram = 0.08f,
                TargetTastePerfectRangeUnderPerGram = 0.02f, TargetTasteGoodRangeUnderPerGram = 0.04f, TargetTasteEatableRangeUnderPerGram = 0.08f,
            },
        },
        goodTemperature = 60f, MinExpectedTemperature = 50f, MaxExpectedTemperature = 70f,
    };

    [Fact]
    public void ThermalAndCutScoresWeighByQuantityAndReportLowScoresAsMistakes()
    {
        KitchenRun.Start();
        ProductPartStats part = Part(200f);
        // Fried to 40 against the target of 100.
        part.thermalGoodness.AddDoneness(GoodnesType.Fried, 40f);

        ProductDetailedThermalScore thermal = part.GetThermalScore(Requirements(), out var thermalMistake, out _);
        // ScoreWeight is grams times weight: 200 × 0.5 = 100, and 40 of 100 matches the 40-of-100
        // doneness.
        Assert.Equal((40f, 100f), (thermal.Score, thermal.ScoreWeight), new Approx());
        Assert.Equal(ProductScoreOutcomeType.Bad, thermal.Thermals.Single().ScoreOutcomeType);
        // The mistake carries the same 40 of 100 as 0.4.
        Assert.Equal(0.4f, thermalMistake.BadTech.BadKitchenApplianceValue, 3);

        // 200 g is no piece size at all; 30 g is a big piece, half the score and no mistake.
        ProductDetailedTechnicalScore cut = part.GetTechnicalScore(Requirements(), out var cutMistake, out _);
        // The weight is again 200 × 0.5 = 100; 200 g falls outside both limits, 5–15 and 16–40, so
        // nothing is scored.
        Assert.Equal((0f, 100f, ProductScoreOutcomeType.Bad), (cut.Score, cut.ScoreWeight, cut.ScoreOutcomeType));
        Assert.Equal(0f, cutMistake.BadTech.BadlyChoopedPortionsValue);
        cut = Part(30f).GetTechnicalScore(Requirements(), out cutMistake, out _);
        // 30 × 0.5 gives the weight 15, and 30 g lies in the 16–40 limit, scoring 7.5.
        Assert.Equal((7.5f, 15f, ProductScoreOutcomeType.Good), (cut.Score, cut.ScoreWeight, cut.ScoreOutcomeType));
        Assert.Null(cutMistake);

        // Without weight the checks are skipped.
        cut = part.GetTechnicalScore(Requirements(0f), out cutMistake, out _);
        // CutInGrams still reports the part's 200 g although the weight is 0 and the check is
        // skipped.
        Assert.Equal((0f, ProductScoreOutcomeType.Perfect, 200f), (cut.ScoreWeight, cut.ScoreOutcomeType, cut.CutInGrams));
        part.GetThermalScore(Requirements(0f), out thermalMistake, out _);
        // The ?? folds both out values into one null check, which passes only when neither score
        // reported a mistake.
        Assert.Null(cutMistake ?? (object)thermalMistake);
    }

    [Fact]
    public void TasteIsJudgedInBandsCappedByTheThermalResultAndUnwantedFlavoursAreMistakes()
    {
        KitchenRun.Start();
        ProductPartStats part = Part(200f);
        // 20 of product 2's flavour on 200 g is exactly the 0.1-per-gram target.
        part.takenFlavours[2] = 20f;

        // The 0.6 passed in caps the result: a perfect taste value of 1 yields 60 of the 100
        // weight.
        ProductDetailedTasteScore taste = part.GetTasteScore(Requirements(), 0.6f, null, out var mistakes, out _);
        Assert.Equal((60f, 100f), (taste.Score, taste.ScoreWeight), new Approx());
        Assert.Empty(mistakes);
        Assert.Equal((1f, ProductScoreOutcomeType.Perfect), (taste.Tastes.Single().Value, taste.Tastes.Single().ScoreOutcomeType));

        // 26 against 20 lies in the good band (over by 6 of 8): 0.9 - 0.75 × 0.3 = 0.675; a flavour
        // of another product the dish doesn't want is reported and costs a tenth.
        part.takenFlavours[2] = 26f;
        part.takenFlavours[3] = 1f;
        // Passing 1 leaves no cap, so the score is the band value 0.675 times 0.9, over the weight
        // of 100.
        taste = part.GetTasteScore(Requirements(), 1f, null, out mistakes, out _);
        // The wanted flavour's band mistake comes first, then the unwanted one.
        Assert.Equal(new[] { ComponentDetailedScore.TasteFaultReason.AverageTooMuch, ComponentDetailedScore.TasteFaultReason.Unwanted }, mistakes.Select(m => m.Reason));
        Assert.Equal(0.675f * 0.9f * 100f, taste.Score, 2);
        // The unwanted flavour reads back as -1 rather than a band value.
        Assert.Equal(-1f, taste.GetTasteValue(3));

        // A flavour the requirement takes in place of its own is judged against its target.
        DishComponentQualityRequirements alternative = Requirements();
        // With product 4 as an alternative, 20 of it on 200 g meets the 0.1-per-gram target and
        // scores the full 1.
        alternative.tasteRequirements[0].alternativesProductIDs.Add(4);
        // A fresh part, so product 2 and 3 flavours from above are not judged here.
        part = Part(200f);
        part.takenFlavours[4] = 20f;
        taste = part.GetTasteScore(alternative, 1f, null, out mistakes, out _);
        Assert.Equal(1f, taste.GetTasteValue(4));
    }

    [Fact]
    public void TemperatureOutsideItsRangeFallsTowardsAHundredDegreesOrBelowTheGoodOne()
    {
        KitchenRun.Start();
        ProductPartStats part = Part(200f);
        part.temperature = 80f;
        // 80 lies above the 70 maximum: TooHot, with 50 of the 100 weight scored.
        ProductDetailedTemperatureScore hot = part.GetTemperatureScore(Requirements(), out var mistake, out _);
        Assert.Equal((50f, 100f, ProductScoreOutcomeType.Bad), (hot.Score, hot.ScoreWeight, hot.ScoreOutcomeType));
        Assert.Equal(ComponentDetailedScore.TemperatureFaultReason.TooHot, mistake.Reason);
        part.temperature = 40f;
        // 40 lies below the 50 minimum and scores the same 50, as TooCold.
        ProductDetailedTemperatureScore cold = part.GetTemperatureScore(Requirements(), out mistake, out _);
        Assert.Equal((50f, ProductScoreOutcomeType.Bad, ComponentDetailedScore.TemperatureFaultReason.TooCold), (cold.Score, cold.ScoreOutcomeType, mistake?.Reason));

        DishComponentQualityRequirements hotDish = Requirements();
        // With checkGoodOrGreater, anything at or above the good 60 scores in full, so 90 gets 100
        // and no mistake.
        hotDish.checkGoodOrGreater = true;
        part.temperature = 90f;
        // The second call only reads back the Temperature the score records.
        Assert.Equal((100f, 90f), (part.GetTemperatureScore(hotDish, out mistake, out _).Score, part.GetTemperatureScore(hotDish, out _, out _).Temperature));
        Assert.Null(mistake);
        part.temperature = 45f;
        // 45 is below both 50 and 60, so it is still TooCold.
        part.GetTemperatureScore(hotDish, out mistake, out _);
        Assert.Equal(ComponentDetailedScore.TemperatureFaultReason.TooCold, mistake.Reason);
    }

    [Fact]
    public void FailingAProductMarksItsRequirementsMissingButKeepsTheFirstEntries()
    {
        KitchenRun.Start();
        var score = new ProductDetailedScore(1, 200f);
        // The taste keeps the requirement's weight of 0.5 with score 0. The cut reads -1 grams
        // against the expected 10. Temperature comes out Bad rather than Missing.
        score.FailAll(Requirements());
        Assert.Equal((0f, 0.5f), (score.TasteDetails.Score, score.TasteDetails.ScoreWeight));
        Assert.Equal(ProductScoreOutcomeType.Missing, score.TasteDetails.Tastes.Single().ScoreOutcomeType);
        Assert.Equal(ProductScoreOutcomeType.Missing, score.ThermalDetails.Thermals.Single().ScoreOutcomeType);
        Assert.Equal((-1f, 10f), (score.TechnicalDetails.CutInGrams, score.TechnicalDetails.ExpectedCut));
        Assert.Equal(ProductScoreOutcomeType.Bad, score.TemperatureDetails.ScoreOutcomeType);

        var taste = new ProductDetailedTasteScore();
        taste.AddTasteTakenScore(2, 0.8f, ProductScoreOutcomeType.Good);
        // Failing a taste score that already has an entry keeps that entry: flavour 2 still reads
        // 0.8 and stays the only taken flavour.
        taste.Fail(Requirements());
        Assert.True(taste.HasEqualTaste(2, 0.8f));
        Assert.Equal(new[] { 2 }, taste.GetTakenFlavourIDCollection());
    }

    private class Approx : IEqualityComparer<(float, float)>
    {
        /// <summary>
        /// Each item may differ by less than 0.01, which absorbs float rounding in the scores.
        /// </summary>
        public bool Equals((float, float) a, (float, float) b) => Mathf.Abs(a.Item1 - b.Item1) < 0.01f && Mathf.Abs(a.Item2 - b.Item2) < 0.01f;

        /// <summary>
        /// A constant hash makes every comparison fall through to Equals, as pairs that are equal
        /// within tolerance may hash differently otherwise.
        /// </summary>
        public int GetHashCode((float, float) obj) => 0;
    }

    [Fact]
    public void TheMistakesGridShowsThreeIconsARowAndTellsWhatWentWrongWithEach()
    {
        KitchenRun.Start();
        GUIMistakes grid = GUIKitchen.Me.GetComponentInChildren<GUIMistakes>(true);
        ComponentDetailedScore.WorstTaste Taste(int id, ComponentDetailedScore.TasteFaultReason reason) => new ComponentDetailedScore.WorstTaste { Id = id, Reason = reason };

        // Four taste mistakes go to a grid of three icons per row, so only products 1 to 3 show.
        // The technique row gets product 5 plus the unhealthy marker, which is placed first. The
        // temperature list is empty.
        grid.SetMistakeGUI("7",
            new[] { Taste(1, ComponentDetailedScore.TasteFaultReason.LittleTooMuch), Taste(2, ComponentDetailedScore.TasteFaultReason.Unwanted), Taste(3, ComponentDetailedScore.TasteFaultReason.HiglyTooLow), Taste(4, ComponentDetailedScore.TasteFaultReason.LittleTooLow) },
            "7", new[] { new ComponentDetailedScore.WorstTechnic { Id = 5, BadTech = new ComponentDetailedScore.BadTechnicDetails { BadlyChoopedPortionsValue = 0f } } },
            "7", new ComponentDetailedScore.WorstTemperature[0], new[] { GUIMistakes.UnhealthyProductID });
        grid.Show();
        Assert.Equal(new[] { "icon_product_1", "icon_product_2", "icon_product_3" }, grid.TasteImages.Select(i => i.MistakeImg.sprite.name));
        Assert.Equal(new[] { true, true, false }, grid.TechnicalImages.Select(i => i.gameObject.activeSelf));
        Assert.Equal("icon_unhealthy", grid.TechnicalImages[0].MistakeImg.sprite.name);
        // With no temperature mistakes the row is hidden and the perfect marker shows instead.
        Assert.True(grid.TemperaturePerfect.activeSelf && !grid.TemperatureRow.activeSelf);

        // Indices are positions in the row from 0: taste 2 is product 3's HiglyTooLow, shown as
        // not enough. Technical 1 is product 5 after the unhealthy icon.
        grid.ShowTasteInfo(2);
        Assert.EndsWith("\nNot enough", grid.TasteInfoText.text);
        grid.ShowTechnicalInfo(1);
        Assert.EndsWith("\nBadly cut", grid.TasteInfoText.text);
        Assert.True(grid.TasteInfoTransform.gameObject.activeSelf);

        // Up from the taste row passes the empty temperature row and lands on the technique row.
        UnityEngine.Input.SetKey(KeyCode.UpArrow, true);
        Engine.Step(0.1f);
        Engine.Step(0.1f);
        UnityEngine.Input.SetKey(KeyCode.UpArrow, false);
        // The frame lands on the first technical icon, the unhealthy one, and the info panel
        // switches to its text.
        Assert.Equal(new[] { true, false, false }, grid.TechnicalImages.Select(i => i.Frame.enabled));
        Assert.Contains(">Unhealthy food</color>", grid.TasteInfoText.text);

        grid.OkButton();
        // OkButton hides both the grid and its info panel.
        Assert.False(grid.gameObject.activeSelf || grid.TasteInfoTransform.gameObject.activeSelf);
    }
}
