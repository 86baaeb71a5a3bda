/*
 * Checks the game's input layer built on Rewired: actions read keyboard keys and pad buttons
 * through Game.Input, the controller-change event fires, labelled queries show hints in the
 * tutorial area, saved maps are restored or rebuilt, and lookup dictionaries are filled from asset
 * lists. Each test starts a kitchen with KitchenRun.Start, feeds input through UnityEngine.Input
 * or a joystick added with ReInput.AddJoystick, and steps the engine by 0.1 s so the actions pick
 * it up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CS.GUI;
using Rewired;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InputTests
{
    [Fact]
    public void ActionsCacheTheirStateEachFrameAndAControllerSwitchIsReported()
    {
        KitchenRun.Start();
        var changes = new List<ControllerType>();
        Game.Input.OnControllerChanged += changes.Add;

        // Both keys are set before one step; the second step shows that Accept's down state lasts
        // a single frame while its held state stays true.
        UnityEngine.Input.SetKey(KeyCode.E, true);
        UnityEngine.Input.SetKey(KeyCode.D, true);
        Engine.Step(0.1f);
        Assert.True(Game.Input.Accept.GetButtonDown());
        Assert.Equal(1f, Game.Input.MoveHorizontal.GetAxis());
        Engine.Step(0.1f);
        Assert.Equal((false, true), (Game.Input.Accept.GetButtonDown(), Game.Input.Accept.GetButton()));

        // Pressing A on a newly added pad switches control to it, raising OnControllerChanged
        // exactly once with Joystick.
        Joystick pad = ReInput.AddJoystick("XInput Gamepad 1", new Guid(Scenes.XOneGuid));
        pad.SetButton("A", true);
        Engine.Step(0.1f);

        Assert.Equal(new[] { ControllerType.Joystick }, changes);
        Assert.True(Game.Input.JoystickControl);
        Assert.Equal(InputLibrary.XOneController, Game.Input.GetInputLibrary());
        // The first switch to a pad installs the pad's default maps.
        Assert.Equal("A", Game.Input.GetMapForAction(ControllerType.Joystick, "Accept").ElementMapsWithAction("Accept").Single().elementIdentifierName);
    }

    [Fact]
    public void AQueryWithALabelShowsItsHintWithTheKeysIcon()
    {
        KitchenRun.Start();

        // Passing true with a label asks for a hint, which appears after the next step with the E
        // key's icon.
        Game.Input.Accept.GetButton(true, "tut_accept");
        Engine.Step(0.1f);

        GUIInputTutorial hint = GUIKitchen.Me.tutorial.GetComponentInChildren<GUIInputTutorial>();
        Assert.Equal("key_e", hint.transform.Find("Icon").GetComponent<Image>().sprite.name);
        Assert.Equal("tut_accept", hint.transform.Find("Label").GetComponent<Text>().text);
    }

    [Fact]
    public void APadDrivesEveryActionTheGameReadsFromIt()
    {
        KitchenRun.Start();
        Joystick pad = ReInput.AddJoystick("XInput Gamepad 1", new Guid(Scenes.XOneGuid));
        // A is pressed first so the pad has taken over before the other inputs are read.
        pad.SetButton("A", true);
        Engine.Step(0.1f);

        pad.SetAxis("Right Stick X", 1f);
        pad.SetAxis("Right Trigger", 1f);
        pad.SetButton("X", true);
        pad.SetButton("D-Pad Up", true);
        Engine.Step(0.1f);

        // Right stick X drives the camera, the right trigger left click, X the special action and
        // D-Pad Up DPadUp, while DPadDown stays off.
        Assert.Equal(1f, Game.Input.CameraHorizontal.GetAxis());
        Assert.True(Game.Input.LeftClick.GetButtonDown());
        Assert.True(Game.Input.SpecialAction.GetButtonDown());
        Assert.True(Game.Input.DPadUp.GetButton());
        Assert.False(Game.Input.DPadDown.GetButton());
    }

    [Fact]
    public void TheRecipeMenusActionsShowTheirHints()
    {
        KitchenRun.Start();

        Game.Input.RecipeSelected.GetButtonDown(true, "ui_customMenu_hint_add");
        Engine.Step(0.1f);

        GUIInputTutorial hint = GUIKitchen.Me.tutorial.GetComponentInChildren<GUIInputTutorial>();
        // Unlike the Accept hint, this hint shows the key's name as text in a Key child.
        Assert.Equal("Space", hint.transform.Find("Key").GetComponent<Text>().text);
    }

    [Fact]
    public void TheFirstLaunchRebuildsTheMapsAndLaterLaunchesRestoreTheSavedOnes()
    {
        KitchenRun.Start();
        // Deleting the only keyboard binding for Accept and saving sets up the two launches that
        // follow.
        ControllerMap kitchen = Game.Input.GetMapForAction(ControllerType.Keyboard, "Accept");
        kitchen.DeleteElementMap(kitchen.ElementMapsWithAction("Accept").Single().id);
        ReInput.userDataStore.Save();

        // While the PlayerPrefs flag is unset, Initialize leaves Accept with no keyboard binding;
        // once the flag is 1, Initialize gives it exactly one.
        Game.Input.Initialize(null);
        Assert.Empty(Game.Input.GetMapForAction(ControllerType.Keyboard, "Accept").ElementMapsWithAction("Accept"));

        PlayerPrefs.SetInt("RewiredInputInitialized_v20", 1);
        Game.Input.Initialize(null);
        Assert.Single(Game.Input.GetMapForAction(ControllerType.Keyboard, "Accept").ElementMapsWithAction("Accept"));
    }

    [Fact]
    public void TheAssetDictionariesAreRebuiltFromTheirListsAfterLoading()
    {
        KitchenRun.Start();

        // Accept belongs to the Kitchen map, and the first keyboard icon set holds only the E key.
        Assert.Equal("Kitchen", Game.Input.ActionMaps["Accept"]);
        Assert.Equal(new[] { "E" }, Game.Configurations.Common.InputManager.KeyboardAndMouseIcons[0].inputIcons.Keys.ToArray());
    }
}
