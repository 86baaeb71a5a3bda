/*
 * Picks the stars sprite for a given count from a serialized table of count-to-sprite pairs and
 * puts it on a single image.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Shelter.GUI
{
	public class GUIShelterStars : MonoBehaviour
	{
		/// <summary>
		/// Image that represents Stars sprite for this window
		/// </summary>
		[SerializeField] private Image image;

		/// <summary>
		/// List of sprite Images that need to build a representation of the 5 categories, this list can change with time
		/// </summary>
		[SerializeField] private List<StarSetup> setups;

		/// <summary>
		/// Configures how many stars this representation is going to display
		/// </summary>
		/// <param name="count"></param>
		public void SetCount(int count)
		{
			for(int i = 0; i < this.setups.Count; i++)
			{
				// The first entry with a matching count wins; if none matches, the loop ends, the
				// error is logged and the image keeps its previous sprite.
				if(this.setups[i].starsCount == count)
				{
					this.image.sprite = this.setups[i].sprite;

					return;
				}
			}

			Debug.LogError(string.Format("Sprite not properly setup for stars count: {0}", count), this);
		}

		[Serializable]
		class StarSetup
        {
			public int starsCount;
			public Sprite sprite;
		}
	}
}
