/*
 * Shows a hover panel for a container or a skewer, with one row per product ID giving its summed
 * mass, plus a radiation total that is hidden at zero. Show records the target, frees the pooled
 * rows, fills the header and rows, then applies the fold state. The fold's Refreshing event calls
 * back into RefreshShowIngredients, which rebuilds the rows or hides them when the fold changes.
 * Rows are pooled: ClearWindow only marks them free, and FreeRow reuses a free row or creates a
 * new one. Each frame, Update scrolls the list, hides the panel once the pointer leaves a
 * container or skewer, and offers the fold toggle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CS.GUI;
using Pizza.GUI.Hovers;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using ProductPartMassPair = Pizza.GUI.Hovers.ContainerHover.ProductPartMassPair;
using ProductQuantityPair = Pizza.GUI.Hovers.ContainerHover.ProductQuantityPair;

namespace Shelter.GUI.Hovers
{
	public class ContainerHover : GUIObjectHover
	{
		[SerializeField]
		private float scrollSpeed = 10f;
		[SerializeField]
		protected bool showHints = true;
		[SerializeField]
		protected AutoLocalizedTextMeshProUGUI headerText;
		[SerializeField]
		protected Image headerIcon;
		[SerializeField]
		private GUIHoverWindowElement productPrefab;
		[SerializeField]
		private RectTransform contentTransform;
		[SerializeField]
		private Scrollbar scrollbar;
		[SerializeField]
		protected HoverFold fold;
		[SerializeField]
		protected GameObject radiationLayoutGroup;
		[SerializeField]
		protected TMP_Text radiationValue;
		[SerializeField]
		protected List<GameObject> thingsToHideWhenEmpty;
		/// <summary>
		/// Pool of every row ever created. It never shrinks, and a row counts as shown only while
		/// its IsFree is false.
		/// </summary>
		private System.Collections.Generic.List<GUIHoverWindowElement> spawnedProducts = new System.Collections.Generic.List<GUIHoverWindowElement>();
		/// <summary>
		/// At most one of hoveredSkewer and HoveredContainer is set: each Show clears the other.
		/// ShouldHideHover and RefreshShowIngredients branch on which one is set.
		/// </summary>
		private Skewer hoveredSkewer;
		private Container HoveredContainer;

		public override bool ShouldForceVisible
		{
			get
			{
				// The panel stays visible while the current context relation runs a pipette
				// strategy for containers or for skewers. TryStartHiding checks this before
				// hiding.
				if (ContextStrategyController.Me.CurrentContextRelation != null && ContextStrategyController.Me.CurrentContextRelation.UpdateStrategies.Where((ContextStrategies x) => x.Name.Equals("PipetteContextStrategy") || x.Name.Equals("PipetteSkewerStrategy")).FirstOrDefault() != null)
				{
					return true;
				}
				return false;
			}
		}

		private GUIHoverWindowElement FreeRow
		{
			get
			{
				// Reuses the first free row. A new row is only instantiated when every pooled row
				// is in use, and it is parented without keeping its world position.
				GUIHoverWindowElement row = spawnedProducts.FirstOrDefault((GUIHoverWindowElement x) => x.IsFree);
				if (row != null)
				{
					return row;
				}
				row = UnityEngine.Object.Instantiate(productPrefab);
				spawnedProducts.Add(row);
				row.transform.SetParent(contentTransform, false);
				return row;
			}
		}

		/// <summary>
		/// Builds a new list on every access, so callers in Update pay a filter pass each frame.
		/// </summary>
		private System.Collections.Generic.List<GUIHoverWindowElement> visibleProducts => spawnedProducts.Where((GUIHoverWindowElement x) => !x.IsFree).ToList();

		protected override void Update()
		{
			base.Update();
			if (scrollbar.isActiveAndEnabled)
			{
				FakeCanvasPointer.ControlVerticalScroll(scrollbar, scrollSpeed, false, true);
			}
			// Hiding takes priority. The fold toggle input is only offered when there are rows to
			// show or the fold is open.
			if (ShouldHideHover())
			{
				TryStartHiding();
			}
			else if (visibleProducts.Any() || !fold.Fold)
			{
				if (showHints)
				{
					HandleHoverContentInput(fold.ChangeFold);
				}
			}
		}

		protected virtual bool ShouldHideHover()
		{
			Clickable currentHovered = Game.KitchenServices.KitchenInput.hoveredClickable;
			// A StandContainer never asks this check to hide the panel.
			if (HoveredContainer is StandContainer)
			{
				return false;
			}
			if (HoveredContainer == null && hoveredSkewer == null)
			{
				return true;
			}
			// The panel hides as soon as the pointer is over anything other than a container or a
			// skewer, including over nothing.
			if (!(currentHovered is Container) && !(currentHovered is Skewer))
			{
				return true;
			}
			return false;
		}

		protected virtual void UpdateContainerInfo(Container container)
		{
			headerText.text = "container_" + container.id;
			UnityEngine.Sprite icon = null;
			UnityEngine.Sprite linkedIcon = null;
			PresentationUtils.GetIcon(container, out icon, out linkedIcon);
			headerIcon.sprite = icon;
		}

		public virtual void Show(Container container)
		{
			if (HideHoverDueToRifle())
			{
				return;
			}
			fold.Refreshing -= Fold_Refreshing;
			fold.Refreshing += Fold_Refreshing;
			// Each newly shown object starts folded.
			fold.Fold = true;
			fold.Refresh();
			base.gameObject.SetActive(true);
			HoveredContainer = container;
			hoveredSkewer = null;
			ClearWindow();
			UpdateContainerInfo(container);
			PrepareProductsToShow(container);
			fold.Refresh();
			ShowHideElementsIfEmpty();
			// atShow is true so the rows just built are not cleared and rebuilt a second time.
			RefreshShowIngredients(atShow: true);
			// While a pipette is held, the hover window also gets the pipette's additive panel,
			// anchored to this transform.
			if (Player.Me.ActiveMovable is Pipette pipette)
			{
				GUIKitchen.Me.hoverWindow.ShowAdditive(pipette, base.transform);
			}
		}

		public void Show(Skewer skewer)
		{
			if (HideHoverDueToRifle())
			{
				return;
			}
			HoveredContainer = null;
			fold.Refreshing -= Fold_Refreshing;
			fold.Refreshing += Fold_Refreshing;
			fold.Fold = true;
			fold.Refresh();
			base.gameObject.SetActive(true);
			hoveredSkewer = skewer;
			ClearWindow();
			headerText.text = "tool_" + skewer.id;
			headerIcon.sprite = PresentationUtils.GetIcon(skewer);
			PrepareProductsOnSkewer();
			fold.Refresh();
			ShowHideElementsIfEmpty();
			RefreshShowIngredients(atShow: true);
			if (Player.Me.ActiveMovable is Pipette pipette)
			{
				GUIKitchen.Me.hoverWindow.ShowAdditive(pipette, base.transform);
			}
		}

		/// <summary>
		/// True only in shelter mode with a weapon currently held. The Show methods then return
		/// before changing anything.
		/// </summary>
		private static bool HideHoverDueToRifle()
		{
			if (GameManager.Me.GameState.HasFlag(GameState.Shelter) && (Game.CurrentShelterGameService?.WeaponManager)?.CurrentWeapon != null)
			{
				return true;
			}
			return false;
		}

		private void ShowHideElementsIfEmpty()
		{
			foreach (UnityEngine.GameObject thingToHideWhenEmpty in thingsToHideWhenEmpty)
			{
				// Each listed object is active only while rows exist or the fold is open.
				thingToHideWhenEmpty.SetActive(visibleProducts.Any() || !fold.Fold);
			}
		}

		private void PrepareProductsOnSkewer()
		{
			// Sums mass per product ID, so two parts with ID 5 and masses 0.2 and 0.3 give a
			// single row showing 0.5.
			Dictionary<int, float> massesById = new Dictionary<int, float>();
			foreach (ProductPart product in hoveredSkewer.AttachedProducts)
			{
				if (!massesById.Any((KeyValuePair<int, float> x) => x.Key == product.ID))
				{
					massesById.Add(product.ID, product.GetMass());
				}
				else
				{
					massesById[product.ID] += product.GetMass();
				}
			}
			int radiation = 0;
			foreach (KeyValuePair<int, float> entry in massesById)
			{
				// Radioactivity is added once per distinct product ID and is not weighted by mass
				// or count. Three parts of one product therefore add that product's value only
				// once.
				radiation += RadiationCalculator.GetProductRadioactivity(entry.Key);
				ProductGroup productGroup = WIUtils.TemporalSingleton<ProductsManager>.Me.GetProductGroup(entry.Key);
				// The row receives every attached part whose stats carry this product ID.
				PrepareRow(productGroup, entry.Value, hoveredSkewer.AttachedProducts.Where((ProductPart x) => x.stats.productID == entry.Key).ToList());
			}
			radiationValue.text = radiation.ToString();
			radiationLayoutGroup.gameObject.SetActive(radiation > 0);
		}

		protected void Fold_Refreshing()
		{
			RefreshShowIngredients(atShow: false);
		}

		protected virtual void RefreshShowIngredients(bool atShow)
		{
			// While folded, a refresh after Show frees the rows and rebuilds them for whichever
			// target is set. While unfolded, every pooled row is deactivated instead.
			if (fold.Fold)
			{
				if (!atShow)
				{
					ClearWindow();
					if (HoveredContainer != null)
					{
						PrepareProductsToShow(HoveredContainer);
					}
					else if (hoveredSkewer != null)
					{
						PrepareProductsOnSkewer();
					}
				}
				return;
			}
			foreach (GUIHoverWindowElement spawnedProduct in spawnedProducts)
			{
				spawnedProduct.gameObject.SetActive(false);
			}
		}

		private void TryStartHiding()
		{
			if (!ShouldForceVisible)
			{
				// Passes the hovered container, which is null when a skewer is shown.
				GUIKitchen.Me.hoverWindow.Hide(HoveredContainer);
			}
		}

		public override void Hide()
		{
			base.Hide();
			// While the game is paused, the rows and the fold subscription are left in place.
			if (!GameManager.Paused)
			{
				ClearWindow();
				fold.Refreshing -= Fold_Refreshing;
			}
		}

		protected void ClearWindow()
		{
			foreach (GUIHoverWindowElement spawnedProduct in spawnedProducts)
			{
				spawnedProduct.IsFree = true;
			}
		}

		protected void PrepareProductsToShow(Container container)
		{
			Dictionary<int, List<ProductPartMassPair>> ingredientsAndCounts = GetIngredientsAndCounts(container, out List<ProductPart> productParts, out List<ProductQuantityPair> virtuals);
			foreach (KeyValuePair<int, List<ProductPartMassPair>> entry in ingredientsAndCounts)
			{
				int key = entry.Key;
				// For the mixture ID, the first virtual stats entry decides the group. One flavour
				// or none uses the group of the container's fluid state, and more than one uses
				// the mixture group. The row gets the matching stats as its mixture and no parts.
				if (key == Constants.Me.fluidInfos.MixtureID)
				{
					ProductGroup productGroup = (container.virtualProductPartStats[0].takenFlavours.Count <= 1) ? WIUtils.TemporalSingleton<ProductsManager>.Me.GetProductGroup(container.GetContainerFluidState()) : WIUtils.TemporalSingleton<ProductsManager>.Me.GetProductGroup(Constants.Me.fluidInfos.MixtureID);
					ProductPartStats productPartStats = container.virtualProductPartStats.FirstOrDefault((ProductPartStats x) => x.productID == key);
					// Each list built by GetIngredientsAndCounts holds exactly one pair, so index
					// 0 carries the whole mass.
					PrepareRow(productGroup, entry.Value[0].mass, null, productPartStats);
				}
				else
				{
					ProductGroup productGroup = WIUtils.TemporalSingleton<ProductsManager>.Me.GetProductGroup(key);
					PrepareRow(productGroup, entry.Value[0].mass, productParts.Where((ProductPart x) => x.stats.productID == key).ToList());
				}
			}
			int radiation = RadiationCalculator.Calculate(container);
			radiationValue.text = radiation.ToString();
			radiationLayoutGroup.gameObject.SetActive(radiation > 0);
		}

		protected void PrepareRow(ProductGroup productGroup, float quantity, List<ProductPart> parts, ProductPartStats mixture = null)
		{
			GUIHoverWindowElement row = FreeRow;
			row.IsFree = false;
			row.Count = quantity;
			row.ProductParts = parts;
			// Mixture is only assigned when a value is given.
			if (mixture != null)
			{
				row.Mixture = mixture;
			}
			row.Fill(productGroup);
		}

		private Dictionary<int, List<ProductPartMassPair>> GetIngredientsAndCounts(Container container, out List<ProductPart> productParts, out List<ProductQuantityPair> virtuals)
		{
			// Collects product parts from the container's movables, nested ones included.
			productParts = container.MovablesRecursive.OfType<ProductPart>().Where((ProductPart x) => x != null).ToList();
			virtuals = container.virtualProductPartStats.Select((ProductPartStats x) => new ProductQuantityPair(x.productID, x.quantity)).ToList();
			Dictionary<int, List<ProductPartMassPair>> ingredients = new Dictionary<int, List<ProductPartMassPair>>();
			foreach (ProductPart part in productParts)
			{
				// Parts without a physics controller add no mass and create no row.
				if (!part.PhysicsController)
				{
					continue;
				}
				int productID = part.stats.productID;
				if (!ingredients.ContainsKey(productID))
				{
					ingredients[productID] = new List<ProductPartMassPair>();
					ingredients[productID].Add(new ProductPartMassPair());
				}
				ingredients[productID][0].mass += part.GetMass();
			}
			foreach (ProductQuantityPair virtualPair in virtuals)
			{
				if (!ingredients.ContainsKey(virtualPair.productID))
				{
					ingredients[virtualPair.productID] = new List<ProductPartMassPair>
					{
						new ProductPartMassPair()
					};
				}
				// Liquid virtual quantities are divided by 1000 before adding, so 250 adds 0.25.
				// Other virtual quantities are added as they are.
				if (WIUtils.TemporalSingleton<ProductsManager>.Me.GetProductGroup(virtualPair.productID).type == ProductType.Liquid)
				{
					ingredients[virtualPair.productID][0].mass += virtualPair.quantity / 1000f;
				}
				else
				{
					ingredients[virtualPair.productID][0].mass += virtualPair.quantity;
				}
			}
			return ingredients;
		}
	}
}
