using System;
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

namespace VELVOTO.Tests
{
    public class J33NotificationTests
    {
        static readonly string[] Keys = { "NOTIFICATION_ONE_DAY", "NOTIFICATION_THREE_DAYS", "NOTIFICATION_FIVE_DAYS", "NOTIFICATION_TEN_DAYS" };

        // The menu's localization (its table with the reminder texts) and the notification scheduler.
        static void Session()
        {
            Engine.Build(() =>
            {
                var table = ScriptableObject.CreateInstance<StringTable>();
                table.keys = Keys;
                table.pages = new[] { new StringsPage("English", 4) { strings = Keys.Select(k => "text " + k).ToArray() } };
                new GameObject("Localization").AddComponent<Localization>().Table = table;
                new GameObject("Notifications").AddComponent<NotificationSchedulers>();
            });
            // One step starts the scheduler, which cancels any reminders left by an earlier run.
            Engine.Step();
        }

        [Fact]
        public void ComeBackRemindersAreScheduledOnPauseAndQuitAndCancelledOnResume()
        {
            TestHost.Fresh();
            EtceteraAndroid.scheduledNotifications.Clear();
            Session();

            Engine.Pause(true);
            // They are sorted by delay so they line up with Keys.
            var reminders = EtceteraAndroid.scheduledNotifications.Values.OrderBy(n => n.secondsFromNow).ToArray();
            // At 86400 s per day, the delays round to 1, 3, 5 and 10 days.
            Assert.Equal(new[] { 1, 3, 5, 10 }, reminders.Select(n => (int)Math.Round(n.secondsFromNow / 86400.0)));
            Assert.Equal(Keys.Select(k => "text " + k), reminders.Select(n => n.subtitle));
            Assert.All(reminders, n => Assert.True(n.useExactTiming));

            Engine.Pause(false);
            Assert.Empty(EtceteraAndroid.scheduledNotifications);

            // Quitting schedules them again; the next run cancels them when it starts.
            Engine.Quit();
            // Quitting schedules the same four again.
            Assert.Equal(4, EtceteraAndroid.scheduledNotifications.Count);
            string folder = Application.persistentDataPath;
            Engine.Reset();
            Engine.PersistentDataPath = folder;
            Session();
            Assert.Empty(EtceteraAndroid.scheduledNotifications);

            // A time already past is not scheduled.
            Assert.Equal(0, EtCeteraHelper.ScheduleNotification(DateTime.Now.AddMinutes(-1), "CivilWarVR", "late"));
            Assert.Empty(EtceteraAndroid.scheduledNotifications);
        }
    }
}
