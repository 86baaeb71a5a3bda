/*
 * The input configuration: the action categories, the button icons of each controller family,
 * the default controller maps as XML and the hardware GUIDs of the two known pads.
 */
using System.Collections.Generic;
using UnityEngine;

public class InputManagerConfiguration : ScriptableObject
{
    public ActionsMapsDictionary ActionMapsAsset;
    public List<InputIcons> KeyboardAndMouseIcons = new List<InputIcons>();
    public List<InputIcons> XIcons = new List<InputIcons>();
    public List<InputIcons> PsIcons = new List<InputIcons>();
    public List<TextAsset> DefaultMouseMaps = new List<TextAsset>();
    public List<TextAsset> DefaultKeyboardMaps = new List<TextAsset>();
    public List<TextAsset> DefaultJoystickMaps = new List<TextAsset>();
    public List<TextAsset> XoneJoystickMaps = new List<TextAsset>();
    public List<TextAsset> DualshockJoystickMaps = new List<TextAsset>();
    public string XOneJoystickGUID;
    public string DualShockJoystickGUID;
}
