using Player;
using UnityEngine;
using Xunit;
using static VELVOTO.Tests.WarroomScene;
using static Player.Boot;

namespace VELVOTO.Tests
{
    public class J13WarroomTests
    {
        [Fact]
        public void WarroomOpensWithGazeInIdleAndTrailerDrivesMovieAndMusic()
        {
            // From the Player's title menu, Play without VR: gaze search stays off during the intro and is on in the idle state.
            Begin(fromTitle: true);
            Assert.True(Boot.Click("Play"));
            Assert.True(Engine.RunUntil(() => Boot.Click("Nope"), 2f));
            Assert.True(Engine.RunUntil(() => WarroomAnimator != null && Engine.AnimatorStateName(WarroomAnimator) == "Warroom.Intro", 10f));
            Engine.Run(0.1f);
            Assert.False(IsSearching);
            Assert.Equal(ELevelScreenType.WarRoom, ScreenManager.Instance.LevelScreenType);
            Assert.NotNull(InGameUIManager.Instance.Get<WarroomHUD_Reticle>("_warroomHUDReticle"));
            Assert.True(Engine.RunUntil(() => Engine.AnimatorStateName(WarroomAnimator) == "Warroom.Idle", 3f));
            Assert.True(IsSearching);
            Assert.True(VRTargetingManager.Instance.Get<Behaviour>("_vrInputModule").enabled);
            Assert.Equal("Music_Warroom_loop", AudioController.Music.AudioID);
            Assert.Contains(AudioController.Playing, a => a.AudioID == "Amb_Warroom");

            // Play, looking at the trailer: the music pauses and the movie starts once the button clip has ended.
            Look(VideoPanel);
            Engine.Click(PlayButton.gameObject);
            Assert.True(AudioController.MusicPaused);
            Assert.DoesNotContain(AudioController.Playing, a => a.AudioID == "Amb_Warroom");
            Assert.True(Engine.RunUntil(() => Movie.IsPlaying, 3f));
            Engine.Run(1f);
            Assert.True(Movie.PlayPosition > 0.5);

            // Pause: the movie holds its place and the music comes back.
            Engine.Click(PauseButton.gameObject);
            double at = Movie.PlayPosition;
            Engine.Run(0.5f);
            Assert.Equal(at, Movie.PlayPosition);
            Assert.False(AudioController.MusicPaused);
            Assert.Contains(AudioController.Playing, a => a.AudioID == "Amb_Warroom");

            // Jump to start: the movie plays again from the beginning and the music pauses.
            Engine.Click(JumpButton.gameObject);
            Assert.Equal(0, Movie.PlayPosition);
            Assert.True(AudioController.MusicPaused);
            Engine.Run(0.5f);
            Assert.True(Movie.IsPlaying && Movie.PlayPosition > 0);
        }
    }
}
