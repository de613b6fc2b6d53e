// Stand-in for the Google Play Games plug-in. The platform gets its client from
// PlayGamesClientFactory (src/GooglePlayGames/PlatformConfiguration.cs): in the editor a DummyClient
// that never signs in, on a device a NativeClient that signs the player in, keeps the scores and
// achievement progress reported to it and prints them when the leaderboard or achievements are shown.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using GooglePlayGames.OurUtils;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;

        static PlayGamesPlatform()
        {
            // Each Engine.Reset drops the platform instance and switches debug logging off in this
            // stub; the real plug-in has no such reset hook.
            Engine.Resetting += () => { instance = null; DebugLogEnabled = false; };
        }

        PlayGamesClientConfiguration configuration;
        IPlayGamesClient client;
        string defaultLeaderboard;
        readonly PlayGamesLocalUser user;

        PlayGamesPlatform(PlayGamesClientConfiguration configuration)
        {
            this.configuration = configuration;
            user = new PlayGamesLocalUser(this);
        }

        public static bool DebugLogEnabled { get; set; }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            if (instance == null) instance = new PlayGamesPlatform(configuration);
            else instance.configuration = configuration;
        }

        /// <summary>Makes the platform Social.Active.</summary>
        public static PlayGamesPlatform Activate()
        {
            if (instance == null) InitializeInstance(new PlayGamesClientConfiguration.Builder().Build());
            Social.Active = instance;
            return instance;
        }

        public void SetDefaultLeaderboardForUI(string leaderboardId)
        {
            defaultLeaderboard = leaderboardId;
        }

        public ILocalUser localUser => user;

        internal void Authenticate(Action<bool> callback)
        {
            if (client == null) client = PlayGamesClientFactory.GetPlatformPlayGamesClient(configuration);
            client.Authenticate(callback);
        }

        internal bool IsAuthenticated() => client != null && client.IsAuthenticated();

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (IsAuthenticated()) client.ReportProgress(achievementID, progress, callback);
            else callback(false);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (IsAuthenticated()) client.ReportScore(score, board, callback);
            else callback(false);
        }

        public void ShowAchievementsUI()
        {
            if (IsAuthenticated()) client.ShowAchievementsUI();
        }

        public void ShowLeaderboardUI()
        {
            if (IsAuthenticated()) client.ShowLeaderboardUI(defaultLeaderboard);
        }
    }

    public class PlayGamesLocalUser : ILocalUser
    {
        readonly PlayGamesPlatform platform;

        internal PlayGamesLocalUser(PlayGamesPlatform platform)
        {
            this.platform = platform;
        }

        public bool authenticated => platform.IsAuthenticated();

        public void Authenticate(Action<bool> callback) => platform.Authenticate(callback);
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }

    public interface IPlayGamesClient
    {
        void Authenticate(Action<bool> callback);
        bool IsAuthenticated();
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI(string board);
    }

    /// <summary>The editor's client: it never signs in.</summary>
    public class DummyClient : IPlayGamesClient
    {
        public void Authenticate(Action<bool> callback)
        {
            Logger.d("no sign-in in the editor");
            callback(false);
        }

        public bool IsAuthenticated() => false;
        public void ReportProgress(string achievementID, double progress, Action<bool> callback) => callback(false);
        public void ReportScore(long score, string board, Action<bool> callback) => callback(false);
        public void ShowAchievementsUI() { }
        public void ShowLeaderboardUI(string board) { }
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
}

namespace GooglePlayGames.OurUtils
{
    public static class Logger
    {
        /// <summary>Prints while debug logging is on.</summary>
        public static void d(string message)
        {
            if (PlayGamesPlatform.DebugLogEnabled) Engine.Event("play games: " + message);
        }
    }
}

namespace GooglePlayGames.Android
{
    /// <summary>The device's side of the client; the NativeClient is made with it.</summary>
    public class AndroidClient
    {
    }
}

namespace GooglePlayGames.Native
{
    public class NativeClient : IPlayGamesClient
    {
        readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        readonly Dictionary<string, double> progress = new Dictionary<string, double>();
        bool signedIn;

        public NativeClient(PlayGamesClientConfiguration configuration, global::GooglePlayGames.Android.AndroidClient androidClient)
        {
        }

        public void Authenticate(Action<bool> callback)
        {
            // Sign-in here always succeeds at once and passes true, whereas the real client can
            // fail or be cancelled and then passes false.
            if (!signedIn) Engine.Event("play games: signed in");
            signedIn = true;
            callback(true);
        }

        public bool IsAuthenticated() => signedIn;

        public void ReportProgress(string achievementID, double value, Action<bool> callback)
        {
            progress[achievementID] = Math.Max(value, progress.TryGetValue(achievementID, out double old) ? old : 0);
            callback(true);
        }

        /// <summary>A leaderboard keeps the best score.</summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            // Higher scores always win in this stub, and a missing board counts as 0, so a first
            // score of -5 is stored as 0. A real leaderboard can also be set to rank lower scores
            // first.
            scores[board] = Math.Max(score, scores.TryGetValue(board, out long old) ? old : 0);
            callback(true);
        }

        public void ShowAchievementsUI() =>
            Engine.Event("achievements: " + string.Join(", ", progress.Select(p => p.Key + " " + p.Value + "%")));

        public void ShowLeaderboardUI(string board) =>
            Engine.Event("leaderboard " + board + ": " + (scores.TryGetValue(board, out long best) ? best.ToString() : "no score"));
    }
}
