using System.Linq;
using Prime31;
using TorbeDor;
using UnityEngine;
using Xunit;

namespace VELVOTO.Tests
{
    public class J32AnalyticsTests
    {
        [Fact]
        public void SessionStartsAndPlayEventsAreLoggedWithTheirParameters()
        {
            TestHost.Fresh();
            J27ProgressTests.Launch();
            FlurryAnalytics.events.Clear();
            FlurryAnalytics.apiKey = null;
            Engine.SetBuildScenes("MainMenu", "WarRoom");
            // The war room's trailer screen, on the movie and its sound.
            Engine.RegisterScene("WarRoom", () =>
            {
                var trailer = new GameObject("Trailer");
                trailer.AddComponent<MMT.MobileMovieTexture>();
                trailer.AddComponent<AudioSource>();
                trailer.AddComponent<WarroomScreenController>();
            });
            // The kept managers.
            Engine.Build(() =>
            {
                var managers = new GameObject("GameManagers");
                managers.AddComponent<FlurryUnifiedManager>();
                managers.AddComponent<ATManager>();
                managers.AddComponent<VuforiaController>();
                Object.DontDestroyOnLoad(managers);
            });
            Assert.NotNull(FlurryAnalytics.apiKey);
            Assert.True(FlurryAnalytics.logEnabled);

            Engine.LoadScene("WarRoom");
            Singleton<VuforiaController>.Instance.OnScanSuccess("Oreo", false);
            LockedContentManager.UnlockItem("HeroGuy.SECRET");
            LockedContentManager.UnlockItem("HeroGuy.SECRET"); // already unlocked: not logged again
            LockedContentManager.UnlockItem("SpaceMan.SECRET");
            Singleton<VuforiaController>.Instance.OnScanSuccess("Oreo", false); // both owned: a booster, logged once
            FlurryUnifiedManager.OnLevelStart("HeroGuy.Level_01", Character.HeroGuy);
            FlurryUnifiedManager.OnGameOver("HeroGuy.Level_01", Character.HeroGuy, FailureReason.OUT_OF_TIME.ToString());
            FlurryUnifiedManager.OnVictory("Level_01", Character.HeroGuy);
            Engine.Pause(true);
            Engine.Pause(false);
            Engine.Quit();

            Assert.Equal(new[]
            {
                "OnTrailerStart()", "OnEnterScene(Scene=WarRoom)", "OnScanSuccess(Product=Oreo)", "OnUnlock(Unlockable=HeroGuy.SECRET)",
                "OnUnlock(Unlockable=SpaceMan.SECRET)", "OnScanSuccess(Product=Oreo)",
                "OnLevelStart(Scene=HeroGuy.Level_01,Character=HeroGuy)",
                "OnGameOver(Scene=HeroGuy.Level_01,Character=HeroGuy,Reason=OUT_OF_TIME)",
                "OnVictory(Scene=Level_01,Character=HeroGuy)", "OnAppPause(Scene=WarRoom)", "OnAppQuit(Scene=WarRoom)"
            }, FlurryAnalytics.events.Select(e => e.name + "(" + string.Join(",", (e.parameters ?? new()).Select(p => p.Key + "=" + p.Value)) + ")"));
        }
    }
}
