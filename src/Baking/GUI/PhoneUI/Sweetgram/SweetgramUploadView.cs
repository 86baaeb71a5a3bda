/*
 * Sweetgram's upload view: the photo just taken with its hashtags, and the button that publishes
 * it as the bakery's photo of the day.
 */
using Baking.PhotoOfTheDay;
using UnityEngine;
using UnityEngine.UI;
using WIUtils;

namespace Baking.GUI.PhoneUI.Sweetgram
{
    public class SweetgramUploadView : MobileAppView
    {
        [SerializeField] private Image picture;
        [SerializeField] private Text hashtags;
        [SerializeField] private Button publishButton;

        private PhotoOfTheDayDataComponent.PhotoOfTheDayPictureData data;

        protected override void InitView()
        {
            publishButton.onClick.AddListener(Publish);
        }

        public void UpdateData(PhotoOfTheDayDataComponent.PhotoOfTheDayPictureData pictureData)
        {
            data = pictureData;
            picture.sprite = pictureData.Picture.ToSprite();
            hashtags.text = string.Join(" ", pictureData.Hashtags);
        }

        private void Publish()
        {
            PhotoOfTheDayManager.Me.PhotoOfTheDayDataComponent.SetPhotoOfTheDay(data.ReferenceToPicture);
        }
    }
}
