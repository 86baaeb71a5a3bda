/*
 * Offers a default save name whenever the popup is enabled and lets the player accept only a name
 * that isn't empty and doesn't begin with a dot. The check runs every frame, so the Accept button
 * follows each edit.
 */
using System;
using System.Globalization;
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace CS.GUI.Popups
{
	public class GUINewSaveNamePopup : GUITextInputPopup
	{
		private void OnEnable ()
		{
			EventSystem.current.SetSelectedGameObject(InputFieldObj.gameObject);
			InputFieldObj.text = GenerateSaveName();
		}

		protected override void Update ()
		{
			base.Update();
			bool enabled = (InputFieldObj.text.Length != 0 && (
				                InputFieldObj.text.Length <= 0 ||
				                InputFieldObj.text[0] != '.'));
			btnAccept.interactable = enabled;
		}

		public string GenerateSaveName ()
		{
			// Format: localized prefix, dot, year-month-day, dot, 24-hour hour-minute-second, dot,
			// tenths of a second.
			return Localization.Get("savegame_defaultFilePrefix") + "." + DateTime.Now.ToString("yyyy-MM-dd.HH-mm-ss.f", CultureInfo.CurrentCulture);
		}
	}
}
