/*
 * Shows the chosen tutorial's picture and text and scrolls its text area. ShowTutorial stores the
 * data, fills the label with the localized message run through
 * LocalizationHelpers.GetTextFilledWithSprites, and loads the sprite from AttachedImage.
 */
using UnityEngine;
using UnityEngine.UI;
using Shelter.GUI;
using Shelter.Tutorial;

namespace Shelter.GUI.Handbook
{
    public class GUIHandbookTutorialPresentation : MonoBehaviour
    {
        [SerializeField] private float scrollSpeed = 10f;

        [SerializeField] private Image tutorialIconImage = null;
        [SerializeField] private AutoLocalizedTextMeshProUGUI tutorialDescriptionLabel = null;
        [SerializeField] private ScrollRect gridScrollRect = null;

        public ShelterTutorialConfigurationData DisplayingTutorialData { get; private set; }

        public void ShowTutorial(ShelterTutorialConfigurationData tutorialConfigurationData)
        {
            DisplayingTutorialData = tutorialConfigurationData;

            tutorialDescriptionLabel.text = LocalizationHelpers.GetTextFilledWithSprites(Localization.Get(tutorialConfigurationData.TutorialMsgLocalizationID));
            tutorialIconImage.sprite = tutorialConfigurationData.AttachedImage.LoadAsset<Sprite>();
        }

        protected virtual void Update()
        {
            // Scrolling is skipped in any frame where the scroll rect or its vertical scrollbar is
            // missing; otherwise FakeCanvasPointer moves the scrollbar at scrollSpeed every frame.
            if (LanleTix.Extensions.IsNull(gridScrollRect) || LanleTix.Extensions.IsNull(gridScrollRect.verticalScrollbar))
            {
                return;
            }

            FakeCanvasPointer.ControlVerticalScroll(gridScrollRect.verticalScrollbar, scrollSpeed);
        }
    }
}
