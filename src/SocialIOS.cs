#if UNITY_IOS
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

/// <summary>
/// Game Center handler; Game Center is Social's own platform on iOS, so it needs no initialization.
/// </summary>
public class SocialIOS : SocialBase
{
    public override void InitializeSocial()
    {
    }

    public override void LoginSocial()
    {
        Social.localUser.Authenticate((success) =>
        {
            Debug.Log(success ? "Login Success" : "Login failed");
        });
    }

    public override void PostScoreToLeaderboard(int _score, string _leaderboardId, string _tag = "")
    {
        Social.ReportScore(_score, _leaderboardId, (success) =>
        {
            Debug.Log(success ? "Post score Success" : "Post score failed");
        });
    }

    public override void ShowLeaderboard(string _leaderboardId)
    {
        GameCenterPlatform.ShowLeaderboardUI(_leaderboardId, TimeScope.AllTime);
    }
}
#endif
