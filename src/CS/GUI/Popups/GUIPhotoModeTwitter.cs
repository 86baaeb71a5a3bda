/*
 * Lets a player post the current photo-mode screenshot to Twitter from a button. If account data
 * is already present, TwitterAccountButton goes straight to a composer showing the screenshot.
 * Otherwise it sets the token callbacks and hands the text and message popups to OpenBrowsePopUp,
 * which starts the sign-in flow. Sending shows a wait message with no buttons and runs PostTweet
 * as a coroutine with the text and the screenshot texture. The coroutine's callback hides that
 * message, reports the outcome to twitterData and shows either a success notice or an offer to
 * re-enter the PIN.
 */
using CS.Settings.INI;
using DarkTonic.MasterAudio;
using DG.Tweening;
using Rewired;
using Steamworks;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

namespace CS.GUI.Popups
{
    public class GUIPhotoModeTwitter : TwitterPopUp
    {
        [SerializeField] private GUIPopup defaultPopUp;
        [SerializeField] private GUITextInputPopup textInputPopup;
        [SerializeField] private GUITextInputWithImagePopup textInputWithImagePopup;
        [SerializeField] private GUIPhotoModeScreenshotDialog PhotoModeScreenshotDialog;

        public void TwitterAccountButton()
        {
            if (twitterData.UserDataIsNotNull())
            {
                SendTweetPopUp(this.textInputWithImagePopup);
            }
            else
            {
                // The callbacks are set only on this path, before the sign-in popups open, so they
                // are in place when the token result arrives.
                TokenSuccessResultAction = TokenResultSuccessed;
                TokenFailedResultAction = FailedTokenResult;
                OpenBrowsePopUp(textInputPopup,defaultPopUp);
            }
        }

        private void TokenResultSuccessed()
        {
            // Opens the same composer as SendTweetPopUp, with the localized default message as its
            // starting text; SendTweet receives the text the player confirms.
            textInputWithImagePopup.Show(PhotoModeScreenshotDialog.Image.sprite, "", Localization.Get("twitter_send_tweet_desc"), Localization.Get("twitter_public_tweet"), "", SendTweet, null, true, true, Localization.Get("twitter_default_msg"));
        }

        private void FailedTokenResult()
        {
            // A wrong PIN gives one retry button, which reopens PIN entry with the same two
            // popups.
            defaultPopUp.Show(
                "", Localization.Get("twitter_invalid_pin"),
                Localization.Get("twitter_retry_button"), "",
                () => OpenPin(textInputPopup,defaultPopUp));
        }

        private void SendTweetPopUp(GUITextInputWithImagePopup TextInputWithImagePopup)
        {
            TextInputWithImagePopup.Show(PhotoModeScreenshotDialog.Image.sprite, "", Localization.Get("twitter_send_tweet_desc"), Localization.Get("twitter_public_tweet"), "", SendTweet, null, true, true, Localization.Get("twitter_default_msg"));
        }

        private void SendTweet(string text)
        {
            // Empty button labels and null actions leave this as a plain wait message until the
            // post callback hides it.
            defaultPopUp.Show("",
                Localization.Get("twitter_wait_for_send"), "", "", null, null, true, true, false, false);
            StartCoroutine(Twitter.API.PostTweet(text, PhotoModeScreenshotDialog.Image.sprite.texture,
                twitterData.CONSUMER_KEY, twitterData.CONSUMER_SECRET, twitterData.m_AccessTokenResponse,
                delegate(bool succes)
                {
                    // The wait popup is hidden first because the result message below is shown on
                    // the same defaultPopUp.
                    defaultPopUp.Hide();
                    twitterData.OnPostTweet(succes);
                    SendTweetResult(succes);
                }));
        }

        private void SendTweetResult(bool succes)
        {
            if (succes)
            {
                defaultPopUp.Show("", Localization.Get("twitter_send_tweet_succes"), Localization.Get("finalwindow_ok"), "", null, null, true, true, false, true);
                // Only a successful post clears PhotoModeEffects' WaitingForScreenshotAction; a
                // failure leaves it as it was.
                LanleTix.Singleton<PhotoModeEffects>.Me.WaitingForScreenshotAction = false;
            }
            else
            {
                // On failure, Yes reopens PIN entry and No has no action.
                defaultPopUp.Show("", Localization.Get("twitter_send_tweet_fail"), Localization.Get("menu_yes"), Localization.Get("menu_no"), () => OpenPin(textInputPopup,defaultPopUp));
            }
        }

        public bool AnyPopupIsActive()
        {
            return textInputPopup.isActiveAndEnabled || textInputWithImagePopup.isActiveAndEnabled || defaultPopUp.isActiveAndEnabled;
        }
    }
}
