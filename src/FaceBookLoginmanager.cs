/*
 * Wraps Facebook SDK startup, login and logout, then fills the static FacebookUsername and emailId
 * from the player's profile. Login goes through FB.Login to LoginCallback, which calls
 * GetUserName; its FB.API request answers in GetCall, which parses the JSON. When no message post
 * was asked for, LoginCallback also updates several PlayerPrefs flags. It asks the injected
 * IPullFacebookData for the player's scores when the Facebook account differs from the one stored
 * last. Init is the entry point that calls FB.Init.
 */
using System.Collections;
using System;
using UnityEngine;

public class FaceBookLoginmanager
{

    public static string FacebookUsername;
    public static String emailId;

    IPullFacebookData mypulldata;
    private bool isMessagePost;
    private string msgpost;
    private bool isInit = false;
    public FaceBookLoginmanager()
    {
        isMessagePost = false;
        msgpost = string.Empty;
    }

    public FaceBookLoginmanager(bool postMessage)
    {
        isMessagePost = postMessage;
        msgpost = string.Empty;
    }


    public FaceBookLoginmanager(bool postMessage, string message)
    {
        isMessagePost = postMessage;
        msgpost = message;
    }

    /// <summary>
    /// Only this constructor supplies the score requester used in LoginCallback; msgpost is left
    /// null here.
    /// </summary>
    public FaceBookLoginmanager(IPullFacebookData newmypulldata)
    {
        mypulldata = newmypulldata;
        isMessagePost = false;
    }




    void CallFBInit()
    {
        FB.Init(OnInitComplete, OnHideUnity);
    }

    void OnInitComplete()
    {
        isInit = true;
    }

    void OnHideUnity(bool isGameShown)
    {
    }



    private void CallFBLogin()
    {
        FB.Login("email,publish_actions", LoginCallback);
    }

    private void CallFBLoginWithCustomPermission(string permission)
    {
        FB.Login("email,publish_actions,user_games_activity", LoginCallback);
    }

    /// <summary>
    /// Clears scoreFb and the user name before checking the result, so an error or a cancelled
    /// login leaves them reset.
    /// </summary>
    void LoginCallback(FBResult result)
    {
        FacebookDataReciever.scoreFb = "0";
        FacebookUsername = String.Empty;

        string LoginMessage = string.Empty;

        if (result.Error != null)
        {
            LoginMessage = "Error Response:\n" + result.Error;
            return;
        }

        else if (!FB.IsLoggedIn)
        {
            LoginMessage = "Login cancelled by Player";
        }
        else
        {

            // Both branches request the profile; only the second changes preferences and can
            // request scores.
            if (isMessagePost)
            {
                GetUserName();
            }
            else
            {
                GetUserName();
                // The three save-data popup flags are reset only while ServerLoginCredit reads
                // "yes". The flag is then set to "no", so later logins skip the reset until it is
                // set to "yes" again.
                if (PlayerPrefs.GetString("ServerLoginCredit") == "yes")
                {
                    PlayerPrefs.SetInt("W_isShowGameSaveDataPopup", 0);

                    PlayerPrefs.SetInt("isShowGameSaveDataPopup", 0);
                    PlayerPrefs.SetInt("FistSaveData", 0);
                }

                PlayerPrefs.SetString("CheckFirstTimeForUser", "no");
                PlayerPrefs.SetString("ServerLoginCredit", "no");

                try
                {
                    // The new id is stored before the request, so logging in again with the same
                    // account skips the score fetch. The catch absorbs any exception here,
                    // including one raised when no requester was given to the constructor.
                    if (PlayerPrefs.GetInt("isLoginAsFacebookUser") == 1 && FB.UserId != PlayerPrefs.GetString("PrevLoginFbID"))
                    {
                        PlayerPrefs.SetString("PrevLoginFbID", FB.UserId);

                        mypulldata.Request("me/scores", FacebookDataReciever.TypeOFRequest.MYSCORE);
                    }
                }
                catch (Exception ex)
                {

                }
            }
        }

    }

    void CallFBLogout()
    {
        FB.Logout();
    }


    public void Login()
    {
        CallFBLoginWithCustomPermission(null);
    }

    public void Logout()
    {
        CallFBLogout();
    }

    public void Init()
    {
        CallFBInit();
    }



    /// <summary>
    /// Asynchronous; the profile arrives later in GetCall.
    /// </summary>
    public void GetUserName()
    {
        FB.API("me", Facebook.HttpMethod.GET, GetCall);
    }

    public void GetCall(FBResult result)
    {
        try
        {
            // If the text is not a JSON object, hash is null and indexing throws. The outer catch
            // then sets the name to "Guest" and leaves emailId unchanged.
            Hashtable hash = MiniJSON.jsonDecode(result.Text) as Hashtable;
            FacebookUsername = (string)hash["name"];
            try
            {
                // A missing e-mail field, or a non-string one through the catch, is recorded as
                // "noPermission", both in memory and in preferences.
                emailId = (string)hash["email"] ?? "noPermission";
                PlayerPrefs.SetString("fbemailId", emailId);
            }
            catch (Exception ex)
            {
                emailId = "noPermission";
                PlayerPrefs.SetString("fbemailId", emailId);

            }

        }

        catch (Exception ex)
        {
            FacebookUsername = "Guest";
        }


    }
}
