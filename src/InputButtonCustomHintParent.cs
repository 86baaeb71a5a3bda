/*
 * An InputButton that records every instance in a shared static list and passes an optional custom
 * hint prefab and parent to the icon display. Input caching comes from the base constructor's
 * OnGetInput subscription. Calls made through this type with only one or two arguments pick these
 * overloads, because C# prefers applicable methods declared on the derived type.
 */
using System.Collections.Generic;
using UnityEngine;

using CS.GUI;

using Rewired;

public class InputButtonCustomHintParent : InputButton
{
	/// <summary>
	/// The first instance creates this list, and all instances share it.
	/// </summary>
	public static List<InputButtonCustomHintParent> allInputButtonsWithCustomHintParent;

	public InputButtonCustomHintParent(string actionName) : base (actionName)
	{
		if (allInputButtonsWithCustomHintParent == null)
			allInputButtonsWithCustomHintParent = new List<InputButtonCustomHintParent>();

		if (!allInputButtonsWithCustomHintParent.Contains(this))
			allInputButtonsWithCustomHintParent.Add(this);
	}

	~InputButtonCustomHintParent()
	{
		// The base finalizer runs after this one and unsubscribes again; removing a handler that
		// is no longer attached to an event does nothing.
		InputManager.OnGetInput -= GetInput;
		allInputButtonsWithCustomHintParent?.Remove(this);
	}

	public bool GetButton(bool showLabel, string labelLocID = "", GUIInputTutorial customPrefab = null, GameObject customParent = null)
	{
		if (showLabel)
			Game.Input.Icons.ShowUIForAction(ActionName, labelLocID, getButton, AxisRange.Full, customPrefab, customParent);

		return getButton;
	}

	public bool GetButtonDown(bool showLabel, string labelLocID = "", GUIInputTutorial customPrefab = null, GameObject customParent = null)
	{
        if (showLabel)
            Game.Input.Icons.ShowUIForAction(ActionName, labelLocID, getButton, AxisRange.Full, customPrefab, customParent);

        return getButtonDown;
	}

	public bool GetButtonUp(bool showLabel, string labelLocID = "", GUIInputTutorial customPrefab = null, GameObject customParent = null)
	{
		if (showLabel)
            Game.Input.Icons.ShowUIForAction(ActionName, labelLocID, getButton, AxisRange.Full, customPrefab, customParent);

        return getButtonUp;
	}

	public void ShowUIHint(string labelLocID, GUIInputTutorial customPrefab = null, GameObject customParent = null)
    {
        Game.Input.Icons.ShowUIForAction(ActionName, labelLocID, getButton, AxisRange.Full, customPrefab, customParent);
    }
}
