/*
 * The kitchen screen's game windows: the end-of-day experience summary and recipe offer, tips,
 * the kitchen timer's window, and the TV's order icon.
 */
using System.Collections.Generic;
using CS.GUI;
using CS.GUI.Common;
using CS.GUI.ScreenUI;
using CS.GUI.TV;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static SceneBuilding;

public static partial class Scenes
{
    /// <summary>
    /// Builds the TV order icon prefab: its labels, images and buttons, a 100 by 10 progress bar
    /// holding the progress image, and a set of anchor points.
    /// </summary>
    private static TVUIOrderIcon BuildOrderIconPrefab(Transform contentLayer)
    {
        GameObject prefab = Engine.CreatePrefab("OrderIcon", typeof(RectTransform));
        Transform t = prefab.transform;
        var icon = prefab.AddComponent<TVUIOrderIcon>();
        var progressBar = Add<RectTransform>("ProgressBar", t);
        progressBar.sizeDelta = new Vector2(100f, 10f);
        var mover = Add<GUIContentMover>("Content", t);
        icon.contentMover = mover;
        // The outline starts hidden.
        icon.outline = Object("Outline", t, false);
        icon.Set("name", Add<AutoLocalizedText>("Name", t))
            .Set("timer", Add<Text>("Timer", t))
            .Set("image", Add<Image>("Image", t))
            .Set("timerBackground", Add<Image>("TimerBackground", t))
            .Set("background", Add<Image>("Background", t))
            .Set("mask", Add<Image>("Mask", t))
            .Set("progress", Add<Image>("Progress", progressBar))
            .Set("subzeroBar", Add<Image>("Subzero", t))
            .Set("specialIcon", Add<Image>("Special", t))
            .Set("ribbon", Object("Ribbon", t))
            .Set("redCross", Object("RedCross", t))
            .Set("progressBar", progressBar.gameObject)
            .Set("mainButton", Add<Button>("Button", t))
            .Set("cancelButton", Add<Button>("Cancel", t));
        // The icon is 0.2 wide on the TV: the button's circle reaches its left side, the cancel
        // circle of radius 0.03 sits in its top right corner; the forward points face the player.
        var points = new (string name, Vector3 position)[]
        {
            ("buttonRT", Vector3.zero), ("buttonLeftSideRT", new Vector3(-0.1f, 0f)), ("buttonTopSideRT", new Vector3(0f, 0.1f)),
            ("buttonTopForwardideRT", new Vector3(0f, 0.1f, -0.01f)), ("cancelRT", new Vector3(0.08f, 0.08f)),
            ("left", new Vector3(0.05f, 0.08f)), ("top", new Vector3(0.08f, 0.1f)), ("topForward", new Vector3(0.08f, 0.1f, -0.01f)),
        };
        // Each tuple name is the icon field it fills, so a point's name must match its field
        // exactly.
        foreach (var (name, position) in points)
        {
            var point = Add<RectTransform>(name, t);
            point.localPosition = position;
            icon.Set(name, point);
        }

        return icon;
    }

    /// <summary>
    /// A bare CanvasGroup that the summary fades in and out.
    /// </summary>
    private static CanvasGroup Fader(string name, Transform parent) => Add<CanvasGroup>(name, parent);

    /// <summary>
    /// An experience row whose fade uses its own CanvasGroup, with a "Value" text child.
    /// </summary>
    private static GUIExpNameValuePair ExpRow(string name, Transform parent)
    {
        var row = Add<GUIExpNameValuePair>(name, parent);
        row.Set("fader", row.gameObject.AddComponent<CanvasGroup>()).Set("valueText", Add<Text>("Value", row.transform));
        return row;
    }

    /// <summary>
    /// Builds the kitchen screen's windows under the GUI, and their helper managers under root.
    /// Each window is hidden and blocks input while shown; the GUI keeps references to the
    /// experience controller, the hint window and the timer window.
    /// </summary>
    private static void BuildWindows(GUIKitchen gui, Transform root)
    {
        Add<TMPCreator>("TMPCreator", root);
        Add<Hintorial>("Hintorial", root);
        Add<UnlockRecipeAtEndDayManager>("UnlockRecipeAtEndDay", root);
        Add<SpecialOrderIcon>("SpecialOrderIcon", root).Set("jurorIcon", new Sprite("icon_juror")).Set("modifiedIcon", new Sprite("icon_modified"));

        // The summary fades both in and out, fading in over 0.5 seconds.
        var summary = Add<GuiExperienceSummary>("ExperienceSummary", gui.transform, false);
        summary.fadeInTime = 0.5f;
        summary.FadeIn = summary.FadeOut = true;
        summary.blockInput = true;
        Transform s = summary.transform;
        var barLeft = Add<RectTransform>("BarLeft", s);
        var barRight = Add<RectTransform>("BarRight", s);
        // The right bar end is placed 400 units right of the left one, which stays at the origin.
        barRight.localPosition = new Vector3(400f, 0f);
        summary.Set("rtGreenBar", Add<RectTransform>("GreenBar", s))
            .Set("rtYellowBar", Add<RectTransform>("YellowBar", s))
            .Set("rtBarLeft", barLeft)
            .Set("rtBarRight", barRight)
            .Set("tmpLevelValue", Add<TextMeshProUGUI>("Level", s))
            .Set("tmpExpSum", Add<TextMeshProUGUI>("ExpSum", s))
            .Set("tmpCurrentXP", Add<TextMeshProUGUI>("CurrentXP", s))
            .Set("txtSkillPointsValue", Add<Text>("SkillPoints", s))
            .Set("perksAvailableFader", Fader("PerksAvailable", s))
            .Set("decoAvailableFader", Fader("DecorationAvailable", s))
            .Set("maxLevelFader", Fader("MaxLevel", s))
            .Set("infoFader", Fader("Info", s))
            .Set("objectFadeDuration", 0.3f)
            .Set("pDaily", ExpRow("Daily", s))
            .Set("pDishStars", ExpRow("DishStars", s))
            .Set("pQuests", ExpRow("Quests", s))
            .Set("pEvent", ExpRow("Event", s))
            .Set("pContest", ExpRow("Contest", s))
            .Set("pFameStar", ExpRow("FameStar", s))
            .Set("btnNext", Fader("Next", s));
        var nextLabel = Add<TMPPack>("NextLabel", s);
        nextLabel.Set("texts", new List<TMP_Text> { Add<TextMeshProUGUI>("Text", nextLabel.transform) });
        summary.Set("tmpNextBtn", nextLabel);

        // The recipe offer moves a virtual cursor, anchored to the top-left corner, and uses the
        // GUI's GraphicRaycaster, which must already be on gui.
        var unlock = Add<GUIUnlockRecipeAtEndDayManager>("UnlockRecipe", gui.transform, false);
        unlock.blockInput = true;
        Transform u = unlock.transform;
        var cursorRect = Add<RectTransform>("VirtualCursor", gui.transform);
        cursorRect.anchorMin = cursorRect.anchorMax = new Vector2(0f, 1f);
        var cursor = cursorRect.gameObject.AddComponent<GUIVirtualCursor>();
        unlock.Set("virtualCursor", cursor).Set("graphicRaycaster", gui.GetComponent<GraphicRaycaster>());
        unlock.MainRectTransform = unlock.gameObject.AddComponent<RectTransform>();
        // Recipe buttons are spawned from a template starting at "ButtonsStart" within an 1100 by
        // 600 area; the recipe info starts hidden.
        unlock.MainRectTransform.sizeDelta = new Vector2(1100f, 600f);
        unlock.StartPositionRecipeButton = Add<RectTransform>("ButtonsStart", u);
        unlock.RecipesInfo = Add<TVUIRecipeInfo>("RecipeInfo", u, false);
        unlock.RecipesInfo.Set("recipeName", Add<AutoLocalizedText>("Name", unlock.RecipesInfo.transform));
        GameObject buttonPrefab = Engine.CreatePrefab("RecipeButton", typeof(RectTransform));
        unlock.ButtonTemplate = buttonPrefab.AddComponent<ScreenGUIRecipeButton>();
        unlock.ButtonTemplate.Set("recipeName", Add<AutoLocalizedText>("Name", buttonPrefab.transform))
            .Set("infoButton", Add<Button>("Info", buttonPrefab.transform))
            .Set("unlockButton", UnlockButton(buttonPrefab.transform));

        // The controller holds both the summary and the recipe offer, so the end-of-day sequence
        // goes through it.
        var controller = Add<GUIExperienceController>("ExperienceController", gui.transform);
        controller.Set("experienceSummary", summary).Set("unlockRecipes", unlock);
        gui.experienceController = controller;

        var hints = Add<GUIHintorialWindow>("HintorialWindow", gui.transform, false);
        gui.hintorialWindow = hints;
        hints.blockInput = true;
        var hintImage = Add<Image>("Image", hints.transform);
        // The hint image asks the layout for a width of 300.
        hintImage.gameObject.AddComponent<LayoutElement>().preferredWidth = 300f;
        hints.Set("rekt", hints.gameObject.AddComponent<RectTransform>())
            .Set("titleText", Add<AutoLocalizedTextMeshProUGUI>("Title", hints.transform))
            .Set("contentText", Add<AutoLocalizedTextMeshProUGUI>("Content", hints.transform))
            .Set("closeButton", Add<Button>("Close", hints.transform))
            .Set("_image", hintImage);
        // Close is the only Button under the window, so this lookup finds it. Passing true
        // includes it while the window is still inactive.
        hints.GetComponentInChildren<Button>(true).onClick.AddListener(hints.CloseWindow);

        var timerWindow = Add<GUITimer>("Timer", gui.transform, false);
        gui.timerWindow = timerWindow;
        timerWindow.blockInput = true;
        GameObject arrows = Object("Arrows", timerWindow.transform);
        timerWindow.Set("minutesText", Add<TextMeshProUGUI>("Minutes", timerWindow.transform))
            .Set("secondsText", Add<TextMeshProUGUI>("Seconds", timerWindow.transform))
            .Set("arrowsParentObject", arrows)
            .Set("tooltipsParentObject", Object("Tooltips", timerWindow.transform));
        // Each arrow button is wired directly to the timer's matching step action, and Hide closes
        // the window.
        Add<Button>("MinutesUp", arrows.transform).onClick.AddListener(timerWindow.AddMinutesAction);
        Add<Button>("MinutesDown", arrows.transform).onClick.AddListener(timerWindow.SubstractMinutesAction);
        Add<Button>("SecondsUp", arrows.transform).onClick.AddListener(timerWindow.AddSecondsAction);
        Add<Button>("SecondsDown", arrows.transform).onClick.AddListener(timerWindow.SubstractSecondsAction);
        Add<Button>("Hide", timerWindow.transform).onClick.AddListener(timerWindow.Hide);

        // On the counter below the TV, in the player's reach.
        GameObject kitchenTimer = Object("KitchenTimer", root);
        kitchenTimer.transform.position = new Vector3(0.4f, 1.3f, 0.8f);
        // The KitchenTimer component goes on its own object, separate from the timer window built
        // above.
        kitchenTimer.AddComponent<KitchenTimer>();
    }
}
