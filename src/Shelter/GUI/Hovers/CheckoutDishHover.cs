/*
 * Fills the container hover with checkout details for a dish: the order or quest it answers, the
 * faction it is assigned to, and a radiation change meter. It then passes the dish's container to
 * the base Show, which lists the contents. The order area has three states, tested in this order:
 * faction quest, then special order, then regular trade. A dish that has both a quest and a
 * special order therefore shows only the quest. Nothing is changed while a weapon is held in
 * shelter mode.
 */
using CS.GUI;
using Shelter;
using Shelter.Checkout;
using Shelter.Checkout.Corpus;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Shelter.GUI.Hovers
{
	public class CheckoutDishHover : ContainerHover
	{
		[SerializeField]
		[Header("Shelter Checkout Dish")]
		private AutoLocalizedTextMeshProUGUI assignedFaction;
		[SerializeField]
		private TMP_Text assignedFactionHeader;
		[SerializeField]
		private Image factionBorder;
		[SerializeField]
		private AutoLocalizedTextMeshProUGUI orderRequirements;
		[SerializeField]
		private Image questOrderIcon;
		[SerializeField]
		private LayoutElement iconLayout;
		[SerializeField]
		private Sprite orderIcon;
		[SerializeField]
		private float orderIconHeight;
		[SerializeField]
		private Sprite questIcon;
		[SerializeField]
		private float questIconHeight;
		[SerializeField]
		private TMP_Text orderRequirementsHeader;
		[SerializeField]
		private Image orderBorder;
		[SerializeField]
		private GUIRadiationChangeMeter guiRadiationMeter;
		[SerializeField]
		private Color disabledColor;
		[SerializeField]
		private Color enabledColorBase;

		public void Show(ShelterCheckoutDish checkoutDish)
		{
			if (GameManager.Me.GameState.HasFlag(GameState.Shelter) && (Game.CurrentShelterGameService?.WeaponManager)?.CurrentWeapon != null)
			{
				return;
			}
			if (checkoutDish.CheckoutChoices.FactionQuest != null)
			{
				orderRequirementsHeader.gameObject.SetActive(true);
				// The quest name is passed as a localization key, so LocalizeText stays on here.
				orderRequirements.LocalizeText = true;
				orderRequirements.text = checkoutDish.CheckoutChoices.FactionQuest.Name;
				questOrderIcon.sprite = questIcon;
				// The icon is square: the same configured height sets both the preferred width and
				// the preferred height.
				iconLayout.preferredHeight = questIconHeight;
				iconLayout.preferredWidth = questIconHeight;
				questOrderIcon.gameObject.SetActive(true);
				orderRequirementsHeader.color = enabledColorBase;
				orderBorder.color = enabledColorBase;
			}
			else if (checkoutDish.CheckoutChoices.SpecialOrder != null)
			{
				orderRequirementsHeader.gameObject.SetActive(true);
				// GetLocalizedName already returns translated text, so automatic localization is
				// turned off to keep it from being looked up a second time.
				orderRequirements.LocalizeText = false;
				orderRequirements.text = checkoutDish.CheckoutChoices.SpecialOrder.GetLocalizedName();
				questOrderIcon.sprite = orderIcon;
				iconLayout.preferredHeight = orderIconHeight;
				iconLayout.preferredWidth = orderIconHeight;
				questOrderIcon.gameObject.SetActive(true);
				orderRequirementsHeader.color = enabledColorBase;
				orderBorder.color = enabledColorBase;
			}
			else
			{
				// With no quest or order, the header and icon are hidden, a fixed regular-trade
				// key is shown, and the border takes the disabled color.
				orderRequirementsHeader.gameObject.SetActive(false);
				orderRequirements.LocalizeText = true;
				orderRequirements.text = "shelter_regularTrade";
				questOrderIcon.gameObject.SetActive(false);
				orderRequirementsHeader.color = disabledColor;
				orderBorder.color = disabledColor;
			}
			assignedFaction.LocalizeFont = true;
			assignedFaction.text = checkoutDish.CheckoutChoices.Faction?.GetNameLocalizationdId();
			// The meter gets the faction, quest and special order, any of which may be null,
			// together with the dish score's radiation.
			guiRadiationMeter.Set(checkoutDish.CheckoutChoices.Faction, checkoutDish.CheckoutChoices.FactionQuest, checkoutDish.CheckoutChoices.SpecialOrder, checkoutDish.Score.Radiation);
			// The base Show runs last. It repeats the weapon check, resets the fold and rebuilds
			// the ingredient rows for the dish's container.
			base.Show(checkoutDish.DishContainer);
		}
	}
}
