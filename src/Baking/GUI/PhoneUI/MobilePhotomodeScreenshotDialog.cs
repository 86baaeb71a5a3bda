/*
 * Confirmation dialog for a taken photo: left click saves and right click closes. Save writes the
 * texture to disk under the manager's screenshot prefix and builds a picture record from the
 * selected cake and the current day. It adds the record to the photo data component, closes the
 * dialog and camera, and opens the Sweetgram upload view filled with that same record.
 */
using System.Collections.Generic;
using CS.Cakes;
using CS.GUI;
using DG.Tweening;
using static Game;
using UnityEngine;
using Baking.GUI.PhoneUI.Sweetgram;
using Newtonsoft.Json;
using Baking.PhotoOfTheDay;
using WIUtils;

namespace Baking.GUI.PhoneUI
{
    public class MobilePhotomodeScreenshotDialog : GUIPhotomodeScreenshotDialogBase
    {
        protected override void Update()
        {
            base.Update();
            if (Game.Input.LeftClick.GetButtonDown())
            {
                Save();
            }

            if (Game.Input.RightClick.GetButtonDown())
            {
                Hide();
            }
        }

        public override void Save()
        {
            string fileNamePrefix = PhotoOfTheDayManager.Me.CakesCookiesScreensPrefix;
            
            Cake currentCake = PhotoOfTheDayManager.Me.CurrentSelectedCake;

            // With no selected cake, nothing is written and the dialog stays open.
            if(currentCake == null)
            {
                return;
            }
            
            // Only the dictionary's keys are kept, as hashtag strings.
            List<string> topHashtags = new List<string>(currentCake.GetTopHashtags().Keys);
            lastSavedFilePath = PhotoModeEffects.SaveScreenshot(texture, fileNamePrefix);
                       
            // ReferenceToPicture drops the trailing ".png" length from the saved path, so
            // "shots/cake_3.png" becomes "shots/cake_3".
            var data = new PhotoOfTheDayDataComponent.PhotoOfTheDayPictureData()
            {
                ReferenceToPicture = lastSavedFilePath.Substring(0, lastSavedFilePath.Length - ".png".Length),
                Hashtags = new List<string>(topHashtags),
                Picture = texture,
                IsPhotoOfTheDay = false,
                PhotoOfTheDayCakeId = currentCake.GlobalId,
                DayNumber = Game.CurrentBakingGameService.BakingTime.CurrentDay
            };

            PhotoOfTheDayManager.Me.PhotoOfTheDayDataComponent.Add(data);

            // The dialog and camera close first, then the phone is forced open on the upload view,
            // which receives the same data object just stored.
            Hide();
            Game.KitchenServices.KitchenInput.PhotoCamera.CloseCamera();
            PhoneController.Me.ForceShowPhone();
            PhoneController.Me.ForceOpenApp<SweetgramApp, SweetgramUploadView>();
            PhoneController.Me.GetView<SweetgramUploadView>().UpdateData(data);
            Game.KitchenServices.KitchenInput.SetCursor(false);

        }
    }
}
