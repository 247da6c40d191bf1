// Stand-in for the Google Play Games plug-in. No Play Games service is reached: Activate makes it the
// active social platform, sign-in answers false (there is no account here), and score and
// achievement reports and the leaderboard and achievements screens are logged.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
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
        static readonly PlayGamesPlatform s_Instance = new PlayGamesPlatform();

        public static bool DebugLogEnabled;

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = s_Instance;
            return s_Instance;
        }

        public ILocalUser localUser { get { return this; } }
        public string userName { get { return string.Empty; } }
        public string id { get { return string.Empty; } }
        public bool underage { get { return false; } }

        public void Authenticate(Action<bool> callback)
        {
            Debug.Log("Play Games: sign-in failed, no account");
            callback(false);
        }

        // Not signed in, so nothing is saved and the callback hears false.
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("Play Games: score " + score + " reported to " + board);
            callback(false);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Debug.Log("Play Games: achievement " + achievementID + " at " + progress);
            callback(false);
        }

        public void ShowLeaderboardUI()
        {
            Debug.Log("Play Games: leaderboard shown");
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("Play Games: achievements shown");
        }
    }
}
