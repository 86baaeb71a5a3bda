// Stand-in for the Twitter web service and the game's Twitter client library (not available here, and no
// network): an in-memory service that signs a player in with a PIN (OAuth 1.0a "out of band") and takes
// posts of text with an image, answering a frame later as a web request would.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Twitter;

public class RequestTokenResponse
{
    public string Token;
    public string TokenSecret;
}

public class AccessTokenResponse
{
    public string Token;
    public string TokenSecret;
    public string UserId;
    public string ScreenName;
}

public delegate void RequestTokenCallback(bool success, RequestTokenResponse response);
public delegate void AccessTokenCallback(bool success, AccessTokenResponse response);
public delegate void PostTweetCallback(bool success);

public static class API
{
    public const int MaxTweetLength = 280;
    const string AuthorizeUrl = "https://api.twitter.com/oauth/authorize?oauth_token=";

    // request token -> (consumer key, PIN the authorization page shows); access token -> its response and app.
    static readonly Dictionary<string, (string consumerKey, string pin)> s_RequestTokens = new Dictionary<string, (string, string)>();
    static readonly Dictionary<string, (string consumerKey, AccessTokenResponse response)> s_AccessTokens = new Dictionary<string, (string, AccessTokenResponse)>();
    static readonly System.Random s_Random = new System.Random();

    // Host side: the PIN on the last authorization page opened, as the player reads it in the browser.
    public static string ShownPin { get; private set; }

    // Host side: what the service has published, newest last.
    public static List<(string screenName, string text, byte[] image)> Posts { get; } = new List<(string, string, byte[])>();

    static string NewToken() => Guid.NewGuid().ToString("N");

    static bool AppKnown(string consumerKey, string consumerSecret) => !string.IsNullOrEmpty(consumerKey) && !string.IsNullOrEmpty(consumerSecret);

    public static IEnumerator GetRequestToken(string consumerKey, string consumerSecret, RequestTokenCallback callback)
    {
        yield return null;
        if (!AppKnown(consumerKey, consumerSecret))
        {
            callback(false, null);
            yield break;
        }

        var response = new RequestTokenResponse { Token = NewToken(), TokenSecret = NewToken() };
        s_RequestTokens[response.Token] = (consumerKey, s_Random.Next(0, 10000000).ToString("D7"));
        callback(true, response);
    }

    public static void OpenAuthorizationPage(string requestToken)
    {
        ShownPin = requestToken != null && s_RequestTokens.TryGetValue(requestToken, out var pending) ? pending.pin : null;
        Application.OpenURL(AuthorizeUrl + requestToken);
    }

    /// <summary>Trades an authorized request token and its PIN for an access token; a request token is good once.</summary>
    public static IEnumerator GetAccessToken(string consumerKey, string consumerSecret, string requestToken, string pin, AccessTokenCallback callback)
    {
        yield return null;
        if (!AppKnown(consumerKey, consumerSecret) || requestToken == null || !s_RequestTokens.TryGetValue(requestToken, out var pending)
            || pending.consumerKey != consumerKey || pending.pin != pin?.Trim())
        {
            callback(false, null);
            yield break;
        }

        s_RequestTokens.Remove(requestToken);
        var response = new AccessTokenResponse { Token = NewToken(), TokenSecret = NewToken(), UserId = "1", ScreenName = "player" };
        s_AccessTokens[response.Token] = (consumerKey, response);
        callback(true, response);
    }

    public static IEnumerator PostTweet(string text, Texture2D image, string consumerKey, string consumerSecret, AccessTokenResponse response, PostTweetCallback callback)
    {
        yield return null;
        bool authorized = AppKnown(consumerKey, consumerSecret) && response?.Token != null && s_AccessTokens.TryGetValue(response.Token, out var issued)
            && issued.consumerKey == consumerKey && issued.response.TokenSecret == response.TokenSecret;
        text = text ?? "";
        if (!authorized || text.Length > MaxTweetLength || (text.Trim().Length == 0 && image == null))
        {
            callback(false);
            yield break;
        }

        Posts.Add((s_AccessTokens[response.Token].response.ScreenName, text, image != null ? image.EncodeToPNG() : null));
        callback(true);
    }
}
