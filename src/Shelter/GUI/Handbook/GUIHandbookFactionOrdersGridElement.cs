/*
 * Shows one faction order card: a placeholder when the order is null or no longer active,
 * otherwise the faction name, formatted requirement, colored cash reward and penalty, and days
 * left. Setup can be called again on the same card, because both presentations are toggled each
 * time and the labels are written only for an active order.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using LanleTix;

namespace Shelter.GUI.Handbook
{
	public class GUIHandbookFactionOrdersGridElement : MonoBehaviour
	{
		[SerializeField]
		private GameObject					nullOrderPresentation;

		[SerializeField]
		private GameObject					concreteOrderPresentation;

		[SerializeField]
		private AutoLocalizedTextMeshProUGUI	factionNameLabel, requirementLabel;

		[SerializeField]
		private TextMeshProUGUI					remainingTimeLabel, cashRewardLabel, cashPenaltyLabel;


		public FactionOrder		Order
		{
			get;
			private set;
		}


		public void	Setup(FactionOrder factionOrder)
		{
			Order = factionOrder;
			bool	hasOrder = Order != null && Order.State == FactionOrderState.Active;
			nullOrderPresentation.SetActiveWithNullCheck(!hasOrder);
			concreteOrderPresentation.SetActiveWithNullCheck(hasOrder);
			if (hasOrder)
			{
				factionNameLabel.text = Order.Faction.GetNameLocalizationdId();
				requirementLabel.text = ShelterPresentationUtils.FormatOrderRequirement(Order.OrderRequirements, true);
				cashRewardLabel.text = ShelterPresentationUtils.FormatCashChangeColored(Order.CashReward);
				cashPenaltyLabel.text = ShelterPresentationUtils.FormatCashChangeColored(Order.CashPenalty);
				remainingTimeLabel.text = Order.DaysLeft.ToString();
			}
		}
	}
}
