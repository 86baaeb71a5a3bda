/*
 * Describes either a loose booster or a booster spawn spot. Name, icon and description come from
 * the first farm configuration entry whose type matches. A loose booster shows only its name and
 * icon. A spawn spot adds the description, its remaining count (outside sandbox mode) and a
 * warning layout for the C60 type. Update keeps the pickup hint up and hides the panel once the
 * displayed object is gone.
 */
using System;
using System.Linq;
using CS.GUI;
using Shelter.GUI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Shelter.GUI.Hovers
{
	public class GUIHoverBooster : GUIObjectHover
	{
		[SerializeField]
		private TMP_Text boosterDescription;
		[SerializeField]
		private TMP_Text boosterName;
		[SerializeField]
		private Image boosterIcon;
		[SerializeField]
		private TMP_Text spawnerCount;
		[SerializeField]
		private GameObject countBackground;
		[SerializeField]
		private GameObject separatorGameObject;
		[SerializeField]
		private GameObject descriptionGameObject;
		[SerializeField]
		private GameObject warningLayout;
		private Clickable displayed;

		public void Show(Booster booster)
		{
			if (HideHoverDueToRifle())
			{
				return;
			}
			base.gameObject.SetActive(true);
			displayed = booster;
			// A loose booster has no stock, so the count, separator, description and warning are
			// hidden and the count text is cleared.
			countBackground.SetActive(value: false);
			separatorGameObject.SetActive(value: false);
			descriptionGameObject.SetActive(value: false);
			warningLayout.SetActive(value: false);
			spawnerCount.text = "";
			Configuration.ShelterFarmConfigurationNode.BoosterData boosterData = Game.Configurations.Shelter.Farm.BoostersData.FirstOrDefault((Configuration.ShelterFarmConfigurationNode.BoosterData x) => x.type == booster.CurrentType);
			boosterName.text = Localization.Get(boosterData.nameLocalizationKey);
			boosterIcon.sprite = boosterData.icon;
		}

		public void Show(BoosterSpawnSpot boosterSpawnSpot)
		{
			if (HideHoverDueToRifle())
			{
				return;
			}
			base.gameObject.SetActive(true);
			displayed = boosterSpawnSpot;
			countBackground.SetActive(!GameManager.Me.IsSandboxMode);
			separatorGameObject.SetActive(value: true);
			descriptionGameObject.SetActive(value: true);
			// The warning layout appears only for C60 spots.
			warningLayout.SetActive(boosterSpawnSpot.SpotType == Booster.Types.C60);
			Configuration.ShelterFarmConfigurationNode.BoosterData boosterData = Game.Configurations.Shelter.Farm.BoostersData.FirstOrDefault((Configuration.ShelterFarmConfigurationNode.BoosterData x) => x.type == boosterSpawnSpot.SpotType);
			boosterDescription.text = Localization.Get(boosterData.descriptionLocalizationKey);
			spawnerCount.text = boosterSpawnSpot.GetCurrentBoosterCount().ToString();
			boosterName.text = Localization.Get(boosterData.nameLocalizationKey);
			boosterIcon.sprite = boosterData.icon;
		}

		private static bool HideHoverDueToRifle()
		{
			if (GameManager.Me.GameState.HasFlag(GameState.Shelter) && (Game.CurrentShelterGameService?.WeaponManager)?.CurrentWeapon != null)
			{
				return true;
			}
			return false;
		}

		protected override void Update()
		{
			// While paused, the base update and the hiding check are both skipped.
			if (GameManager.Paused)
			{
				return;
			}
			base.Update();
			// The pickup hint appears only while the player holds nothing.
			if (Player.Me.ActiveMovable == null)
			{
				Game.Input.LeftClick.ShowUIHint("tut_pickup");
			}
			// Unity's null comparison also catches a destroyed booster or spot.
			if (displayed == null)
			{
				Hide();
			}
		}

		public override void Hide()
		{
			// Update calls Hide every frame once the target is gone, so the base Hide only runs
			// while the panel is shown.
			if (IsShown)
			{
				base.Hide();
			}
		}
	}
}
