/*
 * Binds the shelter's available perks, as returned by the skill system, to a fixed set of
 * serialized perk elements. Activate and deactivate clicks on an element unlock or force-lock its
 * perk. Elements are bound when the handbook is about to open and again whenever the view becomes
 * active. After the handbook closes they are cleared, unsubscribed and deselected. While the view
 * is active under joystick control, every frame tries to give the first element default selection.
 */
using System;
using CS.GUI;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LanleTix;

namespace Shelter.GUI.Handbook
{
	public class GUIHandbookPerksView : GUIHandbookViewBase
	{
		[SerializeField]
		private List<GUIHandbookPerkElement>	availablePerkElements = new List<GUIHandbookPerkElement>();

		[SerializeField]
		private GameObject						selectInputHint;


		public override void	HandbookBeforeOpen()
		{
			base.HandbookBeforeOpen();
			InitializePerksElements();
		}


		public override void	BecameActiveView()
		{
			base.BecameActiveView();
			selectInputHint.SetActiveWithNullCheck(true);
			InitializePerksElements();
		}


		public override void	BecameInactiveView()
		{
			base.BecameInactiveView();
			selectInputHint.SetActiveWithNullCheck(false);
		}


		public override void	HandbookAfterClose()
		{
			base.HandbookAfterClose();
			foreach (GUIHandbookPerkElement perkElement in availablePerkElements)
			{
				perkElement.ClearData();
				perkElement.ActivateClicked -= HandleOnActivateClicked;
				perkElement.DeactivateClicked -= HandleOnDeactivateClicked;
				perkElement.SetSelected(false);
			}
		}


		#region Unity event functions

		protected virtual void	Update()
		{
			if (IsActiveView && Game.Input.JoystickControl)
			{
				HandleInput();
			}
		}

		#endregion


		void	InitializePerksElements()
		{
			List<BasicPerk>	perksToPresent = ShelterSkillSystem.Me.GetShelterAvailablePerks();
			if (perksToPresent.Count != availablePerkElements.Count)
			{
				Debug.LogError("Wrong number of available perk elements and available perks ids to present!");
			}
			// Only as many pairs as both lists hold are bound, so 4 perks with 3 elements binds
			// the first 3 and the fourth perk is not shown after the error above.
			int	maxToSet = Mathf.Min(perksToPresent.Count, availablePerkElements.Count);
			for (int i = 0; i < maxToSet; i++)
			{
				availablePerkElements[i].SetData(perksToPresent[i]);
				// Binding runs on open and on each return to the page, so a handler is taken off
				// before it is put on, and a click acts once.
				availablePerkElements[i].ActivateClicked -= HandleOnActivateClicked;
				availablePerkElements[i].ActivateClicked += HandleOnActivateClicked;
				availablePerkElements[i].DeactivateClicked -= HandleOnDeactivateClicked;
				availablePerkElements[i].DeactivateClicked += HandleOnDeactivateClicked;
			}
		}


		void	HandleOnActivateClicked(GUIHandbookPerkElement perkElement)
		{
			perkElement.AssignedPerk.Unlock();
		}


		void	HandleOnDeactivateClicked(GUIHandbookPerkElement perkElement)
		{
			perkElement.AssignedPerk.ForceSetUnlock(false);
		}


		void	HandleInput()
		{
			// Guards against an empty list or a destroyed first element before selecting it.
			if (availablePerkElements.Count > 0 && !availablePerkElements[0].IsNull())
			{
				GUISelectionUtils.TrySelectDefaultElementForJoystick(availablePerkElements[0].gameObject);
			}
		}
	}
}
