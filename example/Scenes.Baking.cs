/*
 * The baking add-on's kitchen ("BakingKitchen"), which the baking mode loads once the add-on is
 * owned: its service and day, the kitchen screen with the tutorials window the pause menu opens,
 * the phone with its Sweetgram app and notification panel, the phone's camera (the photo-mode key
 * opens it) with its screenshot dialog, the photo of the day's manager with its mask camera and
 * colour-finding shader, a few cakes and the measuring cup. Also the baking
 * configuration and the pause menu's buttons in the baking mode.
 */
using System.Collections.Generic;
using Baking.GUI.PhoneUI;
using Baking.GUI.PhoneUI.Sweetgram;
using Baking.PhotoOfTheDay;
using CS.GUI;
using UnityEngine;
using UnityEngine.UI;
using WIUtils;
using static SceneBuilding;

public static partial class Scenes
{
    public const string BakingKitchen = "BakingKitchen";

    private static SerializablePair<TKey, TValue> Pair<TKey, TValue>(TKey key, TValue value)
    {
        return new SerializablePair<TKey, TValue>().Set("key", key).Set("value", value);
    }

    /// <summary>
    /// Reactions rise with the tier and with each of the day's hashtags a cake has (by 10 apiece,
    /// give or take a few); a more complex cake turns likes into wows and hearts.
    /// </summary>
    private static BakingConfiguration BuildBakingConfiguration()
    {
        var baking = ScriptableObject.CreateInstance<BakingConfiguration>();
        baking.CakeComplexities = new List<string> { "Simple", "Layered", "Tower" };
        baking.HashtagsConfiguration.DailyHashtagsPool = new List<string> { "#chocolate", "#strawberry", "#vanilla", "#fluffy", "#crunchy", "#sweet" };

        var amounts = new List<ReactionsAmountData>();
        var qualities = new List<ReactionsQualityData>();
        var shares = new Dictionary<string, int[]> { { "Simple", new[] { 70, 10, 10, 10 } }, { "Layered", new[] { 50, 20, 10, 20 } }, { "Tower", new[] { 30, 30, 10, 30 } } };
        var perkPoints = new List<SerializablePair<BakeryRankingTier, int>>();
        foreach (BakeryRankingTier tier in System.Enum.GetValues(typeof(BakeryRankingTier)))
        {
            for (int paired = 0; paired <= 3; paired++)
            {
                amounts.Add(new ReactionsAmountData { TierLevel = tier, PairedHashtags = paired, ReactionsAmount = 20 * ((int)tier + 1) + 10 * paired });
            }

            foreach (var share in shares)
            {
                for (int reaction = 0; reaction < 4; reaction++)
                {
                    qualities.Add(new ReactionsQualityData { TierLevel = tier, ComplexityType = share.Key, Reaction = (SocialReactionType)reaction, ComplexityValue = share.Value[reaction] });
                }
            }

            perkPoints.Add(Pair(tier, (int)tier + 1));
        }

        baking.PhotoOfTheDay.ReactionsAmountData
            .Set("dataCollection", amounts)
            .Set("dataCollectionModifiers", new List<ReactionsAmountModifierData>
            {
                new ReactionsAmountModifierData { MinRangeValue = 0, MaxRangeValue = 50, MinRandomValue = -2, MaxRandomValue = 3 },
                new ReactionsAmountModifierData { MinRangeValue = 49, MaxRangeValue = 1000, MinRandomValue = -5, MaxRandomValue = 6 },
            });
        baking.PhotoOfTheDay.ReactionsQualityData.Set("dataCollection", qualities);
        baking.SocialReactions
            .Set("reactionPoints", new List<SerializablePair<SocialReactionType, int>>
            {
                Pair(SocialReactionType.Like, 1), Pair(SocialReactionType.Wow, 2), Pair(SocialReactionType.Haha, 1), Pair(SocialReactionType.Heart, 3),
            })
            .Set("tierMinPoints", new List<SerializablePair<BakeryRankingTier, int>>
            {
                Pair(BakeryRankingTier.Local, 0), Pair(BakeryRankingTier.Known, 100), Pair(BakeryRankingTier.Popular, 300), Pair(BakeryRankingTier.Famous, 1000),
            });
        baking.Perks.Set("photoOfTheDayPerkPoints", perkPoints);
        return baking;
    }

    /// <summary>In the baking mode the pause menu offers the baking tutorials.</summary>
    private static void AddBakingPauseButtons(GUIPauseMenuButtonsConfgiuration configuration)
    {
        configuration.configurations.Add(new GUIPauseMenuButtonsConfgiuration.GameStateButtons
        {
            gameState = GameState.Baking,
            buttons = new List<GUIPauseMenuButtonType>
            {
                GUIPauseMenuButtonType.Resume, GUIPauseMenuButtonType.SaveGame, GUIPauseMenuButtonType.LoadGame,
                GUIPauseMenuButtonType.BakingTutorials, GUIPauseMenuButtonType.Settings,
                GUIPauseMenuButtonType.BackToGameModes, GUIPauseMenuButtonType.BackToMenu, GUIPauseMenuButtonType.ExitGame,
            },
        });
    }

    private static void BuildBakingKitchen()
    {
        Transform root = Object(BakingKitchen, null, false).transform;
        Add<UnityEngine.EventSystems.EventSystem>("EventSystem", root);
        var camera = Add<Camera>("Camera", root);
        camera.tag = "MainCamera";
        var fpsCamera = Add<FpsCamera>("FpsCamera", root);
        fpsCamera.normalCamera = camera;
        fpsCamera.OutlineEffect = camera.gameObject.AddComponent<OutlineEffect>();

        var kitchenServices = Add<KitchenServicesComponent>("KitchenServices", root);
        kitchenServices.Set("kitchenInput", Add<KitchenInput>("KitchenInput", kitchenServices.transform));
        BuildSkillSystem(root);

        BuildGUI(root);
        Transform canvas = root.GetComponentInChildren<GUIKitchen>(true).transform;
        var tutorials = Add<GUISingleInitWindow>("BakingTutorials", canvas, false);
        AddButton("Back", tutorials.transform).onClick.AddListener(tutorials.BackToPrevious);

        GameObject service = Object("BakingService", root);
        service.AddComponent<BakingService>()
            .Set("time", service.AddComponent<BakingTimeManager>().Set("gameMinutesPerSecond", 12f))
            .Set("dayFlow", service.AddComponent<BakingDayFlowManager>())
            .Set("tutorialsWindow", tutorials);

        BuildBakingPhone(canvas);
        BuildPhoneCamera(root, canvas);
        BuildPhotoOfTheDay(root);
        BuildCakes(root);
        BuildBakingHovers(root);
        BuildMeasuringCup(root);
        root.gameObject.SetActive(true);
    }

    /// <summary>The measuring cup on the counter, which the player picks up to measure from the bowl.</summary>
    private static void BuildMeasuringCup(Transform root)
    {
        Add<ContextStrategyController>("ContextStrategy", root);
        Add<ActionsManager>("ActionsManager", root);
        HoverThing<Baking.MeasuringCup>("MeasuringCup", root.Find("BakingCounter"), new Vector3(0f, 1f, 1.2f)).gameObject.AddComponent<ContextObjectData>();
    }

    /// <summary>
    /// The phone: its screen with the Sweetgram app, and beside it the notification panel, whose
    /// next notification slides in from below.
    /// </summary>
    private static void BuildBakingPhone(Transform canvas)
    {
        var phone = Add<PhoneController>("Phone", canvas);
        GameObject screen = Object("Screen", phone.transform);
        Transform apps = Object("Apps", screen.transform).transform;
        var sweetgram = Add<SweetgramApp>("Sweetgram", apps).Set("icon", new Sprite("icon_sweetgram"));
        var upload = Add<SweetgramUploadView>("Upload", sweetgram.transform, false);
        upload.Set("picture", Add<Image>("Picture", upload.transform))
            .Set("hashtags", Add<Text>("Hashtags", upload.transform))
            .Set("publishButton", AddButton("Publish", upload.transform));

        var panel = Add<NotificationPanel>("Notifications", phone.transform);
        var main = Add<RectTransform>("Main", panel.transform, false);
        var secondary = Add<RectTransform>("Secondary", panel.transform, false);
        panel.Set("mainView", main)
            .Set("secondaryView", secondary)
            .Set("mainIcon", Add<Image>("Icon", main))
            .Set("mainCounter", Add<Text>("Counter", main))
            .Set("secondaryIcon", Add<Image>("Icon", secondary))
            .Set("secondaryCounter", Add<Text>("Counter", secondary))
            .Set("secondaryViewAnimation", new SimpleUITweenAnimation().Set("startPosition", new Vector2(0f, -80f)).Set("endPosition", Vector2.zero))
            .Set("hideNotificationAfterTime", 3f);
        phone.Set("phoneView", screen).Set("notificationPanel", panel);
    }

    /// <summary>
    /// The phone's camera: a square shot of the cake in view, with the hint shown while no cake is,
    /// and its dialog; the decoration phases panel it puts away.
    /// </summary>
    private static void BuildPhoneCamera(Transform root, Transform canvas)
    {
        GUIKitchen gui = canvas.GetComponent<GUIKitchen>();
        gui.DecorationPhasesController = Add<DecorationPhasesController>("DecorationPhases", canvas);

        var photoMode = Add<MobilePhotoMode>("MobilePhotoMode", canvas, false);
        Transform p = photoMode.transform;
        var overlay = Add<Canvas>("Overlay", p);
        photoMode.Set("cameraZoom", Add<Slider>("Zoom", overlay.transform))
            .Set("hideBeforeScreenshot", overlay)
            .Set("hideAfterScreenshot", Add<RectTransform>("Frame", overlay.transform))
            .Set("squarePhotoSize", 512)
            .Set("cameraOverlayInfoPopup", Object("NoCakeHint", overlay.transform, false));

        var dialog = Add<MobilePhotomodeScreenshotDialog>("MobileScreenshotDialog", canvas, false);
        dialog.Set("photoMode", photoMode).Set("image", Add<Image>("Screenshot", dialog.transform));
        photoMode.Set("screenshotDialog", dialog);
        gui.photoMode = photoMode;

        var photoCamera = Add<PhotoCamera>("PhotoCamera", root);
        photoCamera.Set("photoMode", photoMode);
        root.GetComponentInChildren<KitchenInput>(true).PhotoCamera = photoCamera;
    }

    /// <summary>
    /// The photo of the day: the mask camera draws the cakes in their colours into a small texture,
    /// which the colour-finding shader reads for the colour that fills most of it.
    /// </summary>
    private static void BuildPhotoOfTheDay(Transform root)
    {
        GameObject photoOfTheDay = Object("PhotoOfTheDay", root);
        var mask = new RenderTexture(96, 96, 0) { name = "PhotoOfTheDayMask" };
        var maskCamera = Add<Camera>("MaskCamera", photoOfTheDay.transform);
        maskCamera.targetTexture = mask;
        photoOfTheDay.AddComponent<PhotoOfTheDayHelperProcessComponent>();
        photoOfTheDay.AddComponent<PhotoOfTheDayDataComponent>().DataCollection = new List<PhotoOfTheDayDataComponent.PhotoOfTheDayPictureData>();
        photoOfTheDay.AddComponent<PhotoOfTheDayManager>()
            .Set("photoOfTheDayColorFinderShader", new ComputeShader { name = "PhotoOfTheDayColorFinder" })
            .Set("renderTexture", mask)
            .Set("material", new Material(Shader.Find("Unlit/Color")))
            .Set("photoOfTheDayCamera", maskCamera);
    }

    /// <summary>A plain cake and a two-layer one, each with its hashtags.</summary>
    private static void BuildCakes(Transform root)
    {
        Cake MakeCake(string name, Vector3 position, params (string tag, float intensity)[] hashtags)
        {
            var cake = Add<Cake>(name, root);
            cake.transform.position = position;
            cake.gameObject.AddComponent<MeshFilter>();
            cake.gameObject.AddComponent<MeshRenderer>();
            cake.gameObject.AddComponent<CS.Cakes.CakeStackingComponent>();
            foreach (var (tag, intensity) in hashtags)
            {
                cake.Hashtags[tag] = intensity;
            }

            return cake;
        }

        MakeCake("ChocolateCake", new Vector3(0f, 1f, 2f), ("#chocolate", 6f), ("#sweet", 3f), ("#fluffy", 2f), ("#crunchy", 1f));
        Cake bottom = MakeCake("StrawberryCake", new Vector3(1f, 1f, 2f), ("#strawberry", 5f), ("#vanilla", 4f), ("#sweet", 2f));
        Cake top = MakeCake("StrawberryCakeTop", new Vector3(1f, 1.2f, 2f), ("#strawberry", 3f));
        top.StackingComponent.Set("stackedOn", bottom);
    }
}
