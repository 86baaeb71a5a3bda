/*
 * Shows how much rifle ammo is available when the ammo spawner is hovered. The count is always
 * written, but its background is hidden in sandbox mode. Unlike the other hovers, Show has no
 * weapon check.
 */
using CS.GUI;
using Shelter.GUI;
using TMPro;
using UnityEngine;

namespace Shelter.GUI.Hovers
{
	public class GUIHoverAmmoSpawner : GUIObjectHover
	{
		[SerializeField]
		private TMP_Text ammoCount;
		[SerializeField]
		private GameObject ammoCountBackground;

		private WeaponManager WeaponManager => Game.CurrentShelterGameService.WeaponManager;

		public void Show()
		{
			base.gameObject.SetActive(true);
			ammoCountBackground.SetActive(!GameManager.Me.IsSandboxMode);
			ammoCount.text = WeaponManager.CurrentAvailableAmmo(WeaponManager.WeaponType.Rifle).ToString();
		}
	}
}
