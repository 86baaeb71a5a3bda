/*
 * Photo mode: the filters, frames and logos its effects offer (boot scene), and in the kitchen the
 * photo camera, the photo mode panel with its categories of controls, the screenshot dialog and the
 * posting popup that shares the picture on Twitter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using CS.GUI;
using CS.GUI.Popups;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static SceneBuilding;

public static partial class Scenes
{
    /// <summary>
    /// Fills the boot scene's photo effects with their filter textures, frames and logos; each of
    /// the three lists starts with a null entry at index 0, ahead of the real choices.
    /// </summary>
    private static void BuildPhotoModeEffects(PhotoModeEffects effects)
    {
        // A named 256×16 texture that stands in as a filter lookup table.
        Texture2D Lut(string name) => new Texture2D(256, 16) { name = name };
        // Creates a ScriptableObject, names it, and sets one field through Set; the asset is
        // returned so that further Set calls can chain onto it.
        T Asset<T>(string name, string field, object value) where T : ScriptableObject
        {
            var asset = ScriptableObject.CreateInstance<T>();
            asset.name = name;
            return asset.Set(field, value);
        }

        effects.luts = new List<Texture2D> { null, Lut("Film 01"), Lut("Warm 02"), Lut("Cold") };
        PhotomodeFrameData postcard = Asset<PhotomodeFrameData>("Postcard", "frameName", "photomode_frame_postcard")
            .Set("baseFrameSprite", new Sprite("frame_postcard"));
        // Only the postcard frame gets per-language sprites, with a single English entry; the film
        // frame has just its base sprite.
        postcard.Set("languageFrames", new List<PhotomodeLanguageSprite>
        {
            new PhotomodeLanguageSprite { language = "English", sprite = new Sprite("frame_postcard_english") },
        });
        effects.Set("frameDataCollection", new List<PhotomodeFrameData>
        {
            null, postcard, Asset<PhotomodeFrameData>("Film", "frameName", "photomode_frame_film").Set("baseFrameSprite", new Sprite("frame_film")),
        });
        effects.Set("logoDataCollection", new List<PhotomodeLogoData>
        {
            null, Asset<PhotomodeLogoData>("Logo", "logoName", "photomode_logo_game").Set("baseLogoSprite", new Sprite("logo_game")),
        });
    }

    private static Button PhotoButton(string name, Transform parent, UnityAction action)
    {
        Button button = AddButton(name, parent);
        button.onClick.AddListener(action);
        return button;
    }

    /// <summary>
    /// A listener is attached only when action is not null; LogoSize passes null, so its slider
    /// gets no change listener here.
    /// </summary>
    private static Slider PhotoSlider(string name, Transform parent, float min, float max, UnityAction<float> action)
    {
        var slider = Add<Slider>(name, parent);
        slider.minValue = min;
        slider.maxValue = max;
        if (action != null)
        {
            slider.onValueChanged.AddListener(action);
        }

        return slider;
    }

    /// <summary>
    /// Each navigable control gets its own Highlight child, created with false, and the navigation
    /// component keeps a reference to it.
    /// </summary>
    private static PhotoModeDPadNavigation Navigation(GameObject control)
    {
        var navigation = control.AddComponent<PhotoModeDPadNavigation>();
        navigation.Set("highlight", Object("Highlight", control.transform, false));
        return navigation;
    }

    /// <summary>Links the controls of a category from top to bottom, the first one up to its tab.</summary>
    private static PhotoModeDPadNavigation LinkDown(PhotoModeDPadNavigation tab, params Component[] controls)
    {
        // Trace for tab T with controls A and B: A.up is T and T.down is left untouched; then B.up
        // is A and A.down is B; A is returned. With no controls at all the method returns null.
        PhotoModeDPadNavigation above = tab;
        PhotoModeDPadNavigation first = null;
        foreach (Component control in controls)
        {
            PhotoModeDPadNavigation navigation = Navigation(control.gameObject);
            navigation.up = above;
            if (above != tab)
            {
                above.down = navigation;
            }

            first = first ?? navigation;
            above = navigation;
        }

        return first;
    }

    /// <summary>
    /// Builds the photo mode panel and its three tabs, fills each tab's category of controls, links
    /// the gamepad navigation, then adds the screenshot dialog, the posting popup and the photo
    /// camera.
    /// </summary>
    private static void BuildPhotoMode(Transform root)
    {
        GUIKitchen gui = root.GetComponentInChildren<GUIKitchen>(true);
        Transform canvas = gui.transform;

        var photoMode = Add<GUIPhotoMode>("PhotoMode", canvas, false);
        Transform p = photoMode.transform;
        photoMode.Set("logoBaseSize", new Vector2(200f, 100f));
        photoMode.frame = Add<Image>("Frame", p);
        photoMode.logo = Add<Image>("Logo", p);

        var tabs = new List<GUICategoryAtPhotoModeButton>();
        var tabNavigation = new List<PhotoModeDPadNavigation>();
        // The tabs get PickedID 0, 1 and 2 and stand at x -860, -740 and -620, all at y 480; each
        // new tab is linked left to the previous one and that one right to it, so Filter, Camera
        // and Overlay form a row.
        foreach (string tabName in new[] { "FilterTab", "CameraTab", "OverlayTab" })
        {
            var tab = Add<GUICategoryAtPhotoModeButton>(tabName, p);
            tab.PickedID = tabs.Count;
            tab.transform.localPosition = new Vector3(-860f + 120f * tabs.Count, 480f, 0f);
            tab.photoMode = photoMode;
            Add<Text>("Label", tab.transform);
            PhotoModeDPadNavigation navigation = Navigation(tab.gameObject);
            if (tabNavigation.Count > 0)
            {
                navigation.left = tabNavigation[tabNavigation.Count - 1];
                navigation.left.right = navigation;
            }

            tabs.Add(tab);
            tabNavigation.Add(navigation);
        }

        Transform filters = Object("Filters", p).transform;
        photoMode.filterName = Add<AutoLocalizedText>("FilterName", filters);
        // Only the Next buttons are kept for the gamepad chains below; the Prev buttons are
        // reachable by pointer alone.
        Button nextFilter = PhotoButton("NextFilter", filters, photoMode.NextFilter);
        PhotoButton("PrevFilter", filters, photoMode.PrevFilter);
        photoMode.filterBlend = PhotoSlider("FilterBlend", filters, 0f, 1f, photoMode.SetBlend);

        Transform cameraControls = Object("Camera", p).transform;
        photoMode.dofModeName = Add<Text>("DofModeName", cameraControls);
        Button nextDof = PhotoButton("NextDof", cameraControls, photoMode.NextDof);
        PhotoButton("PrevDof", cameraControls, photoMode.PrevDof);
        photoMode.dofDistance = PhotoSlider("DofDistance", cameraControls, 0f, 1f, photoMode.SetDofDistance);
        photoMode.dofRange = PhotoSlider("DofRange", cameraControls, 0f, 1f, photoMode.SetDofRange);
        // Ranges: blur radius 1 to 40, field of view 20 to 100, tilt -45 to 45; distance, range
        // and filter blend run from 0 to 1.
        photoMode.dofRadius = PhotoSlider("DofRadius", cameraControls, 1f, 40f, photoMode.SetDofRadius);
        photoMode.cameraFov = PhotoSlider("CameraFov", cameraControls, 20f, 100f, photoMode.SetCameraFov);
        photoMode.cameraTilt = PhotoSlider("CameraTilt", cameraControls, -45f, 45f, photoMode.SetCameraTilt);

        Transform overlay = Object("Overlay", p).transform;
        photoMode.frameName = Add<Text>("FrameName", overlay);
        Button nextFrame = PhotoButton("NextFrame", overlay, photoMode.NextFrame);
        PhotoButton("PrevFrame", overlay, photoMode.PrevFrame);
        photoMode.logoName = Add<Text>("LogoName", overlay);
        Button nextLogo = PhotoButton("NextLogo", overlay, photoMode.NextLogo);
        PhotoButton("PrevLogo", overlay, photoMode.PrevLogo);
        photoMode.logoPositionLabel = Add<Text>("LogoPositionName", overlay);
        Button nextLogoPosition = PhotoButton("NextLogoPosition", overlay, photoMode.NextLogoPosition);
        PhotoButton("PrevLogoPosition", overlay, photoMode.PrevLogoPosition);
        photoMode.logoSize = PhotoSlider("LogoSize", overlay, 0.5f, 2f, null);

        // The controls stand at the left edge, each category's in a column under the tabs, leaving
        // the view clear for a click to focus.
        foreach (Transform category in new[] { filters, cameraControls, overlay })
        {
            category.localPosition = new Vector3(-800f, 380f, 0f);
            // Children stack 90 units apart in the order they were added; for example the camera
            // category's eight children run from DofModeName at 0 down to CameraTilt at -630.
            for (int i = 0; i < category.childCount; i++)
            {
                category.GetChild(i).localPosition = new Vector3(0f, -90f * i, 0f);
            }
        }

        // The logo's anchors in the picture's corners, each at the logo's base size.
        Type positionType = typeof(GUIPhotoMode).GetNestedType("LogoPositionData", BindingFlags.NonPublic);
        // LogoPositionData is a non-public nested type, so a List of exactly that type is made
        // through reflection for Set to store, and each entry is created with its non-public
        // constructor allowed.
        var positions = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(positionType));
        // The four anchors sit at x ±760 and y ±440, and each has the same 200×100 size as
        // logoBaseSize above.
        foreach (var (key, x, y) in new[] { ("photomode_logo_bottomright", 760f, -440f), ("photomode_logo_bottomleft", -760f, -440f), ("photomode_logo_topleft", -760f, 440f), ("photomode_logo_topright", 760f, 440f) })
        {
            var anchor = Add<RectTransform>(key, p);
            anchor.anchoredPosition = new Vector2(x, y);
            anchor.sizeDelta = new Vector2(200f, 100f);
            positions.Add(Activator.CreateInstance(positionType, true).Set("positionLocalizationKey", key).Set("positionRectTransform", anchor));
        }

        // The category, tab and start-object arrays are parallel by index, in the order Filter,
        // Camera, Overlay; each start object is the first control that LinkDown returns for that
        // category.
        photoMode.Set("availableLogoPositions", positions)
            .Set("parameterCategories", new[] { filters.gameObject, cameraControls.gameObject, overlay.gameObject })
            .Set("categoryChoiceButtons", tabs.ToArray())
            .Set("parameterCategoriesStartObjects", new[]
            {
                LinkDown(tabNavigation[0], nextFilter, photoMode.filterBlend),
                LinkDown(tabNavigation[1], nextDof, photoMode.dofDistance, photoMode.dofRange, photoMode.dofRadius, photoMode.cameraFov, photoMode.cameraTilt),
                LinkDown(tabNavigation[2], nextFrame, nextLogo, nextLogoPosition, photoMode.logoSize),
            });
        PhotoButton("Reset", p, photoMode.ResetPhotoSettings).transform.localPosition = new Vector3(-800f, -500f, 0f);

        // Each hint label category is given one control scheme: common, keyboard or joystick.
        foreach (var (hints, scheme) in new[] { ("CommonHints", PhotoModeControlsScheme.Common), ("KeyboardHints", PhotoModeControlsScheme.Keyboard), ("PadHints", PhotoModeControlsScheme.Joystick) })
        {
            Add<GUIPhotoModeTutorialLabelCategory>(hints, p).schemes.Add(scheme);
        }

        // The dialog and the posting popup refer to each other, so both are created first and
        // linked afterwards.
        var dialog = Add<GUIPhotoModeScreenshotDialog>("ScreenshotDialog", canvas, false);
        var twitter = Add<GUIPhotoModeTwitter>("PhotoModeTwitter", canvas);
        // Both text input popups are found by name directly under the canvas; if one is missing,
        // Transform.Find returns null and the GetComponent call throws.
        twitter.Set("defaultPopUp", gui.defaultPopup)
            .Set("textInputPopup", canvas.Find("TextInputPopup").GetComponent<GUITextInputPopup>())
            .Set("textInputWithImagePopup", canvas.Find("TextInputWithImagePopup").GetComponent<GUITextInputWithImagePopup>())
            .Set("PhotoModeScreenshotDialog", dialog)
            .Set("twitterData", new TwitterData { CONSUMER_KEY = "kitchen-photo-mode", CONSUMER_SECRET = "kitchen-photo-mode-secret" });
        dialog.Set("photoMode", photoMode)
            .Set("image", Add<Image>("Screenshot", dialog.transform))
            .Set("PhotoModeTwitter", twitter);
        PhotoButton("Save", dialog.transform, dialog.Save);
        PhotoButton("Back", dialog.transform, dialog.Hide);
        PhotoButton("Share", dialog.transform, twitter.TwitterAccountButton);
        photoMode.Set("screenshotDialog", dialog);

        // The photo camera goes on the scene root, and the KitchenInput found there, even if
        // inactive, is given a reference to it.
        var photoCamera = Add<PhotoCamera>("PhotoCamera", root);
        photoCamera.Set("photoMode", photoMode);
        root.GetComponentInChildren<KitchenInput>(true).PhotoCamera = photoCamera;
    }
}
