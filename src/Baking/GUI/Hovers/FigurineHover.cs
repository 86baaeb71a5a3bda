/*
 * Hover for a decoration figurine that shows its name key, icon, an optional price, and its
 * hashtags. Show(item) stores the item and fills the view only when it is not null. Update drives
 * scrolling and hides the panel once the item is gone.
 */
using CS.GUI;
using static Game;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Baking.GUI.Hovers
{
	public class FigurineHover : GUIObjectHover
	{
		[SerializeField]
		private AutoLocalizedTextMeshProUGUI figurineNameLabel;

		[SerializeField]
		private Image figurineIcon;

		[SerializeField]
		private ProductHoverTagsView tagView;

		[SerializeField]
		private Scrollbar scrollbar;

		[SerializeField]
		private GameObject headerShadow;

		[SerializeField]
		private GameObject productInfoContent;

		[SerializeField]
		private TextMeshProUGUI figurineCost;

		public bool Initialized { get; private set; }

		public DecorationItem HoveredDecoration { get; private set; }

		public void Show(DecorationItem decorationItem)
		{
			HoveredDecoration = decorationItem;
			// A null item shows nothing, but it clears the reference so a visible panel hides on
			// its next Update.
			if (!(HoveredDecoration == null))
			{
				Show();
			}
		}

		protected override void Update()
		{
			base.Update();
			if (scrollbar.isActiveAndEnabled)
			{
				FakeCanvasPointer.ControlVerticalScroll(scrollbar, 10f, isReversed: false);
			}
			if (HoveredDecoration == null)
			{
				Hide();
			}
		}

		private void Show()
		{
			base.gameObject.SetActive(value: true);
			figurineNameLabel.text = "dummy_" + HoveredDecoration.ID;
			figurineIcon.sprite = HoveredDecoration.Icon;
			figurineIcon.enabled = figurineIcon.sprite != null;
			// The cost label is optional. When present, the price is looked up by the item's id
			// under the DUMMY bundle type.
			if (figurineCost != null)
			{
				figurineCost.text = Prices.GetPrice(HoveredDecoration.id, AssetBundleType.DUMMY).ToString();
			}
			ShowTags();
		}

		private void ShowTags()
		{
			List<BakingHashtag> hashtags = Game.Configurations.Baking.DecorationItems.FindFigurinesHashtags(HoveredDecoration.ID).ToList();
			// With no hashtags, the tag content is hidden and the header shadow is shown instead,
			// and tagView is filled only when there are tags.
			bool hasHashtags = hashtags.Count != 0;
			productInfoContent.SetActive(hasHashtags);
			headerShadow.SetActive(!hasHashtags);
			if (hasHashtags)
			{
				tagView.Show(hashtags);
			}
		}
	}
}
