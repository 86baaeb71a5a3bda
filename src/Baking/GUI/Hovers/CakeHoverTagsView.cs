/*
 * Turns a cake's hashtag list into three small tag panels: ingredients, taste (which also takes
 * texture tags) and special. Show sorts the input by intensity and passes it to UpdateView.
 * UpdateView picks the top hashtags, splits them by configured category and rescales each to a
 * percent of the whole input's total. It then fills each panel with at most two tags and hides a
 * panel's content object when it gets none.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Baking.GUI.Hovers
{
	public class CakeHoverTagsView : ProductHoverTab
	{
		[SerializeField] private TagContentPanel ingredientsTagsPanel;
		[SerializeField] private TagContentPanel tasteTagsPanel;
		[SerializeField] private TagContentPanel specialTagsPanel;
		[SerializeField] private GameObject ingredientsContent;
		[SerializeField] private GameObject tasteContent;
		[SerializeField] private GameObject specialContent;

		/// <summary>
		/// Calls the base Show first, then works on a new list sorted strongest first, so the
		/// caller's list keeps its order.
		/// </summary>
		public void Show(List<BakingHashtag> bakingHashtags)
		{
			Show();

			var sortedHashtags = bakingHashtags
				.OrderByDescending(x => x.HashtagIntensity)
				.ToList();

			UpdateView(sortedHashtags);
		}

		private void UpdateView(List<BakingHashtag> bakingHashtags)
		{
			// Calculate the top hashtags
			var topHashtags = BakingHashtag.CalculateTopHashtags(bakingHashtags.ToDictionary());

			// Categories are looked up by fixed names. A hashtag joins a category when its key is
			// among that category's AvailableHashtags keys, so a key listed in two categories
			// shows in both.
			var ingredientsCategory = Game.Configurations.Baking.HashtagsConfiguration.GetCategoryData("Ingredients");
			var tasteCategory = Game.Configurations.Baking.HashtagsConfiguration.GetCategoryData("Taste");
			var textureCategory = Game.Configurations.Baking.HashtagsConfiguration.GetCategoryData("Texture");
			var specialCategory = Game.Configurations.Baking.HashtagsConfiguration.GetCategoryData("Special");

			var ingredients = topHashtags
				.Where(x => ingredientsCategory.AvailableHashtags.Keys.Contains(x.Key))
				.Select(x => new BakingHashtag(x.Key, x.Value))
				.ToList();

			var taste = topHashtags
				.Where(x => tasteCategory.AvailableHashtags.Keys.Contains(x.Key))
				.Select(x => new BakingHashtag(x.Key, x.Value))
				.ToList();

			var texture = topHashtags
				.Where(x => textureCategory.AvailableHashtags.Keys.Contains(x.Key))
				.Select(x => new BakingHashtag(x.Key, x.Value))
				.ToList();

			var special = topHashtags
				.Where(x => specialCategory.AvailableHashtags.Keys.Contains(x.Key))
				.Select(x => new BakingHashtag(x.Key, x.Value))
				.ToList();

			var allTags = ingredients.Union(taste).Union(texture).Union(special);
			// Each top tag's value is divided by the sum over every input hashtag, not just the
			// top ones. For example, if the input sums to 10, a top tag of 6 shows as 60.
			var sumOfIntensity = bakingHashtags.Sum(x => x.HashtagIntensity);
			foreach (var tag in allTags)
				tag.SetIntensity(tag.HashtagIntensity / sumOfIntensity * 100f);

			var tagsPerPanel = 2;
			// Texture has no panel of its own: its tags compete with taste tags for the taste
			// panel's two slots, ordered by the percent just set.
			var tasteAndTexture = taste
				.Union(texture)
				.OrderByDescending(elem => elem.HashtagIntensity);

			// Ingredients and special are not re-sorted; they keep the order in which the top
			// hashtags were enumerated.
			var ingredientsSubList = ingredients.Take(tagsPerPanel).ToList();
			ingredientsTagsPanel.UpdateView(ingredientsSubList);
			ingredientsContent.SetActive(ingredientsSubList.Count > 0);

			var tasteSubList = tasteAndTexture.Take(tagsPerPanel).ToList();
			tasteTagsPanel.UpdateView(tasteSubList);
			tasteContent.SetActive(tasteSubList.Count > 0);

			var specialSubList = special.Take(tagsPerPanel).ToList();
			specialTagsPanel.UpdateView(specialSubList);
			specialContent.SetActive(specialSubList.Count > 0);
		}

		[System.Serializable]
		public class TagContentPanel : UIContentPanel<CakeHoverTagsView, CakeHoverTagElement, BakingHashtag>
		{
			/// <summary>
			/// Each element gets the hashtag and its intensity, which by now is a percent.
			/// </summary>
			protected override void SetData(CakeHoverTagElement uiElement, BakingHashtag dataElement)
			{
				uiElement.SetData(dataElement.Hashtag, dataElement.HashtagIntensity);
			}
		}
	}
}
