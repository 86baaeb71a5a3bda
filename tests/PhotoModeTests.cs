/*
 * Exercises photo mode in the kitchen. P toggles it, and the panel's buttons and sliders drive
 * PhotoModeEffects and the main camera. Q (Throw) resets the settings or closes the dialog, F
 * opens the screenshot dialog and asks to share, and E saves. A Rewired gamepad checks the
 * category tabs and D-pad navigation. The sharing flow runs a PIN sign-in, the composer and
 * posting against Twitter.API. Panel and Dialog look up their objects by name on every access, so
 * they always follow the GUIKitchen built by the latest KitchenRun.Start.
 */
using System.IO;
using System.Linq;
using CS.GUI;
using CS.GUI.Popups;
using Rewired;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static KitchenRun;

public class PhotoModeTests
{
    private static PhotoModeEffects Effects => PhotoModeEffects.Me;

    private static GUIPhotoMode Panel => GUIKitchen.Me.transform.Find("PhotoMode").GetComponent<GUIPhotoMode>();

    private static GUIPhotoModeScreenshotDialog Dialog => GUIKitchen.Me.transform.Find("ScreenshotDialog").GetComponent<GUIPhotoModeScreenshotDialog>();

    /// <summary>
    /// Both helpers address children by path: Click invokes a button's onClick, and Shown reads the
    /// string of a Text.
    /// </summary>
    private static void Click(Transform parent, string button) => parent.Find(button).GetComponent<Button>().onClick.Invoke();

    private static string Shown(Component popup, string path) => popup.transform.Find(path).GetComponent<Text>().text;

    private static void OpenPhotoMode()
    {
        KitchenRun.Start();
        // The player faces the cabinet across the kitchen.
        Transform view = Camera.main.transform;
        // Single throws unless exactly one active Transform is named CabinetDoor. The focus check
        // later relies on the cabinet being at the centre of the view.
        view.rotation = Quaternion.LookRotation(Object.FindObjectsOfType<Transform>().Single(t => t.name == "CabinetDoor").position - view.position);
        // P must enable the photo camera and the effects, and it must activate the panel.
        Press(KeyCode.P);
        Assert.True(Game.KitchenServices.KitchenInput.PhotoCamera.CameraEnabled);
        Assert.True(Effects.PhotoModeEnabled && Panel.Active);
    }

    [Fact]
    public void EachControlFeedsItsSettingAndTheListsWrapAroundUntilReset()
    {
        OpenPhotoMode();
        GUIPhotoMode panel = Panel;
        Transform p = panel.transform;

        // Filters wrap around: Next from None reaches index 1, and two Prev steps from 1 pass None
        // at 0 and wrap to index 3, named Cold.
        Click(p, "Filters/NextFilter");
        Assert.Equal(("Film 1", 1), (panel.filterName.text, Effects.Lut));
        Click(p, "Filters/PrevFilter");
        Click(p, "Filters/PrevFilter");
        Assert.Equal(("Cold", 3), (panel.filterName.text, Effects.Lut));
        // Slider values take effect without an extra frame: blend, field of view, and tilt as the
        // camera's local z angle, compared to 3 decimals.
        panel.filterBlend.value = 0.3f;
        panel.cameraFov.value = 40f;
        panel.cameraTilt.value = 10f;
        Assert.Equal((0.3f, 40f), (Effects.LutBlend, Camera.main.fieldOfView));
        Assert.Equal(10f, Camera.main.transform.localEulerAngles.z, 3);

        // PrevDof from the starting mode selects OnClick, which is labelled Click to focus.
        Click(p, "Camera/PrevDof");
        Assert.Equal((PhotoModeEffects.DofMode.OnClick, "Click to focus"), (Effects.Dof, panel.dofModeName.text));
        // With the camera's controls open, a click in the middle of the view, clear of them, focuses on the cabinet door.
        Click(p, "CameraTab");
        UnityEngine.Input.SetMousePosition(new Vector3(Screen.width / 2f, Screen.height / 2f, 0f));
        Press(KeyCode.Mouse0);
        Assert.Equal(3.14f, Effects.DofDistance, 2);
        // NextDof from OnClick goes to Disabled, which is labelled Off.
        Click(p, "Camera/NextDof");
        Assert.Equal((PhotoModeEffects.DofMode.Disabled, "Off"), (Effects.Dof, panel.dofModeName.text));

        // The frame drawn for the player's language comes before the frame's own picture.
        Click(p, "Overlay/NextFrame");
        Assert.Equal(("frame_postcard_english", "photomode_frame_postcard"), (panel.frame.sprite.name, panel.frameName.text));
        Click(p, "Overlay/PrevFrame");
        Click(p, "Overlay/PrevFrame");
        Assert.Equal("frame_film", panel.frame.sprite.name);
        // Past the last frame and logo comes the empty entry, which takes them off.
        Click(p, "Overlay/NextFrame");
        Assert.Equal((false, "None"), (panel.frame.gameObject.activeSelf, panel.frameName.text));
        Click(p, "Overlay/PrevFrame");
        Click(p, "Overlay/PrevLogo");
        Assert.True(panel.logo.gameObject.activeSelf);
        Click(p, "Overlay/NextLogo");
        Assert.Equal((false, "None"), (panel.logo.gameObject.activeSelf, panel.logoName.text));
        Click(p, "Overlay/PrevLogo");
        // After PrevLogoPosition the label reads top right at anchored position (760, 440). A size
        // of 1.5 scales the logo's 200×100 base, which is seen after the reset, to 300×150.
        Click(p, "Overlay/PrevLogoPosition");
        panel.logoSize.value = 1.5f;
        Assert.Equal(("photomode_logo_topright", new Vector2(760f, 440f), new Vector2(300f, 150f)),
            (panel.logoPositionLabel.text, panel.logo.rectTransform.anchoredPosition, panel.logo.rectTransform.sizeDelta));

        // Throw resets every setting while the panel is up.
        Press(KeyCode.Q);
        // After Q, the filter is None at index 0 with full blend, the field of view is 60, the
        // frame and logo are hidden, and the logo is back at bottom right with a size of 200×100.
        Assert.Equal(("None", 0, 1f, 60f), (panel.filterName.text, Effects.Lut, Effects.LutBlend, Camera.main.fieldOfView));
        Assert.Equal((false, false, "None"), (panel.frame.gameObject.activeSelf, panel.logo.gameObject.activeSelf, panel.frameName.text));
        Assert.Equal(("photomode_logo_bottomright", new Vector2(200f, 100f)), (panel.logoPositionLabel.text, panel.logo.rectTransform.sizeDelta));

        // Closing gives the camera back as it was.
        panel.cameraFov.value = 30f;
        Press(KeyCode.P);
        Assert.Equal((false, false, 60f), (Effects.PhotoModeEnabled, panel.gameObject.activeSelf, Camera.main.fieldOfView));
    }

    [Fact]
    public void CategoriesShowOneAtATimeAndThePadEntersTheOpenOne()
    {
        OpenPhotoMode();
        Transform p = Panel.transform;
        // A pad is added by name and GUID. A press and release of A over two frames enters the
        // open category.
        Joystick pad = ReInput.AddJoystick("XInput Gamepad 1", new System.Guid(Scenes.XOneGuid));
        pad.SetButton("A", true);
        Engine.Step(0.1f);
        pad.SetButton("A", false);
        Engine.Step(0.1f);

        // Only the open category is active: Filters at first, then Camera after its tab is
        // clicked. The open tab's label turns light grey while the others stay white.
        Assert.Equal(new[] { true, false, false }, new[] { "Filters", "Camera", "Overlay" }.Select(c => p.Find(c).gameObject.activeSelf));
        Click(p, "CameraTab");
        Assert.Equal(new[] { false, true, false }, new[] { "Filters", "Camera", "Overlay" }.Select(c => p.Find(c).gameObject.activeSelf));
        Assert.Equal(new Color(0.8f, 0.8f, 0.8f, 1), p.Find("CameraTab/Label").GetComponent<Text>().color);
        Assert.Equal(Color.white, p.Find("FilterTab/Label").GetComponent<Text>().color);

        // From the open category's first control, up leads to its tab and down from any tab back in.
        Assert.Equal("NextDof", PhotoModeDPadNavigation.Selected.name);
        // Each step pushes the stick for one frame and centres it the next, so each entry is one
        // move: from NextDof, up reaches CameraTab, down returns to NextDof, and down again
        // reaches DofDistance.
        foreach (var (axis, expected) in new[] { (1f, "CameraTab"), (-1f, "NextDof"), (-1f, "DofDistance") })
        {
            pad.SetAxis("Left Stick Y", axis);
            Engine.Step(0.1f);
            pad.SetAxis("Left Stick Y", 0f);
            Engine.Step(0.1f);
            Assert.Equal(expected, PhotoModeDPadNavigation.Selected.name);
        }

        // The pad navigation's selection is also the event system's selected object.
        Assert.Equal("DofDistance", UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.name);
    }

    [Fact]
    public void PhotoModeStaysShutWhileBlocked()
    {
        KitchenRun.Start();
        // Setting BlockPhotomode before P is pressed keeps photo mode off.
        Effects.BlockPhotomode = true;
        Press(KeyCode.P);
        Assert.False(Effects.PhotoModeEnabled);
    }

    [Fact]
    public void TheScreenshotDialogSavesHidesAndPostsToTwitter()
    {
        OpenPhotoMode();
        GUIPopup message = GUIKitchen.Me.defaultPopup;
        Transform canvas = GUIKitchen.Me.transform;
        GUITextInputPopup pinPopup = canvas.Find("TextInputPopup").GetComponent<GUITextInputPopup>();
        GUITextInputWithImagePopup composer = canvas.Find("TextInputWithImagePopup").GetComponent<GUITextInputWithImagePopup>();

        // The filter is changed first so that it can be checked after the dialog closes. F
        // captures a 1920×1080 screenshot into the dialog and deactivates the panel beneath it.
        Click(Panel.transform, "Filters/NextFilter");
        Press(KeyCode.F);
        Assert.True(Dialog.gameObject.activeSelf);
        Assert.Equal((1920, 1080), (Dialog.Image.sprite.texture.width, Dialog.Image.sprite.texture.height));
        Assert.False(Panel.Active);
        Press(KeyCode.Q);
        Assert.False(Dialog.gameObject.activeSelf);
        // Throw only closed the dialog: the panel, idle under it, kept its settings.
        Assert.True(Effects.Lut == 1 && Panel.Active);
        Press(KeyCode.F);
        // The screenshots folder is created if it is missing, and its file count is taken before
        // E, so the save must add exactly one file. After saving, the dialog closes and the panel
        // is active again.
        string folder = Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "Screenshots")).FullName;
        int saved = Directory.GetFiles(folder).Length;
        Press(KeyCode.E);
        Assert.Equal(saved + 1, Directory.GetFiles(folder).Length);
        Assert.False(Dialog.gameObject.activeSelf);
        Assert.True(Panel.Active);

        // Without an account, Special Action starts the sign-in; the dialog ignores its keys meanwhile.
        Press(KeyCode.F);
        Press(KeyCode.F);
        Assert.Equal(Localization.Get("twitter_authorize_desc"), message.transform.Find("Description").GetComponent<Text>().text);
        Assert.Equal("Open browser", Shown(message, "Accept/Label"));
        // Q while the authorize message is up leaves the dialog open.
        Press(KeyCode.Q);
        Assert.True(Dialog.gameObject.activeSelf);
        Click(message.transform, "Accept");
        Engine.Step(0.1f);
        Assert.True(pinPopup.IsActive);
        // A wrong PIN shows the checking text until the next frame, then the invalid PIN text with
        // Try again. Accepting reopens the PIN popup, and the PIN taken from Twitter.API.ShownPin
        // signs in one frame later.
        pinPopup.transform.Find("Input").GetComponent<InputField>().text = "wrong";
        Click(pinPopup.transform, "Accept");
        Assert.Equal("Checking your PIN...", Shown(message, "Description"));
        Engine.Step(0.1f);
        Assert.Equal(Localization.Get("twitter_invalid_pin"), message.transform.Find("Description").GetComponent<Text>().text);
        Assert.Equal("Try again", Shown(message, "Accept/Label"));
        Click(message.transform, "Accept");
        pinPopup.transform.Find("Input").GetComponent<InputField>().text = Twitter.API.ShownPin;
        Click(pinPopup.transform, "Accept");
        Engine.Step(0.1f);

        // Signed in, the composer shows the screenshot; sending posts its text with the picture.
        Assert.True(composer.IsActive);
        Assert.Same(Dialog.Image.sprite, composer.transform.Find("Image").GetComponent<Image>().sprite);
        Assert.Equal(("Add a few words to go with your photo.", "Post"), (Shown(composer, "Description"), Shown(composer, "Accept/Label")));
        // Posting shows a waiting text. The post lands on the next frame with the default
        // localized text and a non-empty image, and WaitingForScreenshotAction is cleared.
        Click(composer.transform, "Accept");
        Assert.Equal("Posting your photo...", Shown(message, "Description"));
        int posts = Twitter.API.Posts.Count;
        Engine.Step(0.1f);
        Assert.Equal(posts + 1, Twitter.API.Posts.Count);
        Assert.Equal(Localization.Get("twitter_default_msg"), Twitter.API.Posts.Last().text);
        Assert.NotEmpty(Twitter.API.Posts.Last().image);
        Assert.Equal(Localization.Get("twitter_send_tweet_succes"), message.transform.Find("Description").GetComponent<Text>().text);
        Assert.Equal("OK", Shown(message, "Accept/Label"));
        Assert.False(Effects.WaitingForScreenshotAction);
        Click(message.transform, "Accept");

        // With the account kept, the next share goes straight to the composer; a failed post offers a new PIN.
        Click(Dialog.transform, "Back");
        Press(KeyCode.F);
        Press(KeyCode.F);
        Assert.True(composer.IsActive);
        composer.transform.Find("Input").GetComponent<InputField>().text = new string('a', 281);
        Click(composer.transform, "Accept");
        Engine.Step(0.1f);
        Assert.Equal(Localization.Get("twitter_send_tweet_fail"), message.transform.Find("Description").GetComponent<Text>().text);
        Click(message.transform, "Accept");
        Engine.Step(0.1f);
        Assert.True(pinPopup.IsActive);
    }
}
