/*
 * The boot scene's input: the actions, map categories and layouts that the input library's
 * manager object defines, and the game's input configuration asset with its default maps.
 */
using System.Collections.Generic;
using Rewired;
using UnityEngine;
using static SceneBuilding;

public static partial class Scenes
{
    public const string XOneGuid = "d74a350e-fe8b-4e9e-bbcd-efff16d34115";
    public const string DualShockGuid = "cd9718bf-a87a-44bc-8716-60a0def28a9f";

    private static readonly (string name, InputActionType type, string category)[] actions =
    {
        ("UISubmit", InputActionType.Button, "UI"),
        ("UICancel", InputActionType.Button, "UI"),
        ("UICancel2", InputActionType.Button, "UI"),
        ("UICancel3", InputActionType.Button, "UI"),
        ("UIHorizontal", InputActionType.Axis, "UI"),
        ("UIVertical", InputActionType.Axis, "UI"),
        ("Horizontal Movement", InputActionType.Axis, "Kitchen"),
        ("Vertical Movement", InputActionType.Axis, "Kitchen"),
        ("Left Click", InputActionType.Button, "Kitchen"),
        ("Right Click", InputActionType.Button, "Kitchen"),
        ("Accept", InputActionType.Button, "Kitchen"),
        ("Cancel", InputActionType.Button, "Kitchen"),
        ("Menu", InputActionType.Button, "Kitchen"),
        ("Throw", InputActionType.Button, "Kitchen"),
        ("Special Action", InputActionType.Button, "Kitchen"),
        ("Look (horizontal)", InputActionType.Axis, "Kitchen"),
        ("Look (vertical)", InputActionType.Axis, "Kitchen"),
    };

    /// <summary>The input library's manager object: what the game's actions are.</summary>
    private static void DefineInputActions()
    {
        for (int id = 0; id < actions.Length; id++)
        {
            ReInput.AddAction(id, actions[id].name, actions[id].type, actions[id].name);
        }

        ReInput.AddMapCategory(1, "UI");
        ReInput.AddMapCategory(2, "Kitchen");
        ReInput.AddLayout(ControllerType.Keyboard, 0, "QWERTY");
        ReInput.AddLayout(ControllerType.Keyboard, 1, "AZERTY");
    }

    private static TextAsset Map(string category, string layout, params (string action, string element)[] bindings)
    {
        var xml = new System.Text.StringBuilder($"<ControllerMap category=\"{category}\" layout=\"{layout}\">");
        foreach (var (action, element) in bindings)
        {
            xml.Append($"<ActionElementMap actionName=\"{action}\" {element} />");
        }

        return new TextAsset(xml.Append("</ControllerMap>").ToString());
    }

    private static InputManagerConfiguration BuildInputConfiguration()
    {
        var actionMaps = ScriptableObject.CreateInstance<ActionsMapsDictionary>();
        var categories = new List<ActionMapCategory>();
        foreach (var action in actions)
        {
            categories.Add(new ActionMapCategory { ActionName = action.name, CategoryName = action.category });
        }

        actionMaps.Set("actionMapsDictionary", new ActionMapDictionary().Set("list", categories));
        actionMaps.ActionMaps.OnAfterDeserialize();

        var keyboardIcons = ScriptableObject.CreateInstance<InputIcons>();
        keyboardIcons.controlType = ControllerType.Keyboard;
        keyboardIcons.inputIcons = new InputIconsDictionary()
            .Set("inputIcons", new List<InputIcon>
            {
                new InputIcon { keyName = "E", keyIcon = new InputSpritePack { Normal = new Sprite("key_e"), Pressed = new Sprite("key_e_pressed") } },
            });
        keyboardIcons.inputIcons.OnAfterDeserialize();

        var configuration = ScriptableObject.CreateInstance<InputManagerConfiguration>();
        configuration.ActionMapsAsset = actionMaps;
        configuration.KeyboardAndMouseIcons.Add(keyboardIcons);
        configuration.XOneJoystickGUID = XOneGuid;
        configuration.DualShockJoystickGUID = DualShockGuid;
        configuration.DefaultKeyboardMaps.Add(Map("UI", "QWERTY",
            ("UISubmit", "keyCode=\"Return\""), ("UICancel", "keyCode=\"Escape\""), ("UICancel2", "keyCode=\"Backspace\""),
            ("UIHorizontal", "keyCode=\"RightArrow\""), ("UIVertical", "keyCode=\"UpArrow\"")));
        configuration.DefaultKeyboardMaps.Add(Map("Kitchen", "QWERTY",
            ("Accept", "keyCode=\"E\""), ("Cancel", "keyCode=\"Escape\""), ("Menu", "keyCode=\"Tab\""),
            ("Throw", "keyCode=\"Q\""), ("Special Action", "keyCode=\"F\""), ("Horizontal Movement", "keyCode=\"D\" axisContribution=\"Positive\""),
            ("Horizontal Movement", "keyCode=\"A\" axisContribution=\"Negative\""),
            ("Vertical Movement", "keyCode=\"W\" axisContribution=\"Positive\""),
            ("Vertical Movement", "keyCode=\"S\" axisContribution=\"Negative\"")));
        configuration.DefaultKeyboardMaps.Add(Map("Kitchen", "AZERTY",
            ("Accept", "keyCode=\"E\""), ("Throw", "keyCode=\"Z\"")));
        configuration.DefaultMouseMaps.Add(Map("Kitchen", "Default",
            ("Left Click", "elementIdentifierId=\"3\""), ("Right Click", "elementIdentifierId=\"4\""),
            ("Look (horizontal)", "elementIdentifierId=\"0\""), ("Look (vertical)", "elementIdentifierId=\"1\"")));
        configuration.XoneJoystickMaps.Add(Map("UI", "Default",
            ("UISubmit", "elementName=\"A\""), ("UICancel", "elementName=\"B\""), ("UIVertical", "elementName=\"Left Stick Y\""),
            ("UIHorizontal", "elementName=\"Left Stick X\"")));
        configuration.XoneJoystickMaps.Add(Map("Kitchen", "Default",
            ("Accept", "elementName=\"A\""), ("Cancel", "elementName=\"B\""), ("Menu", "elementName=\"Start\""),
            ("Left Click", "elementName=\"Right Trigger\""), ("Special Action", "elementName=\"Y\"")));
        return configuration;
    }
}
