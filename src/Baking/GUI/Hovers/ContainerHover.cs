/*
 * Shows a hover window for a container, listing its contents as pooled rows and, for baking forms,
 * the cake's baking info. Show stores the container, releases all rows and rebuilds them from
 * GetIngredientsAndCounts, which groups physical parts and virtual stats by product ID.
 * PrepareProductsToShow then makes one row per ID when stacked, or one per part otherwise. Update
 * runs each frame on the stored container. It hides the window when none is stored and toggles
 * stacking. While a measuring cup is held, it keeps SelectedLooseProductId on a product or fluid
 * present in the container and cycles it on a button press.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CS.GUI;
using static Game;
using UnityEngine;
using UnityEngine.UI;

namespace Baking.GUI.Hovers
{
	public class ContainerHover : GUIObjectHover
	{
		[SerializeField] private AutoLocalizedTextMeshProUGUI headerText;
		[SerializeField] private Image headerIcon;
		[SerializeField] private ContainerHoverElement productPrefab;
		[SerializeField] private RectTransform contentTransform;
		[SerializeField] private Scrollbar scrollbar;

		[SerializeField] private ContainerHoverCakeInfo cakeInfo;
		[SerializeField] private Image headerShadow;
		[SerializeField] private Image contentBackground;

		/// <summary>
		/// Pool of every row ever spawned. Rows are reused through their IsFree flag and are never
		/// removed from this list.
		/// </summary>
		private List<ContainerHoverElement> spawnedProducts = new List<ContainerHoverElement>();

		/// Hovered container is stored to react on input.
		private Container HoveredContainer;

		/// <summary>
		/// Returns the first free row, or instantiates a new one, adds it to the pool and parents
		/// it under the content transform without keeping its world position. The caller must mark
		/// the row used, or the next access returns the same row.
		/// </summary>
		private ContainerHoverElement FreeRow
		{
			get
			{
				var result = this.spawnedProducts.FirstOrDefault(x => x.IsFree);
				if (result != null)
					return result;

				result = Instantiate(this.productPrefab);
				result.SetParent(this);
				this.spawnedProducts.Add(result);
				result.transform.SetParent(this.contentTransform, false);
				return result;
			}
		}

		/// <summary>
		/// Builds a new list on every access, holding only the rows currently in use.
		/// </summary>
		private List<ContainerHoverElement> visibleProducts => this.spawnedProducts.Where(x => !x.IsFree).ToList();

		private bool showStacked = true;

		/// <summary>
		/// Setting a different value rebuilds the rows at once from the stored container; setting
		/// the same value does nothing.
		/// </summary>
		public bool ShowStacked
		{
			get => this.showStacked;
			private set
			{
				if (this.showStacked != value)
				{
					this.showStacked = value;
					this.RefreshView();
				}
			}
		}

		/// <summary>
		/// -1 means nothing is selected. Otherwise it holds either a loose product's ID or the
		/// value of GetContainerFluidState, since both are compared against this one field.
		/// </summary>
		public int SelectedLooseProductId { get; private set; } = -1;
		public bool ShowSelectedLooseProductId { get; private set; }

		[SerializeField] private float scrollSpeed = 10f;

		protected override void Update()
		{
			base.Update();

			if (this.scrollbar.isActiveAndEnabled)
				FakeCanvasPointer.ControlVerticalScroll(this.scrollbar, this.scrollSpeed);

			// Cleared every frame and set again only while a measuring cup is held, so it never
			// stays true after the cup is put away.
			this.ShowSelectedLooseProductId = false;
			if (this.HoveredContainer == null)
			{
				this.Hide();
				return;
			}

			// Stack expand/contract.
			if (this.HoveredContainer.MovablesRecursive.Count > 0)
			{
				// The stacking toggle is offered only when the game state lacks the Baking flag.
				if (!WIUtils.Singleton<GameManager>.Me.GameState.HasFlag(GameState.Baking))
					this.HandleHoverContentInput(() => this.ShowStacked = !this.ShowStacked);

				if (Player.Me.ActiveMovable != null && Player.Me.ActiveMovable is MeasuringCup)
				{
					this.ShowSelectedLooseProductId = true;

					// Pick an initial ID when none is selected: the fluid first, then a loose product.
					if (this.SelectedLooseProductId == -1)
					{
						if (this.HoveredContainer.IsAnyFluid)
							this.SelectedLooseProductId = this.HoveredContainer.GetContainerFluidState();
						else
						{
							var looseProductPart =
								this.HoveredContainer.parts.FirstOrDefault(p => p.stats.type == ProductType.LooseProduct);
							if (looseProductPart != null)
								this.SelectedLooseProductId = looseProductPart.stats.productID;
						}
					}
					// Reset the selected ID if there's no fluid and no products (e.g. after taking all of the cookies
					// from the bowl).
					else if (!this.HoveredContainer.parts.Any(p => p.stats.productID == this.SelectedLooseProductId) &&
					         this.HoveredContainer.GetContainerFluidState() != this.SelectedLooseProductId)
						this.SelectedLooseProductId = -1;

					// Switch products.
					if (SpecialAction.GetButtonDown("DLC_CC_measuringCup_changeProduct"))
					{
						// Keeps the first part per product ID, in Parts order, so the cycle steps
						// through IDs rather than individual pieces.
						List<ProductPart> productParts = new List<ProductPart>();
						foreach (var p in this.HoveredContainer.Parts)
						{
							if (!productParts.Any(pp => pp.stats.productID == p.stats.productID))
								productParts.Add(p);
						}

						// currentIndex is -1 when the fluid or nothing is selected, so the search
						// then starts at index 0. With loose products A and B plus fluid: A finds
						// B, B finds nothing after it and switches to the fluid, and the fluid
						// searches from 0 and finds A. Without fluid, B wraps round to A.
						var currentIndex = productParts.FindIndex(p => p.stats.productID == this.SelectedLooseProductId);
						var nextIndex =
							productParts.FindIndex(currentIndex + 1, p => p.stats.type == ProductType.LooseProduct && p.stats.productID != this.SelectedLooseProductId);
						var fluid = false;

						// No other product found, check fluid and then the start of the list.
						if (nextIndex == -1)
						{
							// Switch to fluid if there is any.
							if (this.HoveredContainer.IsAnyFluid)
							{
								this.SelectedLooseProductId = this.HoveredContainer.GetContainerFluidState();
								fluid = true;
							}
							else
								nextIndex = productParts.FindIndex(p =>
									p.stats.type == ProductType.LooseProduct && p.stats.productID != this.SelectedLooseProductId);
						}

						// With a single loose product and no fluid, both searches fail and the
						// selection is cleared to -1; the initial pick then selects that product
						// again on the next frame.
						if (!fluid)
						{
							if (nextIndex != -1)
								this.SelectedLooseProductId = productParts[nextIndex].stats.productID;
							else
								this.SelectedLooseProductId = -1;
						}
					}
				}
			}
			else
			{
				// With no movables the container can only offer fluid, so the selection is either
				// the fluid's ID or -1.
				if (Player.Me.ActiveMovable != null && Player.Me.ActiveMovable is MeasuringCup)
				{
					this.ShowSelectedLooseProductId = true;

					// Pick the fluid when none is selected.
					if (this.SelectedLooseProductId == -1)
					{
						if (this.HoveredContainer.IsAnyFluid)
						{
							this.SelectedLooseProductId = this.HoveredContainer.GetContainerFluidState();
							return;
						}
					}
					// Reset the selected ID if there's no fluid (e.g. after emptying the bowl).
					else if (!this.HoveredContainer.IsAnyFluid)
						this.SelectedLooseProductId = -1;
				}
			}
		}

		private void UpdateContainerInfo(Container container)
		{
			// The header text is a key built from the container ID, e.g. ID 5 gives "container_5".
			// Only the normal icon is used; the outline is ignored.
			this.headerText.text = "container_" + container.id;

			Sprite normal, outline;
			PresentationUtils.GetIcon(container, out normal, out outline);

			this.headerIcon.sprite = normal;
		}

		private void HandleBakingForm(Container container)
		{
			// Any container that is not a baking form hides the cake info.
			if (!(container is ContainerBakingForm bakingForm))
			{
				this.cakeInfo.Hide();
				return;
			}

			// Time and temperature come from the first dough slot's cake and the portion count
			// from DoughSlot. The info is hidden while that cake or its baking parameters are
			// missing.
			if (bakingForm?.DoughSlots[0]?.CurrentCake?.BakingParameters != null)
			{
				var parameters = bakingForm.DoughSlots[0].CurrentCake.BakingParameters;
				this.cakeInfo.Show(parameters.PreferredSecondsTime, parameters.PreferredCelsiusTemperature,
					bakingForm.DoughSlot.CurrentCake.CurrentRoundedPortionCount);
			}
			else
				this.cakeInfo.Hide();
		}

		/// Displays container's products.
		public void Show(Container container)
		{
			// Order matters: rows are cleared before being rebuilt, and the background and shadow
			// checks need the rows already prepared. The background shows only with rows and the
			// shadow only without.
			this.gameObject.SetActive(true);
			this.HoveredContainer = container;
			this.ClearWindow();
			this.UpdateContainerInfo(container);
			this.PrepareProductsToShow(container);
			this.contentBackground.gameObject.SetActive(this.visibleProducts.Count > 0);
			this.headerShadow.gameObject.SetActive(this.visibleProducts.Count == 0);
			this.HandleBakingForm(container);

			// Reset the selected ID if neither a product nor the fluid matches it any more.
			if (this.SelectedLooseProductId != -1 &&
			    !this.HoveredContainer.parts.Any(p => p.stats.productID == this.SelectedLooseProductId) &&
			    this.HoveredContainer.GetContainerFluidState() != this.SelectedLooseProductId)
				this.SelectedLooseProductId = -1;
		}

		public override void Hide()
		{
			// Guarded by IsShown, so rows are released only when the window was shown.
			if (this.IsShown)
			{
				base.Hide();
				this.ClearWindow();
			}
		}

		/// <summary>
		/// Rebuilds only the rows; the header, background, shadow and cake info keep what Show set.
		/// </summary>
		private void RefreshView()
		{
			this.ClearWindow();
			this.PrepareProductsToShow(this.HoveredContainer);
		}

		private void ClearWindow()
		{
			foreach (var element in this.spawnedProducts)
				element.IsFree = true;
		}

		private void PrepareProductsToShow(Container container)
		{
			List<ProductPart> products;
			List<ProductQuantityPair> virtuals;
			// Each dictionary entry maps a product ID to either one summed entry or one entry per
			// part, depending on ShowStacked at the time of the call.
			var ingredientsAndCounts = this.GetIngredientsAndCounts(container, out products, out virtuals);
			foreach (var pair in ingredientsAndCounts)
			{
				var ingredientId = pair.Key;
				ProductGroup productGroup;
				// Virtual mixture.
				if (ingredientId == Constants.Me.fluidInfos.MixtureID)
				{
					// Several flavours taken together show as the mixture itself.
					if (container.virtualProductPartStats[0].takenFlavours.Count > 1)
						productGroup = WIUtils.TemporalSingleton<ProductsManager>.Me.GetProductGroup(Constants.Me
							.fluidInfos.MixtureID);
					else // Get product group from fluid container
						productGroup =
							WIUtils.TemporalSingleton<ProductsManager>.Me.GetProductGroup(container
								.GetContainerFluidState());
				}
				else
					productGroup = WIUtils.TemporalSingleton<ProductsManager>.Me.GetProductGroup(ingredientId);

				// The mixture row gets the mixture's virtual stats and no parts. For an ID that
				// exists only as virtual stats, the stacked row's part list is empty.
				if (ingredientId == Constants.Me.fluidInfos.MixtureID)
				{
					var mixture = container.virtualProductPartStats.Where(x => x.productID == ingredientId).FirstOrDefault();
					this.PrepareRow(productGroup, pair.Value[0].mass, null, mixture);
				}
				else if (this.ShowStacked)
					this.PrepareRow(productGroup, pair.Value[0].mass, products.Where(x => x.stats.productID == ingredientId).ToList());
				// Single items.
				else
				{
					foreach (ProductPartMassPair ingredientAndMass in pair.Value)
						this.PrepareRow(productGroup, ingredientAndMass.mass, new List<ProductPart> {ingredientAndMass.part});
				}
			}
		}

		private void PrepareRow(ProductGroup productGroup, float quantity, List<ProductPart> parts, ProductPartStats mixture = null)
		{
			// Each call takes one row out of the pool. Mixture is assigned only when one is
			// passed, and Fill then draws the row from the product group.
			var row = this.FreeRow;
			row.IsFree = false;
			row.Count = quantity;
			row.ProductParts = parts;

			if (mixture != null)
				row.Mixture = mixture;

			row.Fill(productGroup);
		}

		/// Get a dictionary of productIDs to amounts carried in a container.
		private Dictionary<int, List<ProductPartMassPair>> GetIngredientsAndCounts(Container container,
			out List<ProductPart> productParts, out List<ProductQuantityPair> virtuals)
		{
			// Collects only ProductPart movables, including nested ones.
			productParts = container.MovablesRecursive.Where(x => x is ProductPart).Select(x => x as ProductPart)
				.Where(x => x != null).ToList();
			virtuals = container.virtualProductPartStats.Select(x => new ProductQuantityPair(x.productID, x.quantity))
				.ToList();

			var dictionary = new Dictionary<int, List<ProductPartMassPair>>();
			foreach (var part in productParts)
			{
				// Parts without a PhysicsController add neither mass nor an entry.
				if (part.PhysicsController)
				{
					var productID = part.stats.productID;
					if (!dictionary.ContainsKey(productID))
					{
						dictionary[productID] = new List<ProductPartMassPair>();
						// In stacked mode each ID gets one part-less entry whose mass accumulates,
						// e.g. parts of 0.2 and 0.3 give one entry of 0.5. In single mode each
						// part gets its own entry, giving 0.2 and 0.3.
						if (this.ShowStacked)
							dictionary[productID].Add(new ProductPartMassPair());
					}

					if (this.ShowStacked)
						dictionary[productID][0].mass += part.GetMass();
					else
						dictionary[productID].Add(new ProductPartMassPair {part = part, mass = part.GetMass()});
				}
			}

			// Virtual quantities always go into the first entry of their ID, which is created if
			// needed. In single mode that is the first physical part's entry when the ID also has
			// parts.
			foreach (var virtualPart in virtuals)
			{
				if (!dictionary.ContainsKey(virtualPart.productID))
					dictionary[virtualPart.productID] = new List<ProductPartMassPair> {new ProductPartMassPair()};

				dictionary[virtualPart.productID][0].mass += virtualPart.quantity;
			}

			return dictionary;
		}

		public class ProductQuantityPair
		{
			public int productID;
			public float quantity;

			public ProductQuantityPair(int productId, float quantity)
			{
				this.productID = productId;
				this.quantity = quantity;
			}
		}

		/// <summary>
		/// A class, so adding to the mass of an entry read from the list changes the stored entry.
		/// </summary>
		public class ProductPartMassPair
		{
			public ProductPart part;
			public float mass;
		}
	}
}
