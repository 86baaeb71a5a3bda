/*
 * Shows a limited product's name, icon, remaining count, radiation and the quantity per item, in
 * ml for liquids and g otherwise. While hovered, it shows the pickup hint, and it stays visible
 * during pipette use.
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
	public class GUIHoverLimitedProduct : GUIObjectHover
	{
		[SerializeField]
		private TMP_Text itemCount;
		[SerializeField]
		private Image itemCountBackground;
		[SerializeField]
		private TMP_Text itemRadiation;
		[SerializeField]
		private GameObject radiation;
		[SerializeField]
		private AutoLocalizedTextMeshProUGUI productName;
		[SerializeField]
		private Image productIcon;
		[SerializeField]
		private TMP_Text productWeight;
		[SerializeField]
		private TMP_Text productUnit;

		public override bool ShouldForceVisible
		{
			get
			{
				// Only the container pipette strategy keeps this panel visible; the skewer
				// strategy does not.
				if (ContextStrategyController.Me.CurrentContextRelation != null && ContextStrategyController.Me.CurrentContextRelation.UpdateStrategies.Where((ContextStrategies x) => x.Name.Equals("PipetteContextStrategy")).FirstOrDefault() != null)
				{
					return true;
				}
				return false;
			}
		}

		public void Show(LimitedProduct limitedProduct)
		{
			if (GameManager.Me.GameState.HasFlag(GameState.Shelter) && (Game.CurrentShelterGameService?.WeaponManager)?.CurrentWeapon != null)
			{
				return;
			}
			productName.text = "product_" + limitedProduct.ID;
			productIcon.sprite = limitedProduct.group.icon;
			// The count badge is hidden at zero or in sandbox mode, although the text is still
			// written.
			itemCountBackground.gameObject.SetActive(limitedProduct.Count > 0 && !GameManager.Me.IsSandboxMode);
			itemCount.text = limitedProduct.Count.ToString();
			itemRadiation.text = limitedProduct.Radiation.ToString();
			// The radiation row appears only for a positive value.
			radiation.SetActive(limitedProduct.Radiation > 0);
			productUnit.text = GetDesiredUnit(limitedProduct);
			base.gameObject.SetActive(true);
		}

		/// <summary>
		/// Besides returning the unit, this writes the group's stats quantity into the weight text.
		/// </summary>
		private string GetDesiredUnit(LimitedProduct limitedProduct)
		{
			productWeight.text = limitedProduct.group.stats.quantity.ToString();
			if (limitedProduct.group.type == ProductType.Liquid)
			{
				return Localization.Get("quantity_ml");
			}
			return Localization.Get("quantity_g");
		}

		protected override void Update()
		{
			base.Update();
			// The hint is shown only while the hovered object is a limited product.
			if (Game.KitchenServices.KitchenInput.CurrentHovered is LimitedProduct)
			{
				Game.Input.LeftClick.ShowUIHint("tut_pickup");
			}
		}
	}
}
