/*
 * Keeps reminder notifications in step with the app's lifecycle and keeps their ids across runs.
 * _notificationDict maps a key constant to the id returned by EtCeteraHelper and is stored in
 * PlayerPrefs as JSON. Start loads it and cancels any pending last-played reminders. Pausing
 * schedules reminders 1, 3, 5 and 10 days ahead, resuming cancels them, and quitting schedules
 * them too. Rescheduling under a key first cancels the id stored there, so repeated pauses leave
 * one reminder per key.
 */
using System;
using System.Collections.Generic;
using TorbeDor;
using UnityEngine;

public class NotificationSchedulers : MonoBehaviour
{    
    public const string MRweek = "MRweek";
    public const string MRday = "MRday";
    public const string MRnow = "MRnow";

    public const string LPday = "LPday";
    public const string LP3days = "LP3days";
    public const string LP5days = "LP5days";
    public const string LP10days = "LP10days";

    public const string TenDaysSinceKey = "NOTIFICATION_TEN_DAYS";
    public const string FiveDaysSinceKey = "NOTIFICATION_FIVE_DAYS";
    public const string ThreeDaysSinceKey = "NOTIFICATION_THREE_DAYS";
    public const string OneDaySinceKey = "NOTIFICATION_ONE_DAY";

    private const string kPrefsKey = "NotificationIndicies";
    
    /// <summary>
    /// Null until Start runs Load. Each key constant maps to its current notification id, or 0 when
    /// the scheduled time had already passed.
    /// </summary>
    private Dictionary<string, int> _notificationDict;
    

    /// <summary>
    /// Schedules three reminders relative to a fixed UTC release moment converted to device-local
    /// time: a week before, a day before, and at release. A reminder whose time has passed stores
    /// 0.
    /// </summary>
    private void ScheduleMovieReleases()
    {
        int lastIndex = 0;

        //ACTUAL US RELEASE DATE
        DateTime actualDayOT = new DateTime(2016, 05, 06, 05, 00, 00, DateTimeKind.Utc);

        DateTime actualDayInt = actualDayOT.ToLocalTime();

        lastIndex = 0;
        // TryGetValue sets lastIndex to 0 when the key is absent, which EtCeteraHelper treats as
        // nothing to cancel.
        _notificationDict.TryGetValue(MRweek, out lastIndex);
        _notificationDict[MRweek] = EtCeteraHelper.ScheduleNotification(
            actualDayInt.Subtract(new TimeSpan(7, 0, 0, 0)), "Civil War VR", "Captain America: Civil War is in just a week away!", lastIndex);

        lastIndex = 0;
        _notificationDict.TryGetValue(MRday, out lastIndex);
        _notificationDict[MRday] = EtCeteraHelper.ScheduleNotification(
            actualDayInt.Subtract(new TimeSpan(1, 0, 0, 0)), "Civil War VR", "Captain America: Civil War is just one more day away!", lastIndex);

        lastIndex = 0;
        _notificationDict.TryGetValue(MRnow, out lastIndex);
        _notificationDict[MRnow] = EtCeteraHelper.ScheduleNotification(
            actualDayInt, "Civil War VR", "Captain America: Civil War is in theatres now!", lastIndex);
    }

    /// <summary>
    /// Each reminder counts from the moment of the call, so every pause pushes all four forward,
    /// and the messages come from Localization by key. The dictionary is saved at the end so the
    /// next Start can find and cancel these ids.
    /// </summary>
    private void ScheduleLastPlayed()
    {
        string message;
        int lastIndex = 0;
        bool success = false;
        
        lastIndex = 0;
        success = _notificationDict.TryGetValue(LP10days, out lastIndex);
        message = Localization.Instance.GetString(TenDaysSinceKey);
        _notificationDict[LP10days] = EtCeteraHelper.ScheduleNotification(
            DateTime.Now.Add(new TimeSpan(10, 0, 0, 0)), "Civil War VR", message, lastIndex);

        lastIndex = 0;
        success = _notificationDict.TryGetValue(LP5days, out lastIndex);
        message = Localization.Instance.GetString(FiveDaysSinceKey);
        _notificationDict[LP5days] = EtCeteraHelper.ScheduleNotification(
            DateTime.Now.Add(new TimeSpan(5, 0, 0, 0)), "Civil War VR", message, lastIndex);

        lastIndex = 0;
        success = _notificationDict.TryGetValue(LP3days, out lastIndex);
        message = Localization.Instance.GetString(ThreeDaysSinceKey);
        _notificationDict[LP3days] = EtCeteraHelper.ScheduleNotification(
            DateTime.Now.Add(new TimeSpan(3, 0, 0, 0)), "Civil War VR", message, lastIndex);

        lastIndex = 0;
        success = _notificationDict.TryGetValue(LPday, out lastIndex);
        message = Localization.Instance.GetString(OneDaySinceKey);
        _notificationDict[LPday] = EtCeteraHelper.ScheduleNotification(
            DateTime.Now.Add(new TimeSpan(1, 0, 0, 0)), "Civil War VR", message, lastIndex);

        Save();
    }

    /// <summary>
    /// Cancels the four last-played ids but leaves them in the dictionary. A later
    /// ScheduleLastPlayed passes them back as lastIndex and cancels them again before scheduling.
    /// </summary>
    private void UnscheduleLastPlayed()
    {
        if (_notificationDict == null) return;

        int lastIndex = 0;
        
        if (_notificationDict.TryGetValue(LP10days, out lastIndex) == true)
            EtCeteraHelper.CancelNotification(lastIndex);

        lastIndex = 0;
        
        if (_notificationDict.TryGetValue(LP5days, out lastIndex) == true)
            EtCeteraHelper.CancelNotification(lastIndex);

        lastIndex = 0;
        
        if (_notificationDict.TryGetValue(LP3days, out lastIndex) == true)
            EtCeteraHelper.CancelNotification(lastIndex);

        lastIndex = 0;
        
        if (_notificationDict.TryGetValue(LPday, out lastIndex) == true)
            EtCeteraHelper.CancelNotification(lastIndex);
    }

    private void Start()
    {
        // Load runs first so the cancel sees the ids saved by the previous run.
        _notificationDict = Load();
        UnscheduleLastPlayed();
        Save();
    }

    /// <summary>
    /// state is true when the app goes to the background.
    /// </summary>
    private void OnApplicationPause(bool state)
    {
        if (state == true)
        {
            ScheduleLastPlayed();
        }
        else
        {
            UnscheduleLastPlayed();
        }
    }

    private void OnApplicationQuit()
    {
        ScheduleLastPlayed();
    }

    /// <summary>
    /// An empty pref string and JSON that deserializes to null both yield an empty dictionary, so
    /// callers never get null.
    /// </summary>
    private Dictionary<string, int> Load()
    {
        string loaded = PlayerPrefs.GetString(kPrefsKey, string.Empty);

        if (loaded != string.Empty)
        {
            var dict = JSONDeserializer.Get<Dictionary<string, int>>(loaded);
            if (dict != null)
                return dict;
            else
                return new Dictionary<string, int>();
        }
        else
        {
            return new Dictionary<string, int>();
        }
    }

    private void Save()
    {
        var saveThis = JSONDeserializer.Set(_notificationDict);
        PlayerPrefs.SetString(kPrefsKey, saveThis);
        PlayerPrefs.Save();
    }
}
