// Stand-in for Unity's social platform (UnityEngine.Social, UnityEngine.SocialPlatforms ISocialPlatform/ILocalUser) and
// the iOS and Game Center namespaces the scripts import: there is no Game Center or Play Games account here, so the
// local user is not signed in and Authenticate answers false on a later frame, unless a test signs a player in
// (Social.SignIn). The platform keeps the achievement progress and the scores a signed-in player reports
// (Social.Progress, Social.Scores); with nobody signed in a report fails. Its own pages show nothing.

namespace UnityEngine
{
    using System;
    using System.Collections.Generic;
    using UnityEngine.SocialPlatforms;

    public static class Social
    {
        public static ISocialPlatform Active { get; } = new StandInPlatform();
        public static ILocalUser localUser => Active.localUser;

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) =>
            Active.ReportProgress(achievementID, progress, callback);

        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);

        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();

        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();

        // For tests: the player signs in to the platform with this account (null signs out); the platform's reports start anew.
        internal static void SignIn(string id, string userName = "") => ((StandInPlatform)Active).SignIn(id, userName);

        // For tests: the progress (achievement id, percent) and the scores (board id, score) reported, in order.
        internal static List<KeyValuePair<string, double>> Progress => ((StandInPlatform)Active).progress;
        internal static List<KeyValuePair<string, long>> Scores => ((StandInPlatform)Active).scores;
    }
}

namespace UnityEngine.SocialPlatforms
{
    using System;
    using System.Collections.Generic;

    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
        bool underage { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }

    internal sealed class StandInPlatform : ISocialPlatform, ILocalUser
    {
        internal readonly List<KeyValuePair<string, double>> progress = new List<KeyValuePair<string, double>>();
        internal readonly List<KeyValuePair<string, long>> scores = new List<KeyValuePair<string, long>>();

        public ILocalUser localUser => this;
        public string userName { get; private set; } = "";
        public string id { get; private set; } = "";
        public bool authenticated => id != "";
        public bool underage => false;

        internal void SignIn(string playerId, string playerName)
        {
            id = playerId ?? "";
            userName = playerId == null ? "" : playerName;
            progress.Clear();
            scores.Clear();
        }

        public void Authenticate(Action<bool> callback) => DeviceAnswer.Later(() => callback?.Invoke(authenticated));

        public void ReportProgress(string achievementID, double percent, Action<bool> callback)
        {
            if (authenticated) progress.Add(new KeyValuePair<string, double>(achievementID, percent));
            bool taken = authenticated;
            DeviceAnswer.Later(() => callback?.Invoke(taken));
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (authenticated) scores.Add(new KeyValuePair<string, long>(board, score));
            bool taken = authenticated;
            DeviceAnswer.Later(() => callback?.Invoke(taken));
        }

        public void ShowAchievementsUI() { }

        public void ShowLeaderboardUI() { }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter { }

namespace UnityEngine.iOS { }
