/*
 * Hover for a dough dispenser that shows the dough's name, total volume and icon, how many pieces
 * it can still produce, its baking time in minutes and seconds, and two tabs. The tabs are
 * intensity tags and binary tags, cycled by hover content input. Show(dispenser) stores the
 * dispenser and fills the info, then the private Show builds the tab list lazily and displays the
 * current tab. Tab index 0 is tagView and index 1 is binaryTagView, matching the order in allTabs.
 */
using CS.GUI;
using static Game;
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Baking.GUI.Hovers
{
	public class DoughDispenserHover : GUIObjectHover
	{
		[SerializeField]
		private TextMeshProUGUI cakesProduceLeftLabel = null;

		[SerializeField]
		private GameObject cakesProduceLeftParent = null;

		[SerializeField]
		private Image doughIcon = null;

		[SerializeField]
		private GameObject windowContentObject = null;

		[SerializeField]
		private AutoLocalizedTextMeshProUGUI doughNameLabel = null;

		[SerializeField]
		private TextMeshProUGUI doughGramsLabel = null;

		[SerializeField]
		private CakeHoverTagsView tagView = null;

		[SerializeField]
		private ProductHoverBinaryTagsView binaryTagView = null;

		[SerializeField]
		private Scrollbar scrollbar = null;

		[SerializeField]
		private AutoLocalizedTextMeshProUGUI tabTitle = null;

		[SerializeField]
		private string tagsLocID = null;

		[SerializeField]
		private string binaryTagsLocID = null;

		[SerializeField]
		private List<Image> tabIcons = null;

		[SerializeField]
		private UnityEngine.Sprite activeTabIcon = null;

		[SerializeField]
		private UnityEngine.Sprite inactiveTabIcon = null;

		[SerializeField]
		private GameObject headerShadow = null;

		[SerializeField]
		private GameObject productInfoContent = null;

		[SerializeField]
		private List<CakeBakingTimePropertiesRecord> cakeBakingTimePropertiesCollection = null;

		/// <summary>
		/// Stays null until Initialize runs, and CurrentTab, NextTab and RefreshTabIcons all depend
		/// on it.
		/// </summary>
		private List<ProductHoverTab> allTabs;

		public bool Initialized { get; private set; }

		public int CurrentTabIndex { get; private set; }

		public IReadOnlyList<ProductHoverTab> Tabs => allTabs;

		public ProductHoverTab CurrentTab => Tabs[CurrentTabIndex];

		public BakingDoughDispenser HoveredDispenser { get; private set; }

		/// <summary>
		/// Safe to call repeatedly, because the tab list is built only once.
		/// </summary>
		public void Initialize()
		{
			if (!Initialized)
			{
				InitView();
				Initialized = true;
			}
		}

		/// <summary>
		/// A null dispenser returns before showing anything, but the reference is still cleared, so
		/// an already visible panel hides on its next Update.
		/// </summary>
		public void Show(BakingDoughDispenser doughDispenser)
		{
			HoveredDispenser = doughDispenser;
			if (HoveredDispenser == null)
			{
				return;
			}
			UpdateDoughInfo();
			UpdateBakingTimeLabel();
			Show();
		}

		private void Update()
		{
			// Tabs can only be switched while no generic window is open. The callback hides the
			// old tab, advances the index, then shows the new one.
			if (!CS.GUI.GUIGenericWindow.AnyWindowActive)
			{
				HandleHoverContentInput(delegate
				{
					CurrentTab.Hide();
					NextTab();
					ShowCurrentTab();
				});
			}
			if (scrollbar.isActiveAndEnabled)
			{
				FakeCanvasPointer.ControlVerticalScroll(scrollbar, 10f, isReversed: false);
			}
			if (HoveredDispenser == null)
			{
				Hide();
			}
		}

		private void InitView()
		{
			allTabs = new List<ProductHoverTab>
			{
				tagView,
				binaryTagView
			};
		}

		private void Show()
		{
			Initialize();
			base.gameObject.SetActive(value: true);

			cakesProduceLeftParent.SetActive(!HoveredDispenser.IsEmpty);

			ShowCurrentTab();
		}

		private void ShowTags()
		{
			windowContentObject.SetActive(!HoveredDispenser.IsEmpty);
			tagView.Show(GetHashtags());
		}

		private void ShowBinaryTags()
		{
			windowContentObject.SetActive(!HoveredDispenser.IsEmpty);
			binaryTagView.Show(GetBinaryHashtags());
		}

		/// <summary>
		/// Tag intensities are turned into percentages of their sum and sorted in descending order.
		/// For example, intensities 2 and 6 become 25 and 75.
		/// </summary>
		private List<BakingHashtag> GetHashtags()
		{
			var hashtags = DoughStats.CalculateHashtags(BakingProductStats.GetBakingProductStats(HoveredDispenser.CurrentRawDoughIngredients)).Select(x => new BakingHashtag(x.Key, x.Value)).ToList();
			var intensitySum = hashtags.Sum(element => element.HashtagIntensity);
			foreach (var hashtag in hashtags)
			{
				hashtag.SetIntensity(hashtag.HashtagIntensity / intensitySum * 100f);
			}
			hashtags.Sort(BakingHashtag.IntensityBasedDescendingComparer);
			return hashtags;
		}

		/// <summary>
		/// Binary tags come only from the product ids present in the dispenser's dough.
		/// </summary>
		private List<string> GetBinaryHashtags()
		{
			var bakingProductStats = BakingProductStats.GetBakingProductStats(HoveredDispenser.CurrentRawDoughIngredients);
			return Game.Configurations.Baking.HashtagsConfiguration.GetBinaryHashtagsFromProducts(bakingProductStats.Select(x => x.ProductID).ToList());
		}

		/// <summary>
		/// An index other than 0 or 1 shows no tab, but the icons are still refreshed.
		/// </summary>
		private void ShowCurrentTab()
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

		private void RefreshTabIcons()
		{
			// The loop is bounded by both lists, so any extra icons or tabs are ignored.
			for (int i = 0; i < tabIcons.Count && i < allTabs.Count; i++)
			{
				tabIcons[i].sprite = (i == CurrentTabIndex ? activeTabIcon : inactiveTabIcon);
			}
		}

		private void NextTab()
		{
			// With two tabs, the index wraps from 1 back to 0.
			CurrentTabIndex = (CurrentTabIndex + 1) % allTabs.Count;
		}

		private void UpdateDoughInfo()
		{
			int baseDough = DoughDefinitions.EvaluateDoughWithKnownRecipes(HoveredDispenser.CurrentRawDoughIngredients);
			DoughDefinition doughDefinition = DoughDefinitions.FindDoughDefinition(baseDough);

			// Icon, name and volume are shown only when the ingredients evaluate to a known
			// definition and the dispenser is not empty.
			doughIcon.gameObject.SetActive(doughDefinition != null && !HoveredDispenser.IsEmpty);
			doughNameLabel.gameObject.SetActive(doughDefinition != null && !HoveredDispenser.IsEmpty);
			doughGramsLabel.gameObject.SetActive(doughDefinition != null && !HoveredDispenser.IsEmpty);

			if (doughDefinition != null)
			{
				var volume = BakingProductStats.GetBakingProductStats(HoveredDispenser.CurrentRawDoughIngredients).Sum(element => element.Volume);
				// An evaluated id of -1 uses the home-made key instead of a recipe component name.
				var localizedDoughName = (baseDough == -1) ? Common.HomeMadeLockKey : BakingRecipeComponent.prefix + Recipes.GetDoughComponent(baseDough);
				doughNameLabel.text = localizedDoughName;
				doughGramsLabel.text = PresentationUtils.GetProductCountString(volume, true);
			}

			// The pieces count is written even when no dough definition was found.
			cakesProduceLeftLabel.text = (HoveredDispenser.CalculatePiecesCanProduce()).ToString();
		}

		/// <summary>
		/// A null dispenser and null parameters both lead to 0 seconds, which hides every timer
		/// control.
		/// </summary>
		private void UpdateBakingTimeLabel()
		{
			if (HoveredDispenser == null)
			{
				cakeBakingTimePropertiesCollection.ForEach(element => element.UpdateBakingTimeLabel(bakingSeconds: 0f));
				return;
			}

			BakingParameters parameters = HoveredDispenser.GetCakeBakingParameters();
			var bakingSeconds = parameters?.PreferredSecondsTime ?? 0f;

			cakeBakingTimePropertiesCollection.ForEach(element => element.UpdateBakingTimeLabel(bakingSeconds: bakingSeconds));
		}

		[Serializable]
		private class CakeBakingTimePropertiesRecord
		{
			[SerializeField]
			private GameObject controlRootObject = null;

			[SerializeField]
			private TextMeshProUGUI timerSecondsLabel = null;

			[SerializeField]
			private TextMeshProUGUI timerMinutesLabel = null;

			/// <summary>
			/// The time is split into whole minutes, hours included, and the seconds left over. For
			/// example, 150 s shows 2 and 30, 120 s shows only the minutes label, and 3660 s shows a
			/// minute label of 61. The root is hidden when both are 0, which includes times under
			/// one second.
			/// </summary>
			public void UpdateBakingTimeLabel(float bakingSeconds)
			{
				var timeSpan = TimeSpan.FromSeconds(bakingSeconds);

				controlRootObject.gameObject.SetActive(timeSpan.Seconds > 0 || timeSpan.TotalMinutes >= 1);

				timerSecondsLabel.gameObject.SetActive(timeSpan.Seconds > 0);
				timerSecondsLabel.text = timeSpan.Seconds.ToString();

				timerMinutesLabel.gameObject.SetActive(timeSpan.TotalMinutes >= 1);
				timerMinutesLabel.text = ((int)timeSpan.TotalMinutes).ToString();
			}
		}
	}
}
