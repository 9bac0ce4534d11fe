// Stand-in for the Unity engine (not Unity's code): written from the game's calls.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public enum UserState { Online, Offline }

    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
        bool isFriend { get; }
        UserState state { get; }
        Texture2D image { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        void LoadFriends(Action<bool> callback);
        IUserProfile[] friends { get; }
        bool authenticated { get; }
        bool underage { get; }
    }

    public interface IScore
    {
        long value { get; set; }
        string formattedValue { get; }
        int rank { get; }
    }

    public interface IAchievement { }
    public interface IAchievementDescription { }

    public interface ILeaderboard
    {
        void LoadScores(Action<bool> callback);
        string id { get; set; }
        IScore localUserScore { get; }
        IScore[] scores { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback);
        void LoadAchievements(Action<IAchievement[]> callback);
        IAchievement CreateAchievement();
        void ReportScore(long score, string board, Action<bool> callback);
        void LoadScores(string leaderboardID, Action<IScore[]> callback);
        ILeaderboard CreateLeaderboard();
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
        void Authenticate(ILocalUser user, Action<bool> callback);
        void LoadFriends(ILocalUser user, Action<bool> callback);
        void LoadScores(ILeaderboard board, Action<bool> callback);
        bool GetLoading(ILeaderboard board);
    }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    // A board asks the active platform (Social.Active) to load it; the platform fills it back in.
    public class Leaderboard : ILeaderboard
    {
        IScore _localUserScore;
        IScore[] _scores = new IScore[0];

        public string id { get; set; } = "";
        public IScore localUserScore { get { return _localUserScore; } }
        public IScore[] scores { get { return _scores; } }

        public void LoadScores(Action<bool> callback) { Social.Active.LoadScores(this, callback); }
        public void SetLocalUserScore(IScore score) { _localUserScore = score; }
        public void SetScores(IScore[] scores) { _scores = scores; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        /// <summary>
        /// No platform is set up by default here, unlike Unity, which creates one when `Active` is
        /// first read. With none set, `localUser` and `Leaderboard.LoadScores` throw
        /// `NullReferenceException`.
        /// </summary>
        public static ISocialPlatform Active { get; set; }
        public static ILocalUser localUser { get { return Active.localUser; } }
    }
}
