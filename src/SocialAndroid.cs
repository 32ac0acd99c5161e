/*
 * Google Play Games implementation of SocialBase. InitializeSocial activates the platform so
 * Unity's Social API routes to Play Games. Login and score reporting go through Social and only
 * log their outcome. The leaderboard UI opens through PlayGamesPlatform.Instance.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;

public class SocialAndroid : SocialBase
{

    IAchievement[] achievementList;


    public override void InitializeSocial()
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
           .Build();

        // recommended for debugging:
        PlayGamesPlatform.DebugLogEnabled = true;

        // Activate the Google Play Games platform
        PlayGamesPlatform.InitializeInstance(config);
        // After Activate, Social.localUser and Social.ReportScore use Play Games, so this must run
        // before LoginSocial.
        PlayGamesPlatform.Activate();
    }

    static Action<bool> authenticateCallback;

    static Action<bool> reportScoreCallback;

    public override void LoginSocial()
    {
        // The result is only logged, and nothing is stored or retried on failure.
        Social.localUser.Authenticate((success) =>
        {
            if (success)
            {
                Debug.Log("Login Success");
            }
            else
            {
                Debug.Log("Login failed");
            }
        });
    }

    public override void PostScoreToLeaderboard(int _score, string _leaderboardId, string _tag = "")
    {
        // The score is sent to the given leaderboard id, and a failed report is only logged.
        Social.ReportScore(_score, _leaderboardId, (success) =>
        {
            if (success)
            {
                Debug.Log("Post score Success");
            }
            else
            {
                Debug.Log("Post score failed");
            }
        });
    }

    public override void ShowLeaderboard(string _leaderboardId)
    {
        Debug.Log("Before show");
        PlayGamesPlatform.Instance.ShowLeaderboardUI(_leaderboardId);
        Debug.Log("AfterShow");
    }
}
