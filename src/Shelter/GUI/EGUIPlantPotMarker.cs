/*
 * Keeps a world marker over a plant pot that is visible only while the pot cooks through a
 * booster. Setup wires the fader and the booster's start and stop events. Each frame the marker
 * redraws a progress bar from the pot's cooking progress, and a finished fade-out deactivates the
 * object.
 */
using CS.GUI;
using Shelter.Farm;
using UnityEngine;

namespace Shelter.GUI
{
	public class EGUIPlantPotMarker : EGUIMarker
	{
		[Header("Plant Pot Marker")]
		[SerializeField] private GUIFader fader;
		[SerializeField] private RectTransform greenFill;
		[SerializeField] private RectTransform orangeFill;
		[SerializeField] private GameObject timerIcon;
		[SerializeField] private GameObject thermometerIcon;

		private PlantPot plantPot;

		public void Setup(PlantPot plantPot)
		{
			this.fader.FadedOut += OnFadedOut;

			this.plantPot = plantPot;

			plantPot.PlantPotBoosters.StartedCookingViaBooster += OnStartedCooking;
			plantPot.PlantPotBoosters.StoppedCookingViaBooster += OnStoppedCooking;

			// A pot that is not cooking starts with the marker faded out and deactivated, so the
			// marker stays hidden until the start event arrives.
			if (plantPot.PlantPotBoosters.CookingViaBooster)
			{
				Show();
			}
			else
			{
				this.fader.InstantFadeOut();
				OnFadedOut();
			}
		}

		protected override void Update()
		{
			base.Update();

			UpdateCookingProgress();
		}

		private void UpdateCookingProgress()
		{
			if (this.plantPot.Seedling == null)
			{
				return;
			}

			if (this.plantPot.Seedling.CurrentState == Seedling.SeedlingState.Monster)
			{
				Hide();
				return;
			}

			this.timerIcon.SetActive(this.plantPot.Seedling.CurrentState == Seedling.SeedlingState.Grown);
			this.thermometerIcon.SetActive(this.plantPot.Seedling.CurrentState != Seedling.SeedlingState.Grown);

			if (this.plantPot.Seedling.CurrentState == Seedling.SeedlingState.Grown)
			{
				this.greenFill.gameObject.SetActive(false);
				// Grown seedlings show the orange bar shrinking toward its centre: at progress 0.5
				// the anchors are 0.25 and 0.75, half the width, and at progress 1 the bar has no
				// width.
				this.orangeFill.anchorMin = new Vector2(this.plantPot.PlantPotBoosters.CookingProgress / 2f,
					this.orangeFill.anchorMin.y);
				this.orangeFill.anchorMax = new Vector2(1 - this.plantPot.PlantPotBoosters.CookingProgress / 2f,
					this.orangeFill.anchorMax.y);
				this.orangeFill.gameObject.SetActive(true);
			}
			else
			{
				this.orangeFill.gameObject.SetActive(false);
				this.greenFill.anchorMin = new Vector2(0, this.greenFill.anchorMin.y);
				// Otherwise the green bar grows from the left edge to the progress fraction, so a
				// progress of 0.3 fills the left 30 percent.
				this.greenFill.anchorMax = new Vector2(this.plantPot.PlantPotBoosters.CookingProgress,
					this.greenFill.anchorMax.y);
				this.greenFill.gameObject.SetActive(true);
			}
		}
		
		private void Show()
		{
			this.gameObject.SetActive(true);
			this.fader.FadeIn();
		}

		private void Hide()
		{
			this.fader.FadeOut();
		}

		private void OnFadedOut()
		{
			this.gameObject.SetActive(false);
		}

		private void OnStoppedCooking()
		{
			Hide();
		}

		private void OnStartedCooking()
		{
			// Progress is refreshed before showing, so the first visible frame already has the
			// right bar and icon.
			UpdateCookingProgress();
			Show();
		}
	}
}
