/*
 * Wraps one named axis action. Each time InputManager raises OnGetInput, the current smoothed and
 * raw values move into the last-value fields and fresh values are read from
 * Game.Input.PlayerInput. The button queries treat the raw value crossing ButtonDeadZone in one
 * direction as a press, and every query can show an on-screen hint through Game.Input.Icons.
 */
using UnityEngine;

using CS.GUI;

using Rewired;

public class InputAxis
{
	protected string InputActionName;

	protected float lastValue;
	protected float currentValue;

	protected float lastRawValue;
	protected float currentRawValue;

	protected bool useMouseSensitivity = false;

	protected bool isInverted = false;

	/// <summary>
	/// The raw value must go past 0.85 in the chosen direction to count as held.
	/// </summary>
	public const float ButtonDeadZone = 0.85f;

	// CONSTRUCTOR
	public InputAxis(string inputAction, bool affectedByMouseSensivity = false)
	{
		InputActionName = inputAction;
		useMouseSensitivity = affectedByMouseSensivity;

		// Values change only when OnGetInput is raised; before the first event they are all 0.
		InputManager.OnGetInput += GetInput;
	}

	~InputAxis()
	{
		InputManager.OnGetInput -= GetInput;
	}

	// METHODS
	protected virtual void GetInput()
	{
		// The previous reading is kept so that GetButtonDown and GetButtonUp can detect the frame
		// where the threshold is crossed.
		lastValue = currentValue;
		lastRawValue = currentRawValue;

		currentValue = Game.Input.PlayerInput.GetAxis(InputActionName);
		currentRawValue = Game.Input.PlayerInput.GetAxisRaw(InputActionName);
	}

	public bool GetButton(AxisRange axisContribution, bool showLabel = false, string labelLocID = "")
	{
		bool result = false;
		switch (axisContribution)
		{
			case AxisRange.Positive:
				result = currentRawValue > ButtonDeadZone;
				break;

			case AxisRange.Negative:
				result = currentRawValue < -ButtonDeadZone;
				break;

			// Any AxisRange other than Positive or Negative always gives false.
			default:
				result = false;
				break;
		}

		if (showLabel)
			Game.Input.Icons.ShowUIForAction(InputActionName, labelLocID, result, axisContribution);

		return result;
	}

	public bool GetButtonDown(AxisRange axisContribution, bool showLabel = false, string labelLocID = "")
	{
		bool result = false;

		switch (axisContribution)
		{
			case AxisRange.Positive:
				// True only on the crossing event: last 0.5 and current 0.9 gives true, but the
				// next event at 0.95 gives false because the last value is now 0.9.
				result = currentRawValue > ButtonDeadZone && lastRawValue <= ButtonDeadZone;
				break;

			case AxisRange.Negative:
				result = currentRawValue < -ButtonDeadZone && lastRawValue >= -ButtonDeadZone;
				break;

			default:
				result = false;
				break;
		}

		if (showLabel)
			Game.Input.Icons.ShowUIForAction(InputActionName, labelLocID, result, axisContribution);

		return result;
	}

	public bool GetButtonUp(AxisRange axisContribution, bool showLabel = false, string labelLocID = "")
	{
		bool result = false;

		switch (axisContribution)
		{
			case AxisRange.Positive:
				// The release edge: last 0.9 and current 0.3 gives true for Positive.
				result = currentRawValue <= ButtonDeadZone && lastRawValue > ButtonDeadZone;
				break;

			case AxisRange.Negative:
				result = currentRawValue >= -ButtonDeadZone && lastRawValue < -ButtonDeadZone;
				break;

			default:
				result = false;
				break;
		}

		if (showLabel)
			Game.Input.Icons.ShowUIForAction(InputActionName, labelLocID, result, axisContribution);


		return result;
	}

	public float GetAxis(bool showLabel = false, string labelLocID = "")
	{
		// Mouse sensitivity applies only when the axis was built with the flag. Inversion is
		// applied after the hint check, so it never changes whether the hint shows as active.
		float result = useMouseSensitivity ? currentValue * Game.KitchenServices.KitchenInput.mouseSensitivity : currentValue;

		if (showLabel)
			Game.Input.Icons.ShowUIForAction(InputActionName, labelLocID, result != 0);

		return isInverted ? -result : result;
	}

	public float GetAxisRaw(bool showLabel = false, string labelLocID = "")
	{
		if (showLabel)
			Game.Input.Icons.ShowUIForAction(InputActionName, labelLocID, currentRawValue != 0);

		// The raw value is never scaled by mouse sensitivity.
		return isInverted ? -currentRawValue : currentRawValue;
	}

	/// <summary>
	/// sets the axis reversal
	/// </summary>
	public void SetAxisReversal(bool inverted)
	{
		isInverted = inverted;
	}
}
