/*
 * The boot scene's input: the actions, map categories and layouts that the input library's
 * manager object defines, and the game's input configuration asset with its default maps.
 */
using System.Collections.Generic;
using Rewired;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Copied into the configuration's Xbox One joystick GUID field in BuildInputConfiguration,
    /// next to the DualShock GUID below.
    /// </summary>
    public const string XOneGuid = "d74a350e-fe8b-4e9e-bbcd-efff16d34115";
    public const string DualShockGuid = "cd9718bf-a87a-44bc-8716-60a0def28a9f";

    /// <summary>
    /// The position of each entry is its action id, because DefineInputActions numbers the actions
    /// by index. UISubmit is 0, Horizontal Movement is 6, Throw is 13 and RecipeMenuSort3 is 34.
    /// Reordering or inserting entries renumbers every action after that point. The third item must
    /// be "UI" or "Kitchen", the category names registered below and used by the maps.
    /// </summary>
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
        ("Photomode", InputActionType.Button, "Kitchen"),
        ("Scroll", InputActionType.Axis, "Kitchen"),
        ("Context Alt Rotate Horizontal", InputActionType.Axis, "Kitchen"),
        ("UITabs", InputActionType.Axis, "UI"),
        ("D-Pad Up", InputActionType.Button, "UI"),
        ("D-Pad Down", InputActionType.Button, "UI"),
        ("RecipeSelected", InputActionType.Button, "UI"),
        ("RecipeLevelChanged", InputActionType.Button, "UI"),
        ("RecipeMoreDetails", InputActionType.Button, "UI"),
        ("RecipeLessDetails", InputActionType.Button, "UI"),
        ("RecipeBuy", InputActionType.Button, "UI"),
        ("SelectDishOfTheDay", InputActionType.Button, "UI"),
        ("RecipeMenuStartDay", InputActionType.Button, "UI"),
        ("RecipeMenuAddAllRecipes", InputActionType.Button, "UI"),
        ("RecipeMenuEnableSort", InputActionType.Button, "UI"),
        ("RecipeMenuSort1", InputActionType.Button, "UI"),
        ("RecipeMenuSort2", InputActionType.Button, "UI"),
        ("RecipeMenuSort3", InputActionType.Button, "UI"),
    };

    /// <summary>The input library's manager object: what the game's actions are.</summary>
    private static void DefineInputActions()
    {
        // There are 35 entries, so the ids run from 0 to 34 with no gaps.
        for (int id = 0; id < actions.Length; id++)
        {
            // The action's name fills both string arguments of the call, so the name given to maps
            // and the second label are the same text.
            ReInput.AddAction(id, actions[id].name, actions[id].type, actions[id].name);
        }

        // These are the two category names that the actions' third items and the Map calls refer
        // to. The shelter and hover definitions run only after the base actions and these
        // categories exist.
        ReInput.AddMapCategory(1, "UI");
        ReInput.AddMapCategory(2, "Kitchen");
        DefineShelterInputActions();
        DefineHoverInputActions();
        // Layout ids 0 and 1 carry the names QWERTY and AZERTY, and the keyboard maps in
        // BuildInputConfiguration are built once for each of these names.
        ReInput.AddLayout(ControllerType.Keyboard, 0, "QWERTY");
        ReInput.AddLayout(ControllerType.Keyboard, 1, "AZERTY");
    }

    /// <summary>
    /// Builds a controller map as XML text. Each binding's element string is inserted as it stands,
    /// so it must already be valid attribute text. For example, Map("UI", "QWERTY", ("UISubmit",
    /// "keyCode=\"Return\"")) gives &lt;ControllerMap category="UI"
    /// layout="QWERTY"&gt;&lt;ActionElementMap actionName="UISubmit" keyCode="Return"
    /// /&gt;&lt;/ControllerMap&gt;. With no bindings it gives an empty ControllerMap element.
    /// </summary>
    private static TextAsset Map(string category, string layout, params (string action, string element)[] bindings)
    {
        var xml = new System.Text.StringBuilder($"<ControllerMap category=\"{category}\" layout=\"{layout}\">");
        foreach (var (action, element) in bindings)
        {
            xml.Append($"<ActionElementMap actionName=\"{action}\" {element} />");
        }

        return new TextAsset(xml.Append("</ControllerMap>").ToString());
    }

    /// <summary>
    /// Builds the configuration in this order: the action-to-category lookup, the keyboard icons,
    /// the joystick GUIDs, the default keyboard, mouse and Xbox maps, then the shelter and hover
    /// maps. The DualShock maps are copied from the Xbox list last.
    /// </summary>
    private static InputManagerConfiguration BuildInputConfiguration()
    {
        var actionMaps = ScriptableObject.CreateInstance<ActionsMapsDictionary>();
        var categories = new List<ActionMapCategory>();
        foreach (var action in actions)
        {
            // One lookup entry per action, so the category for "Throw" is "Kitchen" and the
            // category for "UITabs" is "UI".
            categories.Add(new ActionMapCategory { ActionName = action.name, CategoryName = action.category });
        }

        actionMaps.Set("actionMapsDictionary", new ActionMapDictionary().Set("list", categories));

        var keyboardIcons = ScriptableObject.CreateInstance<InputIcons>();
        keyboardIcons.controlType = ControllerType.Keyboard;
        // The keyboard icon set has a single entry, for E, which is the Kitchen maps' Accept key.
        // It holds a normal sprite and a pressed sprite.
        keyboardIcons.inputIcons = new InputIconsDictionary()
            .Set("inputIcons", new List<InputIcon>
            {
                new InputIcon { keyName = "E", keyIcon = new InputSpritePack { Normal = new Sprite("key_e"), Pressed = new Sprite("key_e_pressed") } },
            });

        var configuration = ScriptableObject.CreateInstance<InputManagerConfiguration>();
        configuration.ActionMapsAsset = actionMaps;
        configuration.KeyboardAndMouseIcons.Add(keyboardIcons);
        configuration.XOneJoystickGUID = XOneGuid;
        configuration.DualShockJoystickGUID = DualShockGuid;
        // The UI bindings do not depend on the layout, so both layout names get the same map. On
        // an axis, an element with no axisContribution pushes the positive side and "Negative"
        // pushes the other. For example, RightArrow drives UIHorizontal positive and LeftArrow
        // drives it negative.
        foreach (string layout in new[] { "QWERTY", "AZERTY" })
        {
            configuration.DefaultKeyboardMaps.Add(Map("UI", layout,
                ("UISubmit", "keyCode=\"Return\""), ("UICancel", "keyCode=\"Escape\""), ("UICancel2", "keyCode=\"Backspace\""),
                ("UIHorizontal", "keyCode=\"RightArrow\""), ("UIHorizontal", "keyCode=\"LeftArrow\" axisContribution=\"Negative\""),
                ("UIVertical", "keyCode=\"UpArrow\""), ("UIVertical", "keyCode=\"DownArrow\" axisContribution=\"Negative\""),
                ("RecipeSelected", "keyCode=\"Space\""), ("RecipeLevelChanged", "keyCode=\"R\""), ("RecipeMoreDetails", "keyCode=\"I\""),
                ("RecipeLessDetails", "keyCode=\"O\""), ("RecipeBuy", "keyCode=\"B\""), ("SelectDishOfTheDay", "keyCode=\"T\""),
                ("RecipeMenuStartDay", "keyCode=\"G\""), ("RecipeMenuAddAllRecipes", "keyCode=\"V\""),
                ("RecipeMenuEnableSort", "keyCode=\"LeftShift\""), ("RecipeMenuSort1", "keyCode=\"Alpha1\""),
                ("RecipeMenuSort2", "keyCode=\"Alpha2\""), ("RecipeMenuSort3", "keyCode=\"Alpha3\"")));
        }

        // The same places on both layouts: AZERTY's Z, Q and A stand where QWERTY's W, A and Q do.
        foreach (var (layout, up, left, throwKey) in new[] { ("QWERTY", "W", "A", "Q"), ("AZERTY", "Z", "Q", "A") })
        {
            // Only the up, left and throw keys differ between the two layouts. D, S, E, F and the
            // other keys are the same in both Kitchen maps.
            configuration.DefaultKeyboardMaps.Add(Map("Kitchen", layout,
                ("Accept", "keyCode=\"E\""), ("Cancel", "keyCode=\"Escape\""), ("Menu", "keyCode=\"Tab\""),
                ("Throw", $"keyCode=\"{throwKey}\""), ("Special Action", "keyCode=\"F\""),
                ("Horizontal Movement", "keyCode=\"D\" axisContribution=\"Positive\""),
                ("Horizontal Movement", $"keyCode=\"{left}\" axisContribution=\"Negative\""),
                ("Vertical Movement", $"keyCode=\"{up}\" axisContribution=\"Positive\""),
                ("Vertical Movement", "keyCode=\"S\" axisContribution=\"Negative\""), ("Photomode", "keyCode=\"P\""),
                ("Context Alt Rotate Horizontal", "keyCode=\"C\""), ("Context Alt Rotate Horizontal", "keyCode=\"X\" axisContribution=\"Negative\"")));
        }

        // The mouse map binds by element id instead of by name. It uses the layout name "Default"
        // and is added once, not per keyboard layout.
        configuration.DefaultMouseMaps.Add(Map("Kitchen", "Default",
            ("Left Click", "elementIdentifierId=\"3\""), ("Right Click", "elementIdentifierId=\"4\""),
            ("Look (horizontal)", "elementIdentifierId=\"0\""), ("Look (vertical)", "elementIdentifierId=\"1\""),
            ("Scroll", "elementIdentifierId=\"2\"")));
        // Some elements drive more than one UI action. A fires UISubmit, RecipeSelected and
        // RecipeMenuSort1. Right Shoulder pushes UITabs positive and also fires
        // RecipeLevelChanged. Left Shoulder pushes UITabs negative and also fires
        // RecipeMenuEnableSort.
        configuration.XoneJoystickMaps.Add(Map("UI", "Default",
            ("UISubmit", "elementName=\"A\""), ("UICancel", "elementName=\"B\""), ("UICancel2", "elementName=\"Y\""),
            ("UICancel3", "elementName=\"X\""), ("UIHorizontal", "elementName=\"Left Stick X\""), ("UIVertical", "elementName=\"Left Stick Y\""),
            ("D-Pad Up", "elementName=\"D-Pad Up\""), ("D-Pad Down", "elementName=\"D-Pad Down\""),
            ("UITabs", "elementName=\"Left Shoulder\" axisContribution=\"Negative\""), ("UITabs", "elementName=\"Right Shoulder\""),
            ("RecipeSelected", "elementName=\"A\""), ("RecipeBuy", "elementName=\"X\""), ("SelectDishOfTheDay", "elementName=\"Y\""),
            ("RecipeLevelChanged", "elementName=\"Right Shoulder\""), ("RecipeMoreDetails", "elementName=\"Right Stick Button\""),
            ("RecipeLessDetails", "elementName=\"Left Stick Button\""), ("RecipeMenuStartDay", "elementName=\"Start\""),
            ("RecipeMenuAddAllRecipes", "elementName=\"Back\""), ("RecipeMenuEnableSort", "elementName=\"Left Shoulder\""),
            ("RecipeMenuSort1", "elementName=\"A\""), ("RecipeMenuSort2", "elementName=\"X\""), ("RecipeMenuSort3", "elementName=\"Y\"")));
        // Right Stick Y drives both Look (vertical) and Scroll. Right Stick X drives both Look
        // (horizontal) and Context Alt Rotate Horizontal.
        configuration.XoneJoystickMaps.Add(Map("Kitchen", "Default",
            ("Accept", "elementName=\"A\""), ("Cancel", "elementName=\"B\""), ("Menu", "elementName=\"Start\""),
            ("Throw", "elementName=\"Y\""), ("Special Action", "elementName=\"X\""),
            ("Left Click", "elementName=\"Right Trigger\""), ("Right Click", "elementName=\"Left Trigger\""),
            ("Horizontal Movement", "elementName=\"Left Stick X\""), ("Vertical Movement", "elementName=\"Left Stick Y\""),
            ("Look (horizontal)", "elementName=\"Right Stick X\""), ("Look (vertical)", "elementName=\"Right Stick Y\""),
            ("Photomode", "elementName=\"Back\""), ("Scroll", "elementName=\"Right Stick Y\""), ("Context Alt Rotate Horizontal", "elementName=\"Right Stick X\"")));
        // The shelter and hover maps receive the finished configuration and the same category list
        // built above.
        AddShelterInputMaps(configuration, categories);
        AddHoverInputMaps(configuration, categories);
        // The DualShock list receives whatever the Xbox list holds at this moment, so this copy
        // must stay after every Xbox map is added, including any added by the shelter and hover
        // steps. Maps added to the Xbox list later are not copied.
        configuration.DualshockJoystickMaps.AddRange(configuration.XoneJoystickMaps);
        return configuration;
    }
}
