/*
 * Plays the baking add-on mode from start to finish on a simulated engine. Each test boots the
 * game and enters the mode through the menu with StartBaking. It then moves time forward in
 * 0.1-second steps through Run, RunUntil and Engine.Step, and acts by pressing keys and invoking
 * button clicks. Results are read from GameObjects being active, from text and from the game's
 * services. The phone camera's choice of cake is steered by MaskDominatedBy, which writes one
 * colour into the colour-finder's output buffer. ShootCake and every outline check depend on the
 * camera being open first, because only then does the manager pair each cake with its mask colour.
 */
using System;
using System.IO;
using System.Linq;
using BC.GamingPlatforms;
using Baking.GUI.PhoneUI;
using Baking.GUI.PhoneUI.Sweetgram;
using Baking.PhotoOfTheDay;
using CS.GUI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static KitchenRun;

public class BakingTests
{
    /// <summary>Starts the game, owns the baking add-on and plays the baking mode from the menu.</summary>
    private static BakingService StartBaking()
    {
        // Every test boots from a reset engine and a fresh scene load, so objects from an earlier
        // test's scene are not found by the lookups below.
        Engine.Reset();
        Engine.RethrowExceptions = true;
        Scenes.Register();
        SceneManager.LoadScene(Scenes.Boot);
        // The null-conditional covers the frames before GUIMenu exists; RunUntil fails the test if
        // no game mode is current within its frame limit.
        RunUntil(() => GUIMenu.Me?.GameModesUI.CurrentGameMode != null);
        // Ownership must be granted before the mode is picked. An unowned add-on mode's Play
        // button sells the add-on instead of starting it, as GameModesTests shows.
        GamingPlatformManager.OwnedAddOnsForTests.Add("cakescookies");
        Transform mode = GUIMenu.Me.GameModesUI.transform.Find("Baking");
        // Selecting the mode and stepping once lets its panel, which holds the Play button, take
        // effect before Play is clicked.
        mode.GetComponent<CS.GUI.GameModes.GUIGameMode>().SelectionButton.GetComponent<Button>().onClick.Invoke();
        Engine.Step(0.1f);
        mode.Find("Play").GetComponent<Button>().onClick.Invoke();
        RunUntil(() => Game.CurrentBakingGameService != null);
        Engine.Step(0.1f);
        // The step lets the kitchen come up; the windows it opens are then confirmed, so the tests
        // start with no window waiting on the player.
        Program.ConfirmOpenWindows();
        return Game.CurrentBakingGameService;
    }

    /// <summary>
    /// Advances the engine in fixed 0.1-second steps until about the given time has passed. The
    /// 0.001 margin absorbs float drift in t, since a sum of 0.1f values can land just under the
    /// target and add one step too many. Run(2f) gives twenty steps.
    /// </summary>
    private static void Run(float seconds)
    {
        for (float t = 0f; t < seconds - 0.001f; t += 0.1f)
        {
            Engine.Step(0.1f);
        }
    }

    /// <summary>
    /// The condition is checked before each step, so nothing is stepped if it already holds. After
    /// 1000 steps (100 seconds of game time) the final assert fails the test.
    /// </summary>
    private static void RunUntil(System.Func<bool> condition)
    {
        for (int frame = 0; frame < 1000 && !condition(); frame++)
        {
            Engine.Step(0.1f);
        }

        Assert.True(condition());
    }

    [Fact]
    public void ThePhoneShowsOneNotificationAtATimeMergesThoseOfAnAppAndHidesAfterTheQueue()
    {
        // Reactions to the player's photos feed the Sweetgram app's notification, shown in the
        // Main slot. Another app's notifications are queued behind it and appear in the Secondary
        // slot before taking over Main.
        BakingService baking = StartBaking();
        Transform panel = PhoneController.Me.transform.Find("Notifications");
        GameObject main = panel.Find("Main").gameObject, secondary = panel.Find("Secondary").gameObject;
        Text mainCount = panel.Find("Main/Counter").GetComponent<Text>();
        var other = new GameObject("OtherApp").AddComponent<Image>();
        var otherIcon = new Sprite("icon_other");

        // The first reaction shows the notification at once, with the reaction count as its
        // counter.
        baking.PlayerStats.GainReaction(SocialReactionType.Like, SocialReactionSource.Photos, 5);
        Assert.True(main.activeSelf);
        Assert.Equal("5", mainCount.text);
        Assert.Equal("icon_sweetgram", panel.Find("Main/Icon").GetComponent<Image>().sprite.name);

        PhoneController.Me.NotificationPanel.QueueNotification(new NotificationData { mobileApp = other, sprite = otherIcon, count = 2, visible = true });
        Run(2f);
        // This gain arrives while Sweetgram's notification is still on screen, so it adds to the
        // shown count: 5 + 3 = 8.
        baking.PlayerStats.GainReaction(SocialReactionType.Heart, SocialReactionSource.Photos, 3);
        Assert.Equal("8", mainCount.text);
        PhoneController.Me.NotificationPanel.QueueNotification(new NotificationData { mobileApp = other, sprite = otherIcon, count = 4, visible = true });

        // Four seconds after the first notification appeared, it is still on screen unchanged.
        Run(2f);
        Assert.Equal("8", mainCount.text);
        Run(1.1f);
        // Both queued entries of the other app, counts 2 and 4, show as one notification with the
        // counter 4.
        Assert.True(secondary.activeSelf);
        Assert.Equal("4", panel.Find("Secondary/Counter").GetComponent<Text>().text);
        Run(0.5f);
        Assert.False(secondary.activeSelf);
        Assert.Equal("4", mainCount.text);
        // Half a second later the other app's notification has moved into the Main slot with its
        // own icon.
        Assert.Equal("icon_other", panel.Find("Main/Icon").GetComponent<Image>().sprite.name);

        var notifications = (NotificationPanel)PhoneController.Me.NotificationPanel;
        RunUntil(() => !notifications.Visible);
        baking.PlayerStats.GainReaction(SocialReactionType.Wow, SocialReactionSource.Photos, 1);
        Run(0.5f);
        Assert.True(main.activeSelf);
        // A reaction after the queue has emptied opens the panel again, and the Sweetgram count
        // keeps its earlier total: 8 + 1 = 9.
        Assert.Equal("9", mainCount.text);
        RunUntil(() => !notifications.Visible);
        // The panel reports itself hidden before its Main object goes inactive: it is still active
        // 0.2 s later and inactive by 0.4 s.
        Run(0.2f);
        Assert.True(main.activeSelf);
        Run(0.2f);
        Assert.False(main.activeSelf);
    }

    private static PhotoOfTheDayManager Photos => PhotoOfTheDayManager.Me;

    /// <summary>
    /// Single throws unless the scene holds exactly one cake with that name.
    /// </summary>
    private static Cake FindCake(string name) => UnityEngine.Object.FindObjectsOfType<Cake>().Single(c => c.name == name);

    /// <summary>
    /// Plays the graphics card's part: the colour-finding kernel reports the colour that fills most
    /// of the mask the cakes were drawn into.
    /// </summary>
    private static void MaskDominatedBy(Color32 color)
    {
        // The compute shader sits in a non-public instance field, so the test reads it by
        // reflection.
        var shader = (ComputeShader)typeof(PhotoOfTheDayManager).GetField("photoOfTheDayColorFinderShader", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Photos);
        // The Output buffer is null until the manager has bound it, so the test waits before
        // writing into it.
        RunUntil(() => shader.GetBuffer(shader.FindKernel("Main"), "Output") != null);
        // Colour bytes become 0–1 floats, one per channel; for example (0, 0, 0, 255) is written
        // as (0, 0, 0, 1).
        shader.GetBuffer(shader.FindKernel("Main"), "Output").SetData(new[] { new Vector4(color.r / 255f, color.g / 255f, color.b / 255f, color.a / 255f) });
        // One second lets the manager read the buffer back and act on the colour before the caller
        // asserts.
        Run(1f);
    }

    /// <summary>
    /// Single fails unless the cake was registered, which happens only while the phone camera is
    /// open.
    /// </summary>
    private static Color32 ColorOf(Cake cake) => Photos.InstancedObjects.Single(x => x.Item1 == cake).Item2;

    /// <summary>Opens the phone's camera with its key, points it at the cake and shoots.</summary>
    private static void ShootCake(Cake cake)
    {
        Press(KeyCode.P);
        MaskDominatedBy(ColorOf(cake));
        Press(KeyCode.Mouse0);
    }

    [Fact]
    public void ThePhonesCameraShootsTheCakeInViewAndItsDialogSavesThePictureIntoSweetgram()
    {
        StartBaking();
        GUIKitchen gui = GUIKitchen.Me;
        var photoMode = gui.transform.Find("MobilePhotoMode").GetComponent<MobilePhotoMode>();
        var dialog = gui.transform.Find("MobileScreenshotDialog").GetComponent<MobilePhotomodeScreenshotDialog>();
        GameObject phone = PhoneController.Me.transform.Find("Screen").gameObject, hint = photoMode.CameraOverlayInfoPopup;
        Canvas overlay = photoMode.transform.Find("Overlay").GetComponent<Canvas>();
        Cake chocolate = FindCake("ChocolateCake");

        // P opens photo mode with the camera movable. The phone screen and the decoration phases
        // are hidden, and the outline effect fills at 0.25.
        Press(KeyCode.P);
        Assert.True(photoMode.Active && Game.KitchenServices.KitchenInput.PhotoCamera.CanMove);
        Assert.False(phone.activeSelf || gui.DecorationPhasesController.gameObject.activeSelf);
        Assert.Equal(0.25f, FpsCamera.Me.OutlineEffect.fillAmount);
        Run(0.5f);
        Assert.True(hint.activeSelf);
        // No cake is selected yet, so a click takes no shot and no dialog opens.
        Press(KeyCode.Mouse0);
        Assert.False(dialog.gameObject.activeSelf);

        MaskDominatedBy(ColorOf(chocolate));
        // The hint hides as soon as a cake has been found in the mask.
        Assert.False(hint.activeSelf);
        UnityEngine.Input.SetKey(KeyCode.Mouse0, true);
        Engine.Step(0.1f);
        UnityEngine.Input.SetKey(KeyCode.Mouse0, false);
        // The shot closes photo mode, removes the outline and hides the frame. The overlay canvas
        // stays enabled under the dialog.
        Assert.True(dialog.gameObject.activeSelf && overlay.enabled);
        Assert.False(photoMode.Active || chocolate.IsOutlined() || photoMode.transform.Find("Overlay/Frame").gameObject.activeSelf);
        Engine.Step(0.1f);

        // The right button discards the shot and returns to photo mode with its frame.
        Press(KeyCode.Mouse1);
        Assert.False(dialog.gameObject.activeSelf);
        Assert.True(photoMode.Active && photoMode.transform.Find("Overlay/Frame").gameObject.activeSelf);

        Press(KeyCode.Mouse0);
        Assert.True(dialog.gameObject.activeSelf);
        // A left click in the dialog saves the picture.
        Press(KeyCode.Mouse0);
        PhotoOfTheDayDataComponent.PhotoOfTheDayPictureData photo = Photos.PhotoOfTheDayDataComponent.DataCollection.Single();
        // A saved photo records the cake, the current day and whether it was published as the
        // photo of the day; it starts unpublished.
        Assert.Equal((chocolate.GlobalId, 1, false), (photo.PhotoOfTheDayCakeId, photo.DayNumber, photo.IsPhotoOfTheDay));
        Assert.Equal(new[] { "#chocolate", "#sweet", "#fluffy" }, photo.Hashtags);
        Assert.StartsWith("cakescookies.", Path.GetFileName(photo.ReferenceToPicture));
        // The reference holds no extension; the picture file is the reference with .png added.
        Assert.True(File.Exists(photo.ReferenceToPicture + ".png"));
        // Saving closes the dialog and the camera and shows the phone with the Sweetgram upload
        // view ready. The upload view shows the hashtags joined by spaces and the 512-pixel-wide
        // picture.
        Assert.False(dialog.gameObject.activeSelf || photoMode.gameObject.activeSelf || Game.KitchenServices.KitchenInput.PhotoCamera.CameraEnabled);
        Assert.True(phone.activeSelf);
        var upload = PhoneController.Me.GetView<SweetgramUploadView>();
        Assert.True(upload.gameObject.activeInHierarchy);
        Assert.Equal("#chocolate #sweet #fluffy", upload.transform.Find("Hashtags").GetComponent<Text>().text);
        Assert.Equal(512, upload.transform.Find("Picture").GetComponent<Image>().sprite.texture.width);
    }

    [Fact]
    public void ThePhotoOfTheDayOutlinesTheCakeInViewKeepsThePublishedPhotoAndPaysItsReactionsAtDayEnd()
    {
        BakingService baking = StartBaking();
        Cake chocolate = FindCake("ChocolateCake"), strawberry = FindCake("StrawberryCake");
        Press(KeyCode.P);
        Assert.Equal(new[] { chocolate, strawberry }, Photos.InstancedObjects.Select(x => x.Item1).OrderBy(x => x.name));
        // Each cake gets its own mask colour; ordered by alpha, their (blue, alpha) pairs are (0,
        // 1) and (0, 2).
        Assert.Equal(new[] { (0, 1), (0, 2) }, Photos.InstancedObjects.Select(x => ((int)x.Item2.b, (int)x.Item2.a)).OrderBy(x => x.Item2));

        MaskDominatedBy(ColorOf(strawberry));
        Assert.Equal(strawberry, Photos.CurrentSelectedCake);
        MaskDominatedBy(ColorOf(chocolate));
        Assert.Equal(chocolate, Photos.CurrentSelectedCake);
        // Only the selected cake is outlined, with outline colour 2.
        Assert.True(chocolate.IsOutlined() && chocolate.OutlineColor == 2);
        Assert.False(strawberry.IsOutlined());
        // A colour that belongs to no cake clears both the selection and the outline.
        MaskDominatedBy(new Color32(0, 0, 0, 255));
        Assert.Null(Photos.CurrentSelectedCake);
        Assert.False(chocolate.IsOutlined());
        // P closes the camera again, so that the P press inside ShootCake reopens it.
        Press(KeyCode.P);

        int published = 0;
        baking.OthersEvents.PhotoOfTheDayPublished += () => published++;
        // Each ShootCake is followed by a left click that saves from the dialog, so strawberry is
        // saved first and chocolate second.
        ShootCake(strawberry);
        Press(KeyCode.Mouse0);
        ShootCake(chocolate);
        Press(KeyCode.Mouse0);
        Transform pause = GUIKitchen.Me.pauseMenu.transform;
        Press(KeyCode.Escape);
        // Both save and load are offered in this mode's pause menu; the game is saved before
        // anything is published.
        Assert.True(pause.Find("SaveGame").gameObject.activeSelf && pause.Find("LoadGame").gameObject.activeSelf);
        pause.Find("SaveGame").GetComponent<Button>().onClick.Invoke();
        Transform namePopup = GUIKitchen.Me.GetComponentInChildren<CS.GUI.Popups.GUINewSaveNamePopup>().transform;
        namePopup.Find("Input").GetComponent<InputField>().text = "two photos";
        namePopup.Find("Accept").GetComponent<Button>().onClick.Invoke();
        pause.Find("Resume").GetComponent<Button>().onClick.Invoke();
        Button publish = PhoneController.Me.GetView<SweetgramUploadView>().transform.Find("Publish").GetComponent<Button>();
        // The upload view holds the latest shot, chocolate, and publishing it sets the current
        // photo of the day.
        publish.onClick.Invoke();
        PhotoOfTheDayDataComponent data = Photos.PhotoOfTheDayDataComponent;
        Assert.NotNull(data.CurrentPhotoOfTheDayData);

        Press(KeyCode.Escape);
        pause.Find("LoadGame").GetComponent<Button>().onClick.Invoke();
        GUISaveLoad.Me.transform.Find("Saves").GetComponentInChildren<Button>().onClick.Invoke();
        // Loading the save brings back both photos without the photo of the day, since the save
        // predates publishing.
        Assert.Null(data.CurrentPhotoOfTheDayData);
        Assert.Equal(2, data.DataCollection.Count);
        // The same Publish button still works after the load and raises the event a second time.
        publish.onClick.Invoke();
        Assert.Equal(2, published);
        Assert.Equal(chocolate.GlobalId, data.CurrentPhotoOfTheDayData.PhotoOfTheDayCakeId);
        // Only the second saved photo, chocolate's, is flagged as the photo of the day.
        Assert.Equal(new[] { false, true }, data.DataCollection.Select(x => x.IsPhotoOfTheDay));
        Assert.Equal(new[] { "#chocolate", "#sweet", "#fluffy" }, data.CurrentPhotoOfTheDayData.Hashtags);
        Assert.Equal(512, data.CurrentPhotoOfTheDayData.Picture.width);

        int paired = baking.DayHashtags.TodayHashtags.Intersect(new[] { "#chocolate", "#sweet", "#fluffy" }).Count();
        // The expected reactions are 20 plus 10 for each photo hashtag among today's hashtags,
        // within ±2 below 50 and ±5 from 50. For example, one match gives 30 ± 2, so likes fall
        // between round(28 × 0.7) = 20 and round(32 × 0.7) = 22.
        int baseAmount = 20 + 10 * paired;
        int band = baseAmount < 50 ? 2 : 5;
        // Reactions are paid when the day ends, so the test waits for day 2.
        RunUntil(() => baking.BakingTime.CurrentDay == 2);
        var (reactions, points, perkPoints) = Photos.CurrentPhotoOfTheDayCakeData;
        int likes = reactions[SocialReactionType.Like], wows = reactions[SocialReactionType.Wow];
        Assert.InRange(likes, Mathf.RoundToInt((baseAmount - band) * 0.7f), Mathf.RoundToInt((baseAmount + band) * 0.7f));
        Assert.InRange(wows, Mathf.RoundToInt((baseAmount - band) * 0.1f), Mathf.RoundToInt((baseAmount + band) * 0.1f));
        Assert.Equal(wows, reactions[SocialReactionType.Heart]);
        // Points weigh each like and haha once and each wow twice. Hearts equal wows and weigh
        // three times, hence the 3 * wows term.
        Assert.Equal(likes + 2 * wows + reactions[SocialReactionType.Haha] + 3 * wows, points);
        // The published photo earns one perk point, which the player's stats also hold.
        Assert.Equal((1, 1), (perkPoints, baking.PlayerStats.PerkPoints));
        Assert.Equal(points, baking.PlayerStats.ReactionPoints);
        Assert.Equal(likes, baking.PlayerStats.GetReactions(SocialReactionType.Like));
    }

    [Fact]
    public void AColourMatchingNoCakeLeavesNoCakeOutlinedInThePhonesCamera()
    {
        StartBaking();
        Cake chocolate = FindCake("ChocolateCake");
        Press(KeyCode.P);
        MaskDominatedBy(ColorOf(chocolate));
        Assert.True(chocolate.IsOutlined());

        // This colour belongs to no registered cake, so the selection clears even after a cake was
        // outlined.
        MaskDominatedBy(new Color32(40, 90, 7, 200));
        Assert.Null(Photos.CurrentSelectedCake);
        Assert.False(chocolate.IsOutlined());
    }

    /// <summary>
    /// Inactive children are included, so a label hidden by the hover can still be found and
    /// checked; First throws if there is none.
    /// </summary>
    private static TMPro.TMP_Text Label(Component hover, string name) => hover.GetComponentsInChildren<TMPro.TMP_Text>(true).First(x => x.name == name);

    [Fact]
    public void ACakeOfAnHourOrMoreShowsItsMinutesOnTheCakeTinAndTheDoughDispenser()
    {
        StartBaking();
        // Recipes that bake for an hour: the cake in the tin, and the dough in the dispenser with half a minute more.
        FindCake("ChocolateCake").BakingParameters.PreferredSecondsTime = 3600f;
        Game.Configurations.Baking.Doughs.Single().BakingParameters.PreferredSecondsTime = 3690f;

        // At 3600 seconds the tin's hover shows 60 minutes and hides the seconds label.
        LookAt("CakeTin");
        var cakeInfo = GUIKitchen.Me.hoverWindow.BakingContainerHover.GetComponentInChildren<Baking.GUI.Hovers.ContainerHoverCakeInfo>();
        Assert.True(Label(cakeInfo, "tmpMinutes").gameObject.activeSelf);
        Assert.Equal("60", Label(cakeInfo, "tmpMinutes").text);
        Assert.False(Label(cakeInfo, "tmpSeconds").gameObject.activeSelf);

        LookAt("DoughDispenser");
        var dispenser = UnityEngine.Object.FindObjectOfType<Baking.GUI.Hovers.DoughDispenserHover>();
        // 3690 seconds is 61 minutes and 30 seconds, split across the dispenser's two timer
        // labels.
        Assert.Equal(("61", "30"), (Label(dispenser, "cakeBakingTimePropertiesCollection.timerMinutesLabel").text, Label(dispenser, "cakeBakingTimePropertiesCollection.timerSecondsLabel").text));
    }

    [Fact]
    public void OnlyTodaysPhotoCanBePublishedNothingIsPaidWithoutOneAndThePauseMenuOpensTheBakingTutorials()
    {
        BakingService baking = StartBaking();
        // A photo is saved but not published, so the day end pays no reactions, perk points or
        // cake data.
        ShootCake(FindCake("ChocolateCake"));
        Press(KeyCode.Mouse0);
        RunUntil(() => baking.BakingTime.CurrentDay == 2);
        Assert.Null(Photos.CurrentPhotoOfTheDayCakeData);
        Assert.Equal((0, 0), (baking.PlayerStats.ReactionPoints, baking.PlayerStats.PerkPoints));

        // Publishing on day 2 a photo taken on day 1 is refused: no current photo is set and the
        // saved one stays unflagged.
        PhoneController.Me.GetView<SweetgramUploadView>().transform.Find("Publish").GetComponent<Button>().onClick.Invoke();
        Assert.Null(Photos.PhotoOfTheDayDataComponent.CurrentPhotoOfTheDayData);
        Assert.False(Photos.PhotoOfTheDayDataComponent.DataCollection.Single().IsPhotoOfTheDay);

        Press(KeyCode.Escape);
        Transform pause = GUIKitchen.Me.pauseMenu.transform;
        Assert.True(pause.Find("BakingTutorials").gameObject.activeSelf);
        // The tutorials window replaces the pause menu. Back restores the pause menu after one
        // step, and Escape then closes it.
        pause.Find("BakingTutorials").GetComponent<Button>().onClick.Invoke();
        Transform tutorials = GUIKitchen.Me.transform.Find("BakingTutorials");
        Assert.True(tutorials.gameObject.activeSelf);
        Assert.False(GUIKitchen.Me.pauseMenu.IsActive);
        tutorials.Find("Back").GetComponent<Button>().onClick.Invoke();
        Engine.Step(0.1f);
        Assert.True(GUIKitchen.Me.pauseMenu.IsActive && !tutorials.gameObject.activeSelf);
        Press(KeyCode.Escape);
        Assert.False(GUIKitchen.Me.pauseMenu.IsActive);
    }
}
