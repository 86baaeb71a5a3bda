/*
 * Hover for a piece of raw dough that shows its name, volume and icon, and a two-tab view of
 * intensity tags and binary tags. Show(RawDough) fills the header, then the hiding Show builds the
 * tab list lazily and displays the current tab. Each frame, Update shows a left-click hint for
 * what the kitchen input is hovering, cycles tabs on hover content input, drives scrolling, and
 * hides the panel once the dough is null.
 */
using System.Collections.Generic;
using System.Linq;
using CS.GUI;
using static Game;
using UnityEngine;
using UnityEngine.UI;

namespace Baking.GUI.Hovers
{
	internal class DoughHover : GUIObjectHover
	{
		[SerializeField]
		private AutoLocalizedTextMeshProUGUI cakeName;

		[SerializeField]
		private AutoLocalizedTextMeshProUGUI cakeQuantity = null;

		[SerializeField]
		private Image cakeIcon;

		[SerializeField]
		private Scrollbar scrollbar;

		[SerializeField]
		private CakeHoverTagsView tagView;

		[SerializeField]
		private ProductHoverBinaryTagsView binaryTagView;

		[SerializeField]
		private AutoLocalizedTextMeshProUGUI tabTitle;

		[SerializeField]
		private string tagsLocID;

		[SerializeField]
		private string binaryTagsLocID;

		[SerializeField]
		private List<Image> tabIcons;

		[SerializeField]
		private UnityEngine.Sprite activeTabIcon;

		[SerializeField]
		private UnityEngine.Sprite inactiveTabIcon;

		private List<ProductHoverTab> allTabs;

		public bool Initialized { get; private set; }

		public int CurrentTabIndex { get; private set; }

		public IReadOnlyList<ProductHoverTab> Tabs => allTabs;

		public ProductHoverTab CurrentTab => Tabs[CurrentTabIndex];

		public RawDough HoveredDough { get; private set; }

		public void Initialize()
		{
			if (!Initialized)
			{
				InitView();
				Initialized = true;
			}
		}

		/// <summary>
		/// The new Show hides the base method and builds the tabs before ShowCurrentTab first reads
		/// allTabs.
		/// </summary>
		protected new void Show()
		{
			Initialize();
			base.gameObject.SetActive(value: true);
			ShowCurrentTab();
		}

		public void Show(RawDough rawdough)
		{
			HoveredDough = rawdough;
			// The same ingredient map also feeds the tag tabs later, so HoveredDough must be
			// assigned before Show.
			int baseDough = DoughDefinitions.EvaluateDoughWithKnownRecipes(rawdough.DoughIngredients);
			cakeQuantity.text = PresentationUtils.GetProductCountString(rawdough.MillilitersVolume, true);
			// When no known recipe matches and the id is -1, the dough's own key is used as its
			// name.
			cakeName.text = baseDough == -1 ? ("dummy_" + rawdough.id) : (BakingRecipeComponent.prefix + Recipes.GetDoughComponent(baseDough));
			cakeIcon.sprite = rawdough.Icon;
			cakeIcon.enabled = cakeIcon.sprite != null;
			Show();
		}

		protected void ShowCurrentTab()
		{
			switch (CurrentTabIndex)
			{
				case 0:
					ShowTags();
					tabTitle.text = tagsLocID;
					break;
				case 1:
					ShowBinaryTags();
					tabTitle.text = binaryTagsLocID;
					break;
			}
			RefreshTabIcons();
		}

		protected void RefreshTabIcons()
		{
			for (int i = 0; i < tabIcons.Count && i < allTabs.Count; i++)
			{
				tabIcons[i].sprite = (i == CurrentTabIndex ? activeTabIcon : inactiveTabIcon);
			}
		}

		/// <summary>
		/// The old tab is hidden before the index advances, so only one tab is visible at a time.
		/// </summary>
		protected void NextTab()
		{
			CurrentTab.Hide();
			CurrentTabIndex = (CurrentTabIndex + 1) % allTabs.Count;
			ShowCurrentTab();
		}

		/// <summary>
		/// Intensities are passed as calculated, with no percentage scaling or sorting, unlike the
		/// dispenser hover.
		/// </summary>
		private void ShowTags()
		{
			tagView.Show(
				DoughStats
				.CalculateHashtags(BakingProductStats.GetBakingProductStats(HoveredDough.DoughIngredients))
				.Select(elem => new BakingHashtag(elem.Key, elem.Value))
				.ToList()
				);
		}

		private void ShowBinaryTags()
		{
			// Binary tags are derived from the ingredient product ids, taken from the map's keys.
			List<string> binaryHashtags = Game.Configurations.Baking.HashtagsConfiguration.GetBinaryHashtagsFromProducts(HoveredDough.DoughIngredients.Keys.ToList());
			binaryTagView.Show(binaryHashtags);
		}

		private void InitView()
		{
			allTabs = new List<ProductHoverTab>
			{
				tagView,
				binaryTagView
			};
		}

		protected override void Update()
		{
			base.Update();
			// An infinite product is checked first and gets the pickup hint. Any other product
			// gets the buy hint, and anything else gets no hint.
			InfiniteProduct infiniteProduct = KitchenInput.CurrentHovered as InfiniteProduct;
			if (infiniteProduct != null)
			{
				Game.Input.LeftClick.ShowUIHint("tut_pickup");
			}
			else if (KitchenInput.CurrentHovered is Product)
			{
				Game.Input.LeftClick.ShowUIHint("tut_buyprod");
			}
			// Unlike the dispenser hover, tab switching here does not check whether a generic
			// window is open.
			HandleHoverContentInput(NextTab);
			if (scrollbar.isActiveAndEnabled)
			{
				FakeCanvasPointer.ControlVerticalScroll(scrollbar, 10f, isReversed: false);
			}
			if (HoveredDough == null)
			{
				Hide();
			}
		}
	}
}
