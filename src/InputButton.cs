/*
 * Caches a named button action's held, pressed and released states each time InputManager raises
 * OnGetInput. The query methods return those cached states and can optionally show an on-screen
 * hint through Game.Input.Icons.
 */
using UnityEngine;

using CS.GUI;

public class InputButton
{
	
	public string ActionName { get; protected set; }

	protected bool getButton { get; set; }

	protected bool getButtonDown { get; set; }

	protected bool getButtonUp { get; set; }

	protected bool getButtonHold { get; set; }

	// CONSTRUCTOR
	public InputButton(string actionName)
	{
		ActionName = actionName;

		// Until the first OnGetInput event, every cached state is false.
		InputManager.OnGetInput += GetInput;
	}

	~InputButton()
	{
		InputManager.OnGetInput -= GetInput;
	}

	// METHODS
	protected virtual void GetInput()
	{
		getButton = Game.Input.PlayerInput.GetButton(ActionName);
		getButtonDown = Game.Input.PlayerInput.GetButtonDown(ActionName);
		getButtonUp = Game.Input.PlayerInput.GetButtonUp(ActionName);
	}

	public bool GetButton(bool showLabel = false, string labelLocID = "")
	{
		if (showLabel)
			Game.Input.Icons.ShowUIForAction(ActionName, labelLocID, getButton);

		return getButton;
	}

	/// <summary>
	/// The hint is driven by the held state rather than the down edge, so it appears active for as
	/// long as the button is held.
	/// </summary>
	public bool GetButtonDown(bool showLabel = false, string buttonString = "")
	{
        if (showLabel)
            Game.Input.Icons.ShowUIForAction(ActionName, buttonString, getButton);

        return getButtonDown;
	}

	public bool GetButtonUp(bool showLabel = false, string labelLocID = "")
	{
		if (showLabel)
            Game.Input.Icons.ShowUIForAction(ActionName, labelLocID, getButton);

        return getButtonUp;
	}


	/// <summary>
	/// A time of roughly zero falls back to GetButtonDown. Otherwise the result is read live from
	/// PlayerInput at call time, not from the cached states.
	/// </summary>
	public bool GetButtonTimedPressDown(bool showLabel, string labelLocID = "", float time = 0.5F)
	{
		if (Mathf.Approximately(time, 0))
			return GetButtonDown(showLabel, labelLocID);

		if (showLabel)
            Game.Input.Icons.ShowUIForAction(ActionName, labelLocID, getButton);

        return Game.Input.PlayerInput.GetButtonTimedPressDown(ActionName, time);
	}

	/// <summary>
	/// Shows the hint without returning any state.
	/// </summary>
	public void ShowUIHint(string labelLocID)
    {
        Game.Input.Icons.ShowUIForAction(ActionName, labelLocID, getButton);
    }
}
