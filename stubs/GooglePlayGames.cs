// Stand-in for the Google Play Games sign-in and leaderboard service: sign-in succeeds, the
// leaderboard keeps the best reported score and prints "[leaderboard] ...".
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        private static PlayGamesPlatform _instance;

        private string _defaultLeaderboard;
        private long _best;

        public static bool DebugLogEnabled { get; set; }

        public ILocalUser localUser
        {
            get { return this; }
        }

        public bool authenticated { get; private set; }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            _instance = new PlayGamesPlatform();
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = _instance;
            return _instance;
        }

        public void SetDefaultLeaderboardForUI(string board)
        {
            _defaultLeaderboard = board;
        }

        /// <summary>
        /// In this stub, sign-in succeeds at once and calls back synchronously; the real platform
        /// signs in through Google Play services and can fail.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }

        /// <summary>
        /// Only the best score is kept, locally, and success is always reported.
        /// </summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            _best = Math.Max(_best, score);
            Console.WriteLine("[leaderboard] " + board + ": reported " + score + ", best " + _best);
            callback(true);
        }

        public void ShowLeaderboardUI()
        {
            Console.WriteLine("[leaderboard] " + _defaultLeaderboard + ": best " + _best);
        }
    }
}
