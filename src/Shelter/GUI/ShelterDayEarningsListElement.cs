/*
 * One label-and-amount row of the day's earnings list, with an optional divider below it and a set
 * of child elements that animate its entry.
 */
using System.Collections.Generic;
using Shelter.GUI.DaySummary.Earnings;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Shelter.GUI
{
	public class ShelterDayEarningsListElement : MonoBehaviour
	{
		public List<GUIAnimatedEntryElement> AnimatedElements => this.animatedElements;

		[SerializeField] private TMP_Text label;
		[SerializeField] private TMP_Text value;
		[SerializeField] private Image bottomDivider;
		[SerializeField] private List<GUIAnimatedEntryElement> animatedElements;

		public void SetData(string label, float value, bool bottomDividerEnabled)
		{
			this.label.text = label;
			this.value.text = ShelterPresentationUtils.FormatCashColored(value);

			this.bottomDivider.enabled = bottomDividerEnabled;
		}

		public void SetDividerEnabled(bool dividerEnabled)
		{
			this.bottomDivider.enabled = dividerEnabled;
		}

		public void PrepareForEntry()
		{
			// Each animated element is prepared before the row is switched on, so the row becomes
			// visible already in its pre-entry state.
			foreach(GUIAnimatedEntryElement animatedElement in this.AnimatedElements)
			{
				animatedElement.Prepare();
			}

			this.gameObject.SetActive(true);
		}
	}
}
