/*
 * The game's Twitter account data: the app's keys and the player's access token, which is kept in
 * the player's preferences so later posts need no new sign-in. A failed post drops the token, so
 * the next post asks for a PIN again.
 */
using System;
using Twitter;
using UnityEngine;

namespace CS.GUI.Popups
{
    [Serializable]
    public class TwitterData
    {
        private const string TokenKey = "TwitterUserToken";
        private const string TokenSecretKey = "TwitterUserTokenSecret";
        private const string UserIdKey = "TwitterUserID";
        private const string ScreenNameKey = "TwitterUserScreenName";

        public string CONSUMER_KEY;
        public string CONSUMER_SECRET;

        public AccessTokenResponse m_AccessTokenResponse;

        public bool UserDataIsNotNull()
        {
            if (m_AccessTokenResponse == null && PlayerPrefs.HasKey(TokenKey))
            {
                m_AccessTokenResponse = new AccessTokenResponse
                {
                    Token = PlayerPrefs.GetString(TokenKey),
                    TokenSecret = PlayerPrefs.GetString(TokenSecretKey),
                    UserId = PlayerPrefs.GetString(UserIdKey),
                    ScreenName = PlayerPrefs.GetString(ScreenNameKey)
                };
            }

            return !string.IsNullOrEmpty(m_AccessTokenResponse?.Token);
        }

        public void SetUserData(AccessTokenResponse response)
        {
            m_AccessTokenResponse = response;
            PlayerPrefs.SetString(TokenKey, response.Token);
            PlayerPrefs.SetString(TokenSecretKey, response.TokenSecret);
            PlayerPrefs.SetString(UserIdKey, response.UserId);
            PlayerPrefs.SetString(ScreenNameKey, response.ScreenName);
            PlayerPrefs.Save();
        }

        public void OnPostTweet(bool success)
        {
            if (success)
            {
                return;
            }

            m_AccessTokenResponse = null;
            PlayerPrefs.DeleteKey(TokenKey);
            PlayerPrefs.DeleteKey(TokenSecretKey);
            PlayerPrefs.DeleteKey(UserIdKey);
            PlayerPrefs.DeleteKey(ScreenNameKey);
        }
    }
}
