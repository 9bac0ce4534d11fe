/*
 * Wraps the Etcetera Android plugin to schedule and cancel local notifications and to push a
 * texture into the device gallery. Notification ids are plain ints with 0 meaning none: a past
 * time returns 0 and cancelling 0 does nothing, so callers can store and pass back whatever they
 * got. Saving an image writes a temporary JPG whose path sits in the static imagePath, and the
 * save helpers delete that file.
 */
using UnityEngine;
using System;
using System.IO;

/// <summary>
/// Schedules and cancels local notifications and saves images to the gallery using the Android Etcetera classes.
/// </summary>
public static class EtCeteraHelper
{
	public static int ScheduleNotification(DateTime time, string brand)
	{
		string title = "CivilWarVR";
		string body = "You can scan " + brand + " again.";
		return ScheduleNotification(time, title, body);
	}

    /// <summary>
    /// Any earlier notification passed as lastIndex is cancelled before the new one is scheduled.
    /// If the time has already passed, nothing changes and 0 comes back. The delay is in whole
    /// seconds, truncated, so 90.7 s from now schedules at 90 s.
    /// </summary>
    public static int ScheduleNotification(DateTime time, string title, string body, int lastIndex = 0)
    { 
        if (time < DateTime.Now)
        {
            return 0;
        }
        else
        {
            TimeSpan debugTS = (time - DateTime.Now);
            Debug.Log(body + " " + debugTS);
        }

        if (lastIndex != 0)
        {
            CancelNotification(lastIndex);
        }
        
        TimeSpan ts = (time - DateTime.Now);
        Prime31.AndroidNotificationConfiguration notif = 
        new Prime31.AndroidNotificationConfiguration(
            (int)ts.TotalSeconds,
            title, body, body);
        notif.smallIcon = "small_icon";
        notif.largeIcon = "large_icon";
        notif.useExactTiming = true;

        return Prime31.EtceteraAndroid.scheduleNotification(notif);
    }

    public static void CancelNotification(int index)
    {
        if (index == 0) return;
        Prime31.EtceteraAndroid.cancelNotification(index);
    }

    static string imagePath;

    public static void SaveWallpaper(Texture2D texture, string name)
    {
        var bytes = texture.EncodeToJPG();

        imagePath = Application.persistentDataPath + "/"+name+".jpg";
        File.WriteAllBytes(imagePath, bytes);

        SaveImgToGallery(name);
    }

    static void SaveImgToGallery(string title)
    {
        Prime31.EtceteraAndroid.saveImageToGallery(imagePath, title);
        File.Delete(imagePath);
    }

    static void SaveImgCallbackSuccess()
    {
        Debug.Log("Save success");
        File.Delete(imagePath);
    }

    static void SaveImgCallbackFailed(string log)
    {
        Debug.Log("Save failed: " + log);
        File.Delete(imagePath);
    }
}
