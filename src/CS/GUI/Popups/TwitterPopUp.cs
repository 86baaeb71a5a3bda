/*
 * Signs the player in to Twitter with a PIN. OpenBrowsePopUp tells the player the browser will
 * show a PIN; accepting asks the service for a sign-in token, opens its authorization page and
 * asks for the PIN there shown. OpenPin asks for the PIN (first fetching a new sign-in token when
 * the last one was used up) and shows a wait message while the service checks it. The outcome goes
 * to TokenSuccessResultAction, with the account kept in twitterData, or to
 * TokenFailedResultAction.
 */
using System;
using Twitter;
using UnityEngine;

namespace CS.GUI.Popups
{
    public class TwitterPopUp : MonoBehaviour
    {
        [SerializeField] protected TwitterData twitterData = new TwitterData();

        protected Action TokenSuccessResultAction;
        protected Action TokenFailedResultAction;

        private RequestTokenResponse requestToken;

        protected void OpenBrowsePopUp(GUITextInputPopup pinPopup, GUIPopup messagePopup)
        {
            messagePopup.Show("", Localization.Get("twitter_authorize_desc"), Localization.Get("twitter_open_browser"), "",
                () => OpenPin(pinPopup, messagePopup));
        }

        protected void OpenPin(GUITextInputPopup pinPopup, GUIPopup messagePopup)
        {
            if (requestToken == null)
            {
                StartCoroutine(API.GetRequestToken(twitterData.CONSUMER_KEY, twitterData.CONSUMER_SECRET, (success, response) =>
                {
                    if (!success)
                    {
                        TokenFailedResultAction?.Invoke();
                        return;
                    }

                    requestToken = response;
                    API.OpenAuthorizationPage(requestToken.Token);
                    ShowPinInput(pinPopup, messagePopup);
                }));
                return;
            }

            ShowPinInput(pinPopup, messagePopup);
        }

        private void ShowPinInput(GUITextInputPopup pinPopup, GUIPopup messagePopup)
        {
            pinPopup.Show("", Localization.Get("twitter_enter_pin"), "", "", pin =>
            {
                messagePopup.Show("", Localization.Get("twitter_wait_for_pin"), "", "", null, null, true, true, false, false);
                StartCoroutine(API.GetAccessToken(twitterData.CONSUMER_KEY, twitterData.CONSUMER_SECRET, requestToken?.Token, pin, (success, response) =>
                {
                    messagePopup.Hide();
                    if (success)
                    {
                        requestToken = null;
                        twitterData.SetUserData(response);
                        TokenSuccessResultAction?.Invoke();
                    }
                    else
                    {
                        TokenFailedResultAction?.Invoke();
                    }
                }));
            });
        }
    }
}
