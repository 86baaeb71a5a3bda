/*
 * One row of a container hover that shows a product group's name, amount, icon, selection frame
 * and a two-part heat bar, redrawn every frame. Fill supplies the group and id, while the owner
 * assigns ProductParts or Mixture for the heat value and can call SetParent to link the selection
 * frame. A row counts as free when its GameObject is inactive, so a pooling owner can reuse it.
 * Refresh does nothing until Fill has run.
 */
using Baking.GUI.Hovers;
using static Game;
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Baking.GUI.Hovers
{
	public class ContainerHoverElement : MonoBehaviour
	{
		[SerializeField]
		private AutoLocalizedTextMeshProUGUI productName;

		[SerializeField]
		private TextMeshProUGUI productCount;

		[SerializeField]
		private GameObject thermalSlider;

		[SerializeField]
		private Image icon;

		[SerializeField]
		private Image selectedFrame;

		[SerializeField]
		private Image greenFill;

		[SerializeField]
		private Image redFill;

		[SerializeField]
		private bool ignoreNotSpiceMultiply;

		private ProductGroup group;

		private ContainerHover parent;

		public List<ProductPart> ProductParts { get; set; }

		public ProductPartStats Mixture { get; set; }

		/// <summary>
		/// The inverse of the GameObject's active flag, so setting it to true hides the row.
		/// </summary>
		public bool IsFree
		{
			get
			{
				return !base.gameObject.activeSelf;
			}
			set
			{
				base.gameObject.SetActive(!value);
			}
		}

		public int ProductID { get; private set; }

		public float Count { get; set; }

		private void Awake()
		{
			Count = 0f;
		}

		public void SetParent(ContainerHover containerHover)
		{
			parent = containerHover;
		}

		private void Update()
		{
			Refresh();
		}

		public void Fill(ProductGroup productGroup)
		{
			IsFree = false;
			group = productGroup;
			ProductID = productGroup.id;
			Refresh();
		}

		/// <summary>
		/// Mass-weighted average: for each part, the visual values of every GoodnesType are summed
		/// and multiplied by the part's mass, then the total is divided by the total mass. For
		/// example, parts of mass 1 and 3 with sums of 80 and 120 give (80 + 360) / 4 = 110. If
		/// ProductParts is null or empty, it uses the Mixture sum, or 0 when there is no Mixture.
		/// </summary>
		public float GetThermalGoodness()
		{
			if (ProductParts == null)
			{
				if (Mixture != null)
				{
					return GetMixtureThermalGoodness();
				}
				return 0f;
			}
			if (ProductParts.Count() == 0)
			{
				if (Mixture != null)
				{
					return GetMixtureThermalGoodness();
				}
				return 0f;
			}
			float totalGoodness = 0f;
			float totalMass = 0f;
			foreach (ProductPart part in ProductParts)
			{
				float mass = part.GetMass();
				foreach (GoodnesType goodnesType in Enum.GetValues(typeof(GoodnesType)))
				{
					totalGoodness += part.stats.thermalGoodness.GetAverageVisualValue(goodnesType) * mass;
				}
				totalMass += mass;
			}
			totalGoodness /= totalMass;
			return totalGoodness;
		}

		/// <summary>
		/// Sums the visual values over all GoodnesType values without any mass weighting.
		/// </summary>
		private float GetMixtureThermalGoodness()
		{
			float goodness = 0f;
			foreach (GoodnesType goodnesType in Enum.GetValues(typeof(GoodnesType)))
			{
				goodness += Mixture.thermalGoodness.GetAverageVisualValue(goodnesType);
			}
			return goodness;
		}

		public void UpdateThermal()
		{
			if (greenFill != null && redFill != null)
			{
				float thermalGoodness = GetThermalGoodness();
				// Values from 0 to 100 fill the green bar and values from 100 to 200 fill the red
				// bar. For example, 130 gives green 1.0 and red 0.3, and anything outside 0 to 200
				// is clamped.
				float greenFillAmount = Mathf.Clamp(thermalGoodness, 0f, 100f) * 0.01f;
				float redFillAmount = Mathf.Clamp(thermalGoodness - 100f, 0f, 100f) * 0.01f;
				greenFill.fillAmount = greenFillAmount;
				redFill.fillAmount = redFillAmount;
			}
		}

		public void Refresh()
		{
			if (group != null)
			{
				productName.gameObject.SetActive(value: true);
				GameState gameState = WIUtils.Singleton<GameManager>.Me.GameState;
				// While baking, batter is named after the dough component its flavours match, so
				// Mixture must be set at that point. A component of -1 falls back to the generic
				// product key.
				if (gameState.HasFlag(GameState.Baking) && ProductID == Common.BatterID)
				{
					int doughId = DoughDefinitions.EvaluateDoughWithKnownRecipes(Mixture.takenFlavours);
					int doughComponent = Recipes.GetDoughComponent(doughId);
					if (doughComponent != -1)
					{
						productName.text = BakingRecipeComponent.prefix + doughComponent;
					}
					else
					{
						productName.text = "product_" + ProductID;
					}
				}
				else if (productName.text != "product_" + ProductID)
				{
					productName.text = "product_" + ProductID;
				}
				// Liquids and spices show their count rounded up, so 2.3 becomes 3.
				if (group.type.Is(ProductType.Liquid) || group.type.Is(ProductType.Spice))
				{
					productCount.text = PresentationUtils.GetProductCountString(group, Mathf.Ceil(Count), "", ignoreNotSpiceMultiply);
				}
				else
				{
					productCount.text = PresentationUtils.GetProductCountString(group, Count, "", ignoreNotSpiceMultiply);
				}
				if (thermalSlider != null)
				{
					thermalSlider.SetActive(!group.type.Is(ProductType.Spice));
				}
				if (icon)
				{
					icon.sprite = group.icon;
					icon.enabled = icon.sprite != null;
				}
				if (selectedFrame != null)
				{
					if (parent != null)
					{
						// The frame is lit only when the parent shows a selection and that
						// selection is this row's product.
						selectedFrame.enabled = parent.ShowSelectedLooseProductId && parent.SelectedLooseProductId == ProductID;
					}
					else
					{
						selectedFrame.enabled = false;
					}
				}
				// Spices have no heat bar because their slider is hidden above, so the thermal
				// update is skipped for them.
				if (!group.type.Is(ProductType.Spice))
				{
					UpdateThermal();
				}
			}
		}
	}
}
