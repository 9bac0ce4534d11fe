/*
 * Reports times to CALeaderboard under several player ids and reads them back through the
 * leaderboard panel on a war room beacon. The first test seeds six other players, signs this
 * player in from the title's Facebook prompt, records its timings and returns to the war room.
 * There the panel must list the top five by ascending time, with rank and booster icon. The second
 * test reports twice with no stored id and checks that each report got its own row.
 */
using Player;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace VELVOTO.Tests
{
    public class J12LeaderboardTests
    {
        const string Board = "HeroGuy.NYCBlockBuild_01_DevCopy";

        [Fact]
        public void ReportedTimesComeBackOnTheBeaconTopFiveAscendingWithRankAndBooster()
        {
            WarroomScene.Begin(fromTitle: true);
            // Other players, each signed in with its own kept id.
            foreach (var (id, time, booster) in new[] { ("p1", 9.75f, true), ("p2", 11.5f, false), ("p3", 14.125f, true), ("p4", 20.375f, false), ("p5", 25f, false), ("p6", 10.25f, false) })
            {
                // Setting user_id before Authenticate makes each report count for a different
                // player.
                PlayerPrefs.SetString("user_id", id);
                CALeaderboard.Instance.Authenticate();
                bool? reported = null;
                CALeaderboard.Instance.ReportScore(time, booster, Board, ok => reported = ok);
                // Fails unless the callback arrives within one second and reports success.
                Assert.True(Engine.RunUntil(() => reported != null, 1f) && reported.Value);
            }

            // This player, from the title's Facebook prompt: Cancel signs nobody in; Enable keeps a new local id. A better
            // time than the first is reported with the booster.
            PlayerPrefs.DeleteKey("user_id");
            Boot.Click("Facebook");
            Engine.Run(1f);
            Boot.Click("Cancel");
            Engine.Run(1f);
            Assert.False(PlayerPrefs.HasKey("user_id"));
            Boot.Click("Facebook");
            Engine.Run(1f);
            Boot.Click("Enable");
            Engine.Run(1f);
            Assert.Equal("MainMenu", Boot.Screen);
            string localId = PlayerPrefs.GetString("user_id");
            Assert.False(string.IsNullOrEmpty(localId));
            Assert.Equal(localId, Social.localUser.id);
            // Rank 4 below comes from the 12.5 s booster run, not from the 30 s run.
            PlayerProgress.SetLevelTiming(Board, false, 30f);
            PlayerProgress.SetLevelTiming(Board, true, 12.5f);
            Engine.Run(0.2f);

            // The beacons load their boards as the war room opens.
            WarroomScene.Return();
            var panel = Boot.Beacons[Character.HeroGuy][0].GetComponentInChildren<Warroom.LevelInfoLeaderboardPanel>(true);
            Assert.True(Engine.RunUntil(() => panel.Get<Text>("_currentRank").text != "", 1f));
            Assert.Equal("4", panel.Get<Text>("_currentRank").text);
            var rows = panel.Get<Warroom.LevelInfoRankHelper>("_rankHelper");
            // Sorting all seven times gives 9.75 (p1), 10.25 (p6), 11.5 (p2), 12.5 (this player),
            // 14.125 (p3), and then 20.375 and 25, which fall out of the top five. That yields
            // rank 4, times shown as minutes:seconds:milliseconds, and booster icons true, false,
            // false, true, true.
            Assert.Equal(new[] { "1", "2", "3", "4", "5" }, rows.Get<Text[]>("_ranks").Select(t => t.text));
            Assert.Equal(new[] { "00:09:750", "00:10:250", "00:11:500", "00:12:500", "00:14:125" }, rows.Get<Text[]>("_times").Select(t => t.text));
            Assert.Equal(new[] { true, false, false, true, true }, rows.Get<Image[]>("_icons").Select(i => i.gameObject.activeSelf));
        }

        [Fact]
        public void TwoNewPlayersSigningInWithinASecondKeepTheirOwnRows()
        {
            WarroomScene.Begin();
            foreach (var time in new[] { 12f, 15f })
            {
                PlayerPrefs.DeleteKey("user_id");
                CALeaderboard.Instance.Authenticate();
                bool? reported = null;
                CALeaderboard.Instance.ReportScore(time, false, Board, ok => reported = ok);
                Assert.True(Engine.RunUntil(() => reported != null, 1f) && reported.Value);
            }
            // Two rows show that each Authenticate without a stored id produced a distinct player.
            Assert.Equal(2, Parse.ParseObject.Tables[Board].Count);
        }
    }
}
