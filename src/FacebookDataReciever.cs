/*
 * Sends Graph API requests through FB.API and decodes the replies into static state that all
 * instances share. Request picks the callback by TypeOFRequest. GetScore stores the player's own
 * score in scoreFb. OnLeaderboardComplete rebuilds parallel lists of names, scores, ids and avatar
 * slots. LoginSuccess and GetLeaderBoard start these requests, and the leaderboard lists stay null
 * until the first successful leaderboard reply.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Prime31;
using Facebook;
public class FacebookDataReciever : IPullFacebookData
{
    public const string FB_APP_ID = "[fb_id]";

    public interface IFbDatasend
    {

        bool IsSessionValid();
        bool IsPermissionToPost(string[] permission);
        void Request(string query, int b);
        void OnPostGraphComplete(string error, object result);
        void RequestPermissionToPost(string req, long score);

    }





    private static string _currentId;
    public string myname;
    public string myscore;
    private TypeOFRequest typeofrequest;

    //Others
    private static List<string> _userListNames;
    private static List<long> _userListScores;
    public static List<Texture2D> userListAvatars;
    public static List<string> userId;
    public static string scoreFb;

    public enum TypeOFRequest
    {
        MYSCORE,
        LEADERBOARD
    }

    public static string currentId
    {
        get { return _currentId; }
    }

    public static List<string> userListNames
    {
        get { return _userListNames; }
    }

    public static List<long> userListScores
    {
        get { return _userListScores; }
    }



    public bool IsSessionValid()
    {
        return FB.IsLoggedIn;
    }

    public bool IsPermission(string[] permission)
    {
        return true;
    }



    public void Request(string query, TypeOFRequest type)
    {
        switch (type)
        {
            case TypeOFRequest.MYSCORE:

                FB.API(query, Facebook.HttpMethod.GET, GetScore);

                break;
            case TypeOFRequest.LEADERBOARD:
                FB.API(query, Facebook.HttpMethod.GET, OnLeaderboardComplete);
                break;
        }

    }

    public void LoginSuccess()
    {
        Request("me/scores", TypeOFRequest.MYSCORE);
    }

    public void ReauthSuccess()
    {
    }


    public void GetScore(FBResult result)
    {

        // Reset first, so an error or an empty data array leaves "0".
        scoreFb = "0";
        if (result.Error != null)
        {



            return;
        }
        Hashtable hash = MiniJSON.jsonDecode(result.Text) as Hashtable;
        ArrayList arr = hash["data"] as ArrayList;
        if (arr == null || arr.Count == 0)
        {
            return;
        }
        // Only the first entry is read; for example, {"data":[{"score":120}]} gives "120".
        Hashtable hash2 = arr[0] as Hashtable;
        scoreFb = hash2["score"].ToString();


    }


    public void GetLeaderBoard(string fbappid)
    {
        // For example, app id "123" gives the path "/123/scores".
        Request("/" + fbappid + "/scores", TypeOFRequest.LEADERBOARD);


    }



    private void OnLeaderboardComplete(FBResult result)
    {
        if (result.Error != null)
        {

            return;
        }
        var dict = SimpleJson.decode<Dictionary<string, object>>(result.Text);
        List<object> scorePage = dict["data"] as List<object>;
        // The lists are replaced only after an error-free reply, so a failed request keeps the
        // previous leaderboard.
        userListAvatars = new List<Texture2D>();
        _userListNames = new List<string>();
        userId = new List<string>();
        _userListScores = new List<long>();

        for (int i = 0; i < scorePage.Count; i++)
        {

            var entry = scorePage[i] as Dictionary<string, object>;
            var user = entry["user"] as Dictionary<string, object>;
            // Unboxing needs the decoded score to be a boxed long; any other numeric type throws.
            var score = (long)entry["score"];

            var id = user["id"] as string;
            var name = user["name"] as string;
            _userListNames.Add(name);
            _userListScores.Add(score);
            // A null placeholder keeps the avatar list aligned by index with the names, scores and
            // ids.
            userListAvatars.Add(null);
            userId.Add(id);

        }
    }






}
