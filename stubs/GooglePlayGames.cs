// Stand-in for the Google Play Games plug-in (GooglePlayGames, GooglePlayGames.BasicApi): no sign-in service
// runs here. Authenticate signs the local user in; the best score per leaderboard is kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static bool DebugLogEnabled;
        public static PlayGamesPlatform Instance { get; private set; }
        private readonly Dictionary<string, long> best = new Dictionary<string, long>();

        public ILocalUser localUser { get { return this; } }
        public bool authenticated { get; private set; }

        public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration)
        {
            Instance = new PlayGamesPlatform();
        }

        public static void Activate()
        {
            Social.Active = Instance;
        }

        internal static void Reset()
        {
            Instance = null;
        }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (authenticated && (!best.ContainsKey(board) || best[board] < score))
                best[board] = score;
            callback(authenticated);
        }

        public void ShowLeaderboardUI(string board)
        {
            Debug.Log("[leaderboard " + board + "] best: " + (best.TryGetValue(board, out long score) ? score.ToString() : "none"));
        }
    }
}
