/*
 * Photo mode control panel. Each slider and next/previous control feeds one setting into the
 * PhotoModeEffects singleton and updates its label here. Filters, frames, logos, logo positions
 * and DoF modes are stepped with wrap-around indexes. ResetPhotoSettings returns every slider and
 * index to its default and reapplies them. Settings are grouped in categories shown one at a time,
 * and d-pad navigation is repointed to the open category. Update handles click-to-focus, reset and
 * screenshot input while photo mode is enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using WIUtils;

namespace CS.GUI
{
	public class GUIPhotoMode : GUIPhotoModeBase {

		public Text filterName;
		
		public Text dofModeName;

		public Text frameName;
		public Text logoName;
		public Text logoPositionLabel;

		public Image frame;
		public Image logo;

		public Slider filterBlend;
		public Slider dofRange;
		public Slider dofDistance;
		public Slider dofRadius;
		public Slider cameraFov;
		public Slider cameraTilt;
		public Slider logoSize;

		private float currentDofDistance = 0.5f;

		private float currentDofRange = 0.5f;

		private float currentLutBlend = 1f;


		[SerializeField] private GameObject[] parameterCategories;

		[SerializeField] private PhotoModeDPadNavigation[] parameterCategoriesStartObjects;

		[SerializeField] private GUICategoryAtPhotoModeButton[] categoryChoiceButtons;

		/// <summary>
		/// This order sets the cycling order and the localization key; index 0, Disabled, is the
		/// reset default.
		/// </summary>
		private PhotoModeEffects.DofMode[] availableDofModes = {
			PhotoModeEffects.DofMode.Disabled, PhotoModeEffects.DofMode.Distance, PhotoModeEffects.DofMode.OnClick
		};

		/// <summary>
		/// Anchor rects for the logo. The logo copies position and size from the chosen one, and
		/// SetLogoSize scales all of them.
		/// </summary>
		[SerializeField] private List<LogoPositionData> availableLogoPositions;

		[SerializeField] private GameObject logoBorder;

		private int currentLogoPositionIndex;
		private int currentDofIndex;
		private int currentFrame;
		private int currentLogo;
		private int currentLut;

		private int currentCategory;
		/// <summary>
		/// Logo size at scale 1; SetLogoSize multiplies both axes by the slider value.
		/// </summary>
		public Vector2 logoBaseSize;

		public PhotoModeEffects.DofMode CurrentDof => availableDofModes[currentDofIndex];
		
		[Serializable]
		private class LogoPositionData
		{
			public string PositionLocalizationKey => positionLocalizationKey;
			public RectTransform PositionRectTransform => positionRectTransform;
		
			[SerializeField]
			private string positionLocalizationKey;
			[SerializeField]
			private RectTransform positionRectTransform;
		}
		#region Window

		public override void Show() {
			base.Show();
			Game.KitchenServices.KitchenInput.SetCursor(false, true);
		}

		public override void ResetPhotoSettings() {
			base.ResetPhotoSettings();
			
			// Setting a slider value fires its onValueChanged when the value changes; for logoSize
			// this reruns SetLogoSize. The explicit Set calls below apply the lists and the blend
			// whether or not a slider changed.
			filterBlend.value = 1f;
			dofRange.value = 0.5f;
			dofRadius.value = 20f;
			dofDistance.value = 0.25f;
			// FOV resets to whatever PhotoModeEffects reports for the camera, not to a fixed
			// number.
			cameraFov.value = Singleton<PhotoModeEffects>.Me.GetCameraFov();
			cameraTilt.value = 0f;
			logoSize.value = 1f;
			currentLut = 0;
			currentDofIndex = 0;
			currentFrame = 0;
			currentLogo = 0;
			currentLogoPositionIndex = 0;
			SetLut();
			SetBlend(filterBlend.value);
			SetDof();
			SetFrame();
			SetLogo();
			SetLogoPosition();
		}

		public override void Hide() {
			base.Hide();
			Game.KitchenServices.KitchenInput.SetCursor(true, false);
		}

		#endregion
		

		#region Filters

		public void NextFilter() {
			// Wraps to 0 after the last LUT; e.g. with 4 LUTs, index 3 becomes 0. Needs at least
			// one LUT, since modulo by zero throws.
			currentLut = (currentLut + 1) % Singleton<PhotoModeEffects>.Me.luts.Count;
			SetLut();
		}
		
		public void PrevFilter() {
			// Adding the count keeps the operand non-negative, because C# % keeps the sign: with 4
			// LUTs, index 0 becomes (0 - 1 + 4) % 4 = 3.
			currentLut = (currentLut - 1 + Singleton<PhotoModeEffects>.Me.luts.Count) % Singleton<PhotoModeEffects>.Me.luts.Count;
			SetLut();
		}

		private void SetLut() {
			(filterName as AutoLocalizedText).text = Singleton<PhotoModeEffects>.Me.luts[currentLut] != null ? Singleton<PhotoModeEffects>.Me.luts[currentLut].name : "none";
			// Drops a zero after a space in the name, e.g. "Film 02" becomes "Film 2".
			filterName.text = filterName.text.Replace(" 0", " ");
			Singleton<PhotoModeEffects>.Me.SetLut(currentLut);
		}

		public void SetBlend(float f) {
			Singleton<PhotoModeEffects>.Me.SetLutBlend(f);
		}

		#endregion

		#region DepthOfView

		public void NextDof() {
			currentDofIndex += 1;
			if (currentDofIndex >= availableDofModes.Length) currentDofIndex = 0;
			SetDof();
		}


		public void PrevDof() {
			currentDofIndex -= 1;
			if (currentDofIndex < 0) currentDofIndex = availableDofModes.Length - 1;
			SetDof();
		}


		public void SetDof() {
			// The key comes from the lowercased enum name, e.g. OnClick gives "dofmode_onclick".
			dofModeName.text = Localization.Get("dofmode_" + CurrentDof.ToString().ToLower());
			Singleton<PhotoModeEffects>.Me.SetDof(CurrentDof);
		}


		public void SetDofDistance(float f) {
			Singleton<PhotoModeEffects>.Me.SetDofDistance(f);
		}


		public void SetDofRange(float f) {
			Singleton<PhotoModeEffects>.Me.SetDofRange(f);
		}


		public void SetDofRadius(float f) {
			Singleton<PhotoModeEffects>.Me.SetDofRadius(f);
		}
		#endregion
		
		public void SetCameraFov(float f) {
			Singleton<PhotoModeEffects>.Me.SetCameraFov(f);
		}

		public void SetCameraTilt(float f) {
			Singleton<PhotoModeEffects>.Me.SetCameraTilt(f);
		}

		public void SetLogoSize(float f) {
			foreach (LogoPositionData logoPositionData in availableLogoPositions)
			{
				// Example: base (200, 100) with f = 1.5 gives every anchor 300 by 150;
				// SetLogoPosition then copies the current anchor onto the logo.
				logoPositionData.PositionRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, logoBaseSize.x*f);
				logoPositionData.PositionRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, logoBaseSize.y*f);
			}
			
			SetLogoPosition();
		}
		
		#region Frames

		public void NextFrame() {
			currentFrame = (currentFrame + 1) % Singleton<PhotoModeEffects>.Me.FrameCount;
			SetFrame();
		}

		public void PrevFrame() {
			currentFrame = (currentFrame - 1 + Singleton<PhotoModeEffects>.Me.FrameCount) % Singleton<PhotoModeEffects>.Me.FrameCount;
			SetFrame();
		}

		private void SetFrame() {
			PhotomodeFrameData currentFrameData = Singleton<PhotoModeEffects>.Me.FrameDataCollection[currentFrame];
			if (currentFrameData != null) {
				frame.type = currentFrameData.ImageType;
				// The language-specific sprite is tried first, falling back to the base sprite.
				frame.sprite = currentFrameData.GetFrameForLangauge(Localization.language) ?? currentFrameData.BaseFrameSprite;
			}
			else
			{
				frame.sprite = null;
			}

			// The frame image is hidden whenever it has no sprite, and the label then reads
			// "none".
			frame.gameObject.SetActive(frame.sprite != null);

			frameName.text = currentFrameData != null && frame.sprite!=null ? Localization.Get(currentFrameData.FrameName) : Localization.Get("none");
		}

		#endregion
		#region Logo

		public void NextLogo() {
			currentLogo = (currentLogo + 1) % Singleton<PhotoModeEffects>.Me.LogoCount;
			SetLogo();
		}

		public void PrevLogo() {
			currentLogo = (currentLogo - 1 + Singleton<PhotoModeEffects>.Me.LogoCount) % Singleton<PhotoModeEffects>.Me.LogoCount;
			SetLogo();
		}

		public void NextLogoPosition() {
			currentLogoPositionIndex = (currentLogoPositionIndex + 1) % availableLogoPositions.Count;
			SetLogoPosition();
		}

		public void PrevLogoPosition() {
			currentLogoPositionIndex = (currentLogoPositionIndex - 1 + availableLogoPositions.Count) % availableLogoPositions.Count;
			SetLogoPosition();
		}

		private void SetLogo() {
			PhotomodeLogoData currentLogoData = Singleton<PhotoModeEffects>.Me.LogoDataCollection[currentLogo];
			if (currentLogoData != null)
			{
				logo.sprite = currentLogoData?.GetLogoForLangauge(Localization.language) ?? currentLogoData?.BaseLogoSprite;
			}
			else
			{
				logo.sprite = null;
			}
			logo.gameObject.SetActive(logo.sprite != null);
			logoName.text = currentLogoData != null && logo.sprite!=null? Localization.Get(currentLogoData.LogoName) : Localization.Get("none");
		}

		private void SetLogoPosition() {
			// The index stays inside availableLogoPositions because Next and Prev both wrap by its
			// Count, and reset sets it to 0.
			RectTransform tr = availableLogoPositions[currentLogoPositionIndex].PositionRectTransform;
			logo.rectTransform.anchoredPosition = tr.anchoredPosition;
			logo.rectTransform.sizeDelta = tr.sizeDelta;
			logoPositionLabel.text = Localization.Get(availableLogoPositions[currentLogoPositionIndex].PositionLocalizationKey);
		}
		#endregion

		protected override void Start() {
			base.Start();
			logoSize.onValueChanged.AddListener(SetLogoSize);
			// Opens the first category at start.
			ShowCategory(0);
		}

		protected override void Update() {
			if (Singleton<PhotoModeEffects>.Me.PhotoModeEnabled)
			{
				// Click-to-focus works only with category 1 open, DoF in OnClick mode and the
				// pointer not over UI. The raycast ignores triggers, and the hit point becomes the
				// focus point.
				if (Game.Input.LeftClick.GetButtonDown() && currentCategory == 1 &&
				    CurrentDof == PhotoModeEffects.DofMode.OnClick && !EventSystem.current.IsPointerOverGameObject()) {
					if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, Mathf.Infinity, Physics.DefaultRaycastLayers, QueryTriggerInteraction.Ignore)) {
						Singleton<PhotoModeEffects>.Me.SetDofPoint(hit.point);
					}
				}

				// Throw resets only while the panel is Active, but the screenshot input works
				// whenever photo mode is enabled.
				if (Active && Game.Input.Throw.GetButtonDown()) {
					ResetPhotoSettings();
				}
				
				if (Game.Input.SpecialAction.GetButtonDown()) {
					Singleton<PhotoModeEffects>.Me.MakeScreenshot();
				}
			}
		}

		public void ShowCategoryClamped(int id) {
			// Wraps rather than clamps: -1 opens the last category and Length opens the first.
			if (id < 0) id = parameterCategories.Length - 1;
			if (id > parameterCategories.Length - 1) id = 0;
			ShowCategory(id);
		}

		public void ShowCategory(int id) {
			EventSystem.current.SetSelectedGameObject(null);
			// An id past the end shows every category at once and records category 0, leaving tab
			// highlights and navigation unchanged.
			if (id >= parameterCategories.Length) 
			{
				foreach (GameObject parameter in parameterCategories)
				{
					parameter.SetActive(true);
				}

				currentCategory = 0;
				return;
			}
			
			// Assumes categoryChoiceButtons and parameterCategoriesStartObjects are at least as
			// long as parameterCategories.
			for (int i = 0 ; i < parameterCategories.Length ; i++) {
				parameterCategories[i].SetActive(i == id);
				categoryChoiceButtons[i].SetSelected(categoryChoiceButtons[i].PickedID == id);
				// Every tab's down link points to the chosen category's first control, so pressing
				// down from any tab enters the open category.
				categoryChoiceButtons[i].GetComponent<PhotoModeDPadNavigation>().down = parameterCategoriesStartObjects[id];
				if (i == id) {
					PhotoModeDPadNavigation.DehighlightNeighbors(parameterCategoriesStartObjects[i]);
					PhotoModeDPadNavigation.SetSelected(parameterCategoriesStartObjects[i]);
					parameterCategoriesStartObjects[i].SetHighlight(false);
				}
			}
			currentCategory = id;
		}

		public override void SetTutorialControlsScheme(PhotoModeControlsScheme scheme) {
			GUIPhotoModeTutorialLabelCategory[] categories = GetComponentsInChildren<GUIPhotoModeTutorialLabelCategory>(true);
			foreach (GUIPhotoModeTutorialLabelCategory category in categories) {
				// A label group stays visible if it lists the given scheme or the Common scheme.
				category.gameObject.SetActive(category.schemes.Contains(scheme) || category.schemes.Contains(PhotoModeControlsScheme.Common));
			}
		}

		public override void OnScreenshotTaken(Texture2D tex)
		{
			base.OnScreenshotTaken(tex);
		}

		public override void CancelScreenshotAction()
		{
			base.CancelScreenshotAction();
		}
	}
}
