/*
 * Screenshot dialog input: Accept saves, Throw hides and SpecialAction triggers the Twitter
 * account button. All input is ignored while a Twitter popup is active.
 */
using CS.GUI.Popups;
using UnityEngine;
using UnityEngine.UI;
using WIUtils;

namespace CS.GUI
{
	public class GUIPhotoModeScreenshotDialog : GUIPhotomodeScreenshotDialogBase
	{
		[SerializeField] private GUIPhotoModeTwitter PhotoModeTwitter;

		protected override void Update() {
			if (PhotoModeTwitter.AnyPopupIsActive()) return;
			if (Game.Input.Accept.GetButtonDown()) {
				Save();
			}

			if (Game.Input.Throw.GetButtonDown()) {
				Hide();
			}

			if (Game.Input.SpecialAction.GetButtonDown()) {
				PhotoModeTwitter.TwitterAccountButton();
			}
		}

		public override void Show(Texture2D tex)
		{
			base.Show(tex);
		}

		public override void Hide()
		{
			base.Hide();
		}
	}
}
