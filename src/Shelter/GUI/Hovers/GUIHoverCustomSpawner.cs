/*
 * Shows a custom spawner's localized name, its item icon and, when relevant, how many items
 * remain. The panel hides itself once the spawner is destroyed.
 */
using CS.GUI;
using Shelter.GUI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Shelter.GUI.Hovers
{
	public class GUIHoverCustomSpawner : GUIObjectHover
	{
		[SerializeField]
		private AutoLocalizedTextMeshProUGUI spawnerName;
		[SerializeField]
		private Image spawnerIcon;
		[SerializeField]
		private TMP_Text itemCount;
		[SerializeField]
		private GameObject itemCountBackground;
		private CustomSpawner displayed;

		public void Show(CustomSpawner customSpawner)
		{
			if (GameManager.Me.GameState.HasFlag(GameState.Shelter) && (Game.CurrentShelterGameService?.WeaponManager)?.CurrentWeapon != null)
			{
				return;
			}
			displayed = customSpawner;
			base.gameObject.SetActive(true);
			spawnerName.text = customSpawner.GetLocalizationString();
			spawnerIcon.sprite = customSpawner.GetItemIconTemplate();
			// The count badge is hidden when no items remain or in sandbox mode. In that case the
			// count text keeps its previous value.
			if (customSpawner.ItemCount == 0 || GameManager.Me.IsSandboxMode)
			{
				itemCountBackground.SetActive(false);
				return;
			}
			itemCount.text = customSpawner.ItemCount.ToString();
			itemCountBackground.SetActive(true);
		}

		/// <summary>
		/// This Update does not call a base update; it only hides the panel once the spawner has
		/// been destroyed.
		/// </summary>
		private void Update()
		{
			if (displayed == null)
			{
				Hide();
			}
		}
	}
}
