using Player;
using System.Linq;
using Services.Leaderboard.Facebook;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Xunit;

namespace VELVOTO.Tests
{
    public class J12LeaderboardTests
    {
        const string Board = "Bossanova.J12Level";

        [Fact]
        public void ReportedTimesComeBackTopFiveAscendingWithRankAndBooster()
        {
            Engine.Reset();
            var leaderboard = new GameObject("Managers").AddComponent<CALeaderboard>();

            // Other players, each signed in with its own kept id.
            var others = new[] { ("p1", 9.75f, true), ("p2", 11.5f, false), ("p3", 14f, true),
                                 ("p4", 20f, false), ("p5", 25f, false), ("p6", 10.25f, false) };
            foreach (var (id, time, booster) in others)
            {
                PlayerPrefs.SetString("user_id", id);
                leaderboard.Authenticate();
                bool? reported = null;
                leaderboard.ReportScore(time, booster, Board, ok => reported = ok);
                Assert.True(Engine.RunUntil(() => reported != null, 1f) && reported.Value);
            }

            // This player: the first sign-in keeps a new local id.
            PlayerPrefs.DeleteKey("user_id");
            CALeaderboard.Instance.Authenticate();
            string localId = PlayerPrefs.GetString("user_id");
            Assert.False(string.IsNullOrEmpty(localId));
            Assert.Equal(localId, Social.localUser.id);

            PlayerProgress.SetLevelTiming(Board, false, 30f);  // first record: kept, not reported
            PlayerProgress.SetLevelTiming(Board, true, 12.5f); // a better time: reported with the booster
            Engine.Run(0.2f);

            // A new session signs in again with the kept id while loading the board.
            new GameObject("Managers").AddComponent<CALeaderboard>();
            Assert.False(Social.localUser.authenticated);
            ILeaderboard board = CALeaderboard.Instance.CreateLeaderboard(Board);
            bool? loaded = null;
            CALeaderboard.Instance.LoadLeaderboarAfterAuth(board, ok => loaded = ok);
            Assert.True(Engine.RunUntil(() => loaded != null, 1f) && loaded.Value);
            Assert.Equal(localId, Social.localUser.id);

            var scores = board.scores.Cast<Score>().ToArray();
            Assert.Equal(new long[] { 9750, 10250, 11500, 12500, 14000 }, scores.Select(s => s.value));
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, scores.Select(s => s.rank));
            Assert.Equal(new[] { true, false, false, true, true }, scores.Select(s => s.IsBoosterUsed));
            Assert.Equal("00:12:500", scores[3].formattedValue);
            Assert.Equal(4, board.localUserScore.rank);
        }

        [Fact]
        public void WarroomBeaconShowsItsLevelsBoardAndThePlayersRank()
        {
            WarroomScene.Begin(setup: () => PlayerProgress.SetLevelTiming("HeroGuy.NYCBlockBuild_01_DevCopy", false, 12.5f));
            foreach (var (id, time, booster) in new[] { ("p1", 9.75f, true), ("p2", 11.5f, false), ("p3", 14.125f, true), ("p4", 20.375f, false), ("p5", 25f, false), ("p6", 10.25f, false) })
            {
                PlayerPrefs.SetString("user_id", id);
                CALeaderboard.Instance.Authenticate();
                bool? reported = null;
                CALeaderboard.Instance.ReportScore(time, booster, "HeroGuy.NYCBlockBuild_01_DevCopy", ok => reported = ok);
                Assert.True(Engine.RunUntil(() => reported != null, 1f) && reported.Value);
            }
            PlayerPrefs.SetString("user_id", "me");

            // The beacons load their boards as the war room opens.
            WarroomScene.Return();
            var panel = Boot.Beacons[Character.HeroGuy][0].GetComponentInChildren<Warroom.LevelInfoLeaderboardPanel>(true);
            Assert.True(Engine.RunUntil(() => panel.Get<Text>("_currentRank").text != "", 1f));
            Assert.Equal("4", panel.Get<Text>("_currentRank").text);
            var rows = panel.Get<Warroom.LevelInfoRankHelper>("_rankHelper");
            Assert.Equal(new[] { "1", "2", "3", "4", "5" }, rows.Get<Text[]>("_ranks").Select(t => t.text));
            Assert.Equal(new[] { "00:09:750", "00:10:250", "00:11:500", "00:14:125", "00:20:375" }, rows.Get<Text[]>("_times").Select(t => t.text));
            Assert.Equal(new[] { true, false, false, true, false }, rows.Get<Image[]>("_icons").Select(i => i.gameObject.activeSelf));
        }
    }
}
