/*
 * Hover for a baking form that shows a header with the form's key and icon, plus a cake panel with
 * the preferred time and temperature its cakes share. Row elements are pooled under the content
 * transform and reused by marking them free. Show and Hide both free every row. Each frame, Update
 * drives scrolling and hides the panel once the hovered form is gone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CS.GUI;
using static Game;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Baking.GUI.Hovers
{
	public class CookiesFormHover : GUIObjectHover
	{
		[SerializeField]
		private AutoLocalizedTextMeshProUGUI headerText;

		[SerializeField]
		private Image headerIcon;

		[SerializeField]
		private ContainerHoverElement productPrefab;

		[SerializeField]
		private RectTransform contentTransform;

		[SerializeField]
		private Scrollbar scrollbar;

		[SerializeField]
		private BakingFormHoverCakeInfo cakeInfo;

		[SerializeField]
		private Image headerShadow;

		[SerializeField]
		private Image contentBackground;

		[SerializeField]
		private float scrollSpeed = 10f;

		private DummyBakingForm HoveredForm;

		private List<ContainerHoverElement> spawnedProducts = new List<ContainerHoverElement>();

		private ContainerHoverElement FreeRow
		{
			get
			{
				ContainerHoverElement containerHoverElement = spawnedProducts.FirstOrDefault((ContainerHoverElement x) => x.IsFree);
				if (containerHoverElement != null)
				{
					return containerHoverElement;
				}
				containerHoverElement = UnityEngine.Object.Instantiate(productPrefab);
				spawnedProducts.Add(containerHoverElement);
				containerHoverElement.transform.SetParent(contentTransform, false);
				return containerHoverElement;
			}
		}

		private List<ContainerHoverElement> visibleProducts => (from x in spawnedProducts.Where((ContainerHoverElement x) => !x.IsFree)
			select x).ToList();

		public bool ShowStacked => true;

		protected override void Update()
		{
			base.Update();
			if (scrollbar.isActiveAndEnabled)
			{
				FakeCanvasPointer.ControlVerticalScroll(scrollbar, scrollSpeed, isReversed: false);
			}
			// The panel hides itself as soon as the hovered form reference reads as null.
			if (HoveredForm == null)
			{
				Hide();
			}
		}

		private void UpdateBakingFormInfo(DummyBakingForm bakingForm)
		{
			headerText.text = "dummy_" + bakingForm.id;
			headerIcon.sprite = bakingForm.Icon;
		}

		/// <summary>
		/// Time and temperature are shown only when every filled slot agrees on them, and 0 is
		/// passed otherwise. For example, two cakes at 180 °C with 600 s and 900 s give time 0 and
		/// temperature 180. The third argument is the number of filled slots. When no slot holds a
		/// cake, or the form is null, the cake panel is hidden.
		/// </summary>
		private void HandleBakingForm(DummyBakingForm bakingForm)
		{
			Cake firstCake = bakingForm?.DoughSlots.FirstOrDefault((BakingFormDoughSlot x) => x.CurrentCake != null)?.CurrentCake;
			if (firstCake != null)
			{
				List<BakingFormDoughSlot> filledSlots = bakingForm.DoughSlots.Where((BakingFormDoughSlot x) => x?.CurrentCake != null).ToList();
				bool sameTemperature = filledSlots.All((BakingFormDoughSlot x) => x.CurrentCake.BakingParameters.PreferredCelsiusTemperature == firstCake.BakingParameters.PreferredCelsiusTemperature);
				bool sameTime = filledSlots.All((BakingFormDoughSlot x) => x.CurrentCake.BakingParameters.PreferredSecondsTime == firstCake.BakingParameters.PreferredSecondsTime);
				cakeInfo.Show(sameTime ? firstCake.BakingParameters.PreferredSecondsTime : 0f, sameTemperature ? firstCake.BakingParameters.PreferredCelsiusTemperature : 0f, bakingForm.DoughSlots.Count((BakingFormDoughSlot x) => x?.CurrentCake != null));
			}
			else
			{
				cakeInfo.Hide();
			}
		}

		/// <summary>
		/// ClearWindow frees the pooled rows before the row count decides which of the background
		/// and the shadow is visible.
		/// </summary>
		public void Show(DummyBakingForm bakingForm)
		{
			base.gameObject.SetActive(value: true);
			HoveredForm = bakingForm;
			ClearWindow();
			UpdateBakingFormInfo(bakingForm);
			contentBackground.gameObject.SetActive(visibleProducts.Count > 0);
			headerShadow.gameObject.SetActive(visibleProducts.Count == 0);
			HandleBakingForm(bakingForm);
		}

		/// <summary>
		/// The IsShown guard keeps the repeated calls from Update, made while the form is null,
		/// from hiding and clearing again.
		/// </summary>
		public override void Hide()
		{
			if (IsShown)
			{
				base.Hide();
				ClearWindow();
			}
		}

		private void ClearWindow()
		{
			foreach (ContainerHoverElement spawnedProduct in spawnedProducts)
			{
				spawnedProduct.IsFree = true;
			}
		}
	}
}
