// Stand-in for the Google Play Games plugin and Unity's Social API: a sign-in and leaderboard service, not rebuilt.
// Sign-in succeeds unless the environment variable SOCIAL_SIGNED_OUT is 1 (then it fails and stays signed out).
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            /// <summary>
            /// Options are ignored; Build gives an empty configuration.
            /// </summary>
            public Builder EnableSavedGames() { return this; }
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; private set; }

        public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration config)
        {
            Instance = new PlayGamesPlatform();
        }

        /// <summary>
        /// Unlike the plugin, which makes itself Social.Active, this only logs.
        /// </summary>
        public static void Activate()
        {
            UnityEngine.Debug.Log("[social] activated");
        }

        /// <summary>
        /// Logs the board's kept scores instead of opening the plugin's leaderboard screen.
        /// </summary>
        public void ShowLeaderboardUI(string board)
        {
            List<long> scores = UnityEngine.Social.Scores(board);
            UnityEngine.Debug.Log("[social] leaderboard " + board + ": " + (scores.Count == 0 ? "no scores" : string.Join(", ", scores)));
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = Environment.GetEnvironmentVariable("SOCIAL_SIGNED_OUT") != "1";
                Debug.Log(authenticated ? "[social] signed in" : "[social] sign-in failed: signed out");
                callback(authenticated);
            }
        }

        static readonly LocalUser user = new LocalUser();
        static readonly Dictionary<string, List<long>> boards = new Dictionary<string, List<long>>();

        public static ILocalUser localUser { get { return user; } }

        /// <summary>
        /// Boards live only in memory, unlike the real service's.
        /// </summary>
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!user.authenticated)
            {
                Debug.Log("[social] score " + score + " not sent: signed out");
                callback(false);
                return;
            }
            Scores(board).Add(score);
            Debug.Log("[social] score " + score + " -> " + board);
            callback(true);
        }

        // The scores kept for a board, in the order they were reported.
        internal static List<long> Scores(string board)
        {
            if (!boards.ContainsKey(board))
                boards[board] = new List<long>();
            return boards[board];
        }
    }
}
