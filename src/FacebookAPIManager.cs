using Facebook.Unity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;
using SmartLocalization;
/// <summary>
/// Manages the Facebook API, connect/disconnect, infos and share
/// Doc: https://developers.facebook.com/docs/unity/reference/current/ShareDialog
/// </summary>
public class FacebookAPIManager : MonoBehaviour
{
    public string _fbuserid;
    public string _fbuserfirstname;
    public string _fbuseremail;
    public string _fbuserdeviceid;
    public Text userinfosLog;
    public static FacebookAPIManager fbapi;

    private const string TWITTER_ADDRESS = "http://twitter.com/intent/tweet";
    private const string TWEET_LANGUAGE = "en";

    ///<summary>
    /// Check that Facebook SDK is initialized, if not then initialize it
    ///</summary> 
    public void Awake()
    {
        // fbapi refers to whichever instance woke last; other scripts reach the manager through
        // it.
        fbapi = this;
        // FB.Init must run only once per app, so a later instance, such as after a scene reload,
        // only reports an app activation.
        if (!FB.IsInitialized)
        {
            // InitCallback fires when initialization completes; OnHideUnity fires whenever SDK
            // dialogs cover or uncover the game.
            FB.Init(InitCallback, OnHideUnity);
        }
        else
        {
            FB.ActivateApp();
        }
    }

    ///<summary>
    /// Manages connection as admin and all needed permissions
    /// Doc about permissions: https://developers.facebook.com/docs/facebook-login/permissions/v2.11
    ///</summary> 
    public void AskLoginFB()
    {
        // Email is a separate permission the user may decline; GetUserEmail copes with its
        // absence.
        var perms = new List<string>() { "public_profile", "email", "user_friends" };
        FB.LogInWithReadPermissions(perms, AuthCallback);
    }

    ///<summary>
    /// Manages retreival of user infos once connected as admin
    ///</summary> 
    public void AskUserInfos()
    {
        // Three separate Graph requests; their callbacks can arrive in any order, each refreshing
        // the shown text with whichever fields have arrived.
        AskUserFirstNameFB();
        AskUserEmailFB();
        AskUserIdFB();

        // Set at once, before any reply arrives, and never shown by ShowUserInfos.
        _fbuserdeviceid = SystemInfo.deviceUniqueIdentifier; //Get the device unique ID
    }

    /// <summary>
    /// Manages actual retreival of user ID once connected as admin
    /// </summary>
    public void AskUserIdFB()
    {
        if (FB.IsLoggedIn)
        {
            FB.API("/me?fields=id", HttpMethod.GET, GetUserId);
        }
        else
        {
            AskLoginFB();
        }
    }

    /// <summary>
    /// Manages actual retreival of user firstname once connected as admin
    /// </summary>
    public void AskUserFirstNameFB()
    {
        if (FB.IsLoggedIn)
        {
            FB.API("/me?fields=first_name", HttpMethod.GET, GetUserFirstname);
        }
        else
        {
            AskLoginFB();
        }
    }

    ///<summary>
    /// Manages actual retreival of user email once connected as admin
    ///</summary> 
    public void AskUserEmailFB()
    {
        if (FB.IsLoggedIn)
        {
            FB.API("/me?fields=email", HttpMethod.GET, GetUserEmail);
        }
        else
        {
            AskLoginFB();
        }
    }

    ///<summary>
    /// Manages logout
    ///</summary> 
    public void DisconnectUserFB()
    {
        FB.LogOut();
        // Only the shown text is cleared; the stored user fields keep their values.
        ClearLog();
    }

    ///<summary>
    /// Checks that Facebook SDK is initialized if not then initialize it
    ///</summary> 
    private void InitCallback()
    {
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    private void OnHideUnity(bool isGameShown)
    {
        // Gameplay driven by scaled time pauses while SDK UI hides the game; resuming forces the
        // scale back to 1, not to its earlier value.
        if (!isGameShown)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    ///<summary>
    /// Call back for connection
    ///</summary> 
    void AuthCallback(ILoginResult result)
    {
        // Login state is read from the SDK rather than from result, so cancelled and failed logins
        // both end in the else branch.
        if (FB.IsLoggedIn)
        {
            AccessToken aToken = AccessToken.CurrentAccessToken;
            AskUserInfos();
        }
        else
        {
            Debug.Log("User cancelled login");
        }
    }

    ///<summary>
    /// Call back for firstname
    ///</summary> 
    void GetUserFirstname(IResult result)
    {
        if (result.Error != null)
        {
            Debug.Log(result.Error);
        }
        else
        {
            // first_name is indexed directly, so a reply without that key throws instead of
            // leaving the field unchanged.
            _fbuserfirstname = result.ResultDictionary["first_name"].ToString();
            ShowUserInfos();
        }
    }

    ///<summary>
    /// Call back for email
    ///</summary> 
    void GetUserEmail(IResult result)
    {
        if (result.Error != null)
        {
            Debug.Log(result.Error);
        }
        else
        {
            // Email is missing when the permission is declined; the field then becomes empty and
            // the display still refreshes.
            _fbuseremail = result.ResultDictionary.ContainsKey("email") ? result.ResultDictionary["email"].ToString() : string.Empty;
            ShowUserInfos();
        }
    }

    ///<summary>
    /// Call back for id
    ///</summary> 
    void GetUserId(IResult result)
    {
        if (result.Error != null)
        {
            Debug.Log(result.Error);
        }
        else
        {
            // id is indexed directly, so a reply without that key throws instead of leaving the
            // field unchanged.
            _fbuserid = result.ResultDictionary["id"].ToString();
            ShowUserInfos();
        }
    }

    ///<summary>
    /// Posts a scharable link for Facebook
    ///</summary> 
    public static void PostFeedShare(string link, string title, string description, string image, FacebookDelegate<IShareResult> callback)
    {
        // Both link and image must be absolute URI strings; System.Uri throws on null or malformed
        // input before the SDK is called.
        FB.ShareLink(new System.Uri(link), title, description, new System.Uri(image), callback);
    }

    ///<summary>
    /// Call back for feedSharecallBack
    ///</summary> 
    private void FacebookShareCallback(IShareResult result)
    {
        // Cancellation counts as failure; any success, with or without a post id, updates the
        // Facebook achievement.
        if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
        {
            Debug.Log("ShareLink Error: " + result.Error);
        }
        else if (!String.IsNullOrEmpty(result.PostId))
        {
            // Print post identifier of the shared content
            Debug.Log(result.PostId);
            // Requires GooglePlayFonctionnalitesScript.gpf to be assigned before a share
            // completes.
            GooglePlayFonctionnalitesScript.gpf.UpdateFacebookAchievement();
        }
        else
        {
            // Share succeeded without postID
            Debug.Log("ShareLink success!");
            GooglePlayFonctionnalitesScript.gpf.UpdateFacebookAchievement();

        }
    }

    ///<summary>
    /// Call back for feedShareCallBack
    ///</summary> 
    private void FacebookAuthToShareProfilCallback(ILoginResult result)
    {
        if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
        {
            Debug.Log("Login before ShareLink Error: " + result.Error);
        }
        else
        {
            // Same share as ShareProfilFacebook, posted only after the login result succeeded.
            PostFeedShare("https://play.google.com/store/apps/details?id=com.jallaveldigital.tokaido",
                          LanguageManager.Instance.GetTextValue("SmartLocalization.Z.FacebookShareProfilPart1"),
                          LanguageManager.Instance.GetTextValue("SmartLocalization.Z.FacebookShareProfilPart3") + PlayerPrefs.GetString("PlayerName") +
                          LanguageManager.Instance.GetTextValue("SmartLocalization.Z.FacebookShareProfilPart4"),
                          "http://www.studio.example/apps/tkdigital/banner.png", FacebookShareCallback);
        }
    }


    private void FacebookAuthToShareScoreCallback(ILoginResult result)
    {
        if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
        {
            Debug.Log("Login before ShareLink Error: " + result.Error);
        }
        else
        {
            // Same share as ShareEndGameFacebook, posted only after the login result succeeded.
            PostFeedShare("https://play.google.com/store/apps/details?id=com.jallaveldigital.tokaido",
                          LanguageManager.Instance.GetTextValue("SmartLocalization.Z.FacebookShareEndGamePart1"),
                          LanguageManager.Instance.GetTextValue("SmartLocalization.Z.FacebookShareEndGamePart3") + PlayerPrefs.GetInt("ScoreCurrentGame") +
                          LanguageManager.Instance.GetTextValue("SmartLocalization.Z.FacebookShareEndGamePart4"),
                          "http://www.studio.example/apps/tkdigital/banner.png",
                          FacebookShareCallback
                         );

        }
    }

    ///<summary>
    /// Manages displaying the infos
    ///</summary> 
    private void ShowUserInfos()
    {
        userinfosLog.text = "User: " + _fbuserfirstname + " | " + _fbuserid + " | " + _fbuseremail;
    }

    ///<summary>
    /// Manages clearing of infos
    ///</summary> 
    private void ClearLog()
    {
        userinfosLog.text = string.Empty;
    }

    //Some tutorials used for link doc : https://developers.facebook.com/docs/unity/tutorial/share/feed/create

    /// <summary>
    /// Share profil to facebook
    /// </summary>
    public void ShareProfilFacebook()
    {
        // Part1 is the title; the description is Part3, the stored player name and Part4 joined
        // with no added spaces.
        PostFeedShare("https://play.google.com/store/apps/details?id=com.jallaveldigital.tokaido",
                          LanguageManager.Instance.GetTextValue("SmartLocalization.Z.FacebookShareProfilPart1"),
                          LanguageManager.Instance.GetTextValue("SmartLocalization.Z.FacebookShareProfilPart3") + PlayerPrefs.GetString("PlayerName") +
                          LanguageManager.Instance.GetTextValue("SmartLocalization.Z.FacebookShareProfilPart4"),
                          "http://www.studio.example/apps/tkdigital/banner.png", FacebookShareCallback);
    }

    /// <summary>
    /// Share profil to twitter
    /// </summary>
    public void ShareProfilTwitter()
    {
        string stringresult = LanguageManager.Instance.GetTextValue("SmartLocalization.Z.TwitterShareProfilAndroidPart1") + PlayerPrefs.GetString("PlayerName") + LanguageManager.Instance.GetTextValue("SmartLocalization.Z.TwitterShareProfilAndroidPart2");
        ShareToTwitter(stringresult);
    }

    /// <summary>
    /// Share Endgame to facebook
    /// </summary>
    public void ShareEndGameFacebook()
    {
        // The score comes from PlayerPrefs and reads as 0 when no game has stored it.
        PostFeedShare("https://play.google.com/store/apps/details?id=com.jallaveldigital.tokaido",
                          LanguageManager.Instance.GetTextValue("SmartLocalization.Z.FacebookShareEndGamePart1"),
                          LanguageManager.Instance.GetTextValue("SmartLocalization.Z.FacebookShareEndGamePart3") + PlayerPrefs.GetInt("ScoreCurrentGame") +
                          LanguageManager.Instance.GetTextValue("SmartLocalization.Z.FacebookShareEndGamePart4"),
                          "http://www.studio.example/apps/tkdigital/banner.png",
                          FacebookShareCallback
                         );
    }

    /// <summary>
    /// Share Endgame to twitter
    /// </summary>
    public void ShareEndGameTwitter()
    {
        string stringresult = LanguageManager.Instance.GetTextValue("SmartLocalization.Z.TwitterShareEndGameAndroidPart1") + PlayerPrefs.GetInt("ScoreCurrentGame") + LanguageManager.Instance.GetTextValue("SmartLocalization.Z.TwitterShareEndGameAndroidPart2");
        ShareToTwitter(stringresult);
    }
    
    
    private void ShareToTwitter(string textToDisplay)
    {
        // The text is URL-escaped so spaces and symbols survive in the query string.
        Application.OpenURL(TWITTER_ADDRESS +
                "?text=" + WWW.EscapeURL(textToDisplay) +
                "&amp;lang=" + WWW.EscapeURL(TWEET_LANGUAGE));
        // The achievement updates as soon as the browser is asked to open, whether or not a tweet
        // is posted.
        GooglePlayFonctionnalitesScript.gpf.UpdateTwitterAchievement();
    }
}
