/*
 * Contract for a platform social service. SocialManager initializes it before logging in.
 */
using UnityEngine;

public abstract class SocialBase
{
    public abstract void InitializeSocial();

    public abstract void LoginSocial();

    public abstract void PostScoreToLeaderboard(int _score, string _leaderboardId, string _tag = "");

    public abstract void ShowLeaderboard(string _leaderboardId);
}
