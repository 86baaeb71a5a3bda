/*
 * Shows a panel with no filled fields for a living seedling monster, and hides it once the monster
 * is destroyed or dies.
 */
using System;
using CS.GUI;
using Shelter.Farm;
using UnityEngine;

namespace Shelter.GUI.Hovers
{
	public class GUIHoverMonster : GUIObjectHover
	{
		private SeedlingMonster displayed;

		public void Show(SeedlingMonster monster)
		{
			if (GameManager.Me.GameState.HasFlag(GameState.Shelter) && (Game.CurrentShelterGameService?.WeaponManager)?.CurrentWeapon != null)
			{
				return;
			}
			// Dead monsters never open the panel.
			if (monster.IsDead)
			{
				return;
			}
			displayed = monster;
			base.gameObject.SetActive(true);
		}

		protected override void Update()
		{
			if (GameManager.Paused)
			{
				return;
			}
			base.Update();
			// Hides the panel when the monster has been destroyed or has died since it was shown.
			if (displayed == null || displayed.IsDead)
			{
				Hide();
			}
		}

		public override void Hide()
		{
			// Keeps the repeated Hide calls from Update from running the base Hide again once the
			// panel is hidden.
			if (IsShown)
			{
				base.Hide();
			}
		}
	}
}
