// Stand-in for Prime31's Etcetera plugin (not its code): written from the game's calls.
// The device keeps what it is asked for: scheduled notifications, saved images, review-page openings.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Prime31
{
    public static class EtceteraAndroid
    {
        public static readonly Dictionary<int, AndroidNotificationConfiguration> scheduledNotifications = new Dictionary<int, AndroidNotificationConfiguration>();
        public static int lastNotificationId;
        public static readonly List<string> savedImages = new List<string>();
        public static int reviewPageOpenings;

        /// <summary>
        /// Does nothing here; the plugin turns Android's immersive full-screen mode on or off.
        /// </summary>
        public static void enableImmersiveMode(bool shouldEnable)
        {
        }

        public static int scheduleNotification(AndroidNotificationConfiguration config)
        {
            scheduledNotifications[++lastNotificationId] = config;
            return lastNotificationId;
        }

        public static void cancelNotification(int notificationId)
        {
            scheduledNotifications.Remove(notificationId);
        }

        public static bool saveImageToGallery(string pathToPhoto, string title)
        {
            string folder = Path.Combine(Application.persistentDataPath, "Gallery");
            Directory.CreateDirectory(folder);
            string target = Path.Combine(folder, title + Path.GetExtension(pathToPhoto));
            File.Copy(pathToPhoto, target, true);
            savedImages.Add(target);
            return true;
        }

        public static void openReviewPageInPlayStore(bool useAmazonAppStore)
        {
            reviewPageOpenings++;
        }
    }
}
