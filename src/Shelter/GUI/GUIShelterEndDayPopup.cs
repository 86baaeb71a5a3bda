/*
 * Shows the end-of-day summary as an animated popup that moves on only through its skip button,
 * which a controller's accept input can also press. Opening runs the base open and then the show
 * animation. A normal close plays the hide animation and runs the base close only when that
 * animation finishes. The instant close runs the base close first and then snaps the animator
 * hidden.
 */
using CS.GUI;
using UnityEngine;
using UnityEngine.UI;

namespace Shelter.GUI
{
	/// <summary>
	/// Ending day popup specific script
	/// </summary>
	public class GUIShelterEndDayPopup : GUIShelterDaySummaryScreen
	{
		public override ShelterDaySummaryViewType ViewType => ShelterDaySummaryViewType.EndDayPopup;

		/// <summary>
		/// Skip day button in the screen
		/// </summary>
		[SerializeField] private Button skipCleanupButton;

		/// <summary>
		/// WindowAnimator for this window
		/// </summary>
		[SerializeField] private GUIWindowAnimator windowAnimator;

		/// <summary>
		/// Unity function
		/// </summary>
		private void Awake()
		{
			skipCleanupButton.onClick.AddListener(this.SkipDayButton_OnClick);

			this.DisableNextButton = true;
		}

		/// <summary>
		/// Update for inputs
		/// </summary>
		private void Update()
		{
			// Input is read only while the screen is active, so the accept button cannot close a
			// popup that is not shown.
			if (!this.IsActive)
			{
				return;
			}

			if(Game.Input.JoystickControl && Game.Input.ShelterDaySummaryAccept.GetButtonDown())
			{
				// Invoking the button's event sends controller input down the same close path as a
				// mouse click.
				skipCleanupButton.onClick.Invoke();
			}
		}

		/// <summary>
		/// Open Window event
		/// </summary>
		public override void OpenWindow()
		{
			base.OpenWindow();

			this.windowAnimator.PlayShow();
		}

		/// <summary>
		/// Close Window event
		/// </summary>
		public override void CloseInstant()
		{
			base.CloseWindow();

			this.windowAnimator.HideInstant();
		}

		/// <summary>
		/// Close Window event
		/// </summary>
		public override void CloseWindow()
		{
			this.windowAnimator.PlayHide(base.CloseWindow);
		}

		#region <Events>

		/// <summary>
		/// Pressing skip button
		/// </summary>
		private void SkipDayButton_OnClick()
		{
			this.CloseWindow();
		}

		#endregion
	}
}
