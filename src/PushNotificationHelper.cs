/*
 * Holds the push tag constant and converts NotificationType values to and from their names.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Shared.Sydero
{
    public class PushNotificationHelper
    {
        public const string Push_tag_news = "news";        
    }

    public class NotificationConstants
    {
        public enum NotificationType
        {
            Test,
            Tips1, Tips2, SmsConfirm,
            BigText, BigPicture, ActWindow_New, Invalidate, UpdateApp, SyncWdmail,
            RPush_Img, RPush_Url, RPush_ITxt
        }

        public static string GetTypeToString(NotificationType value)
        {
            // Enum.GetName returns null for a value outside the declared members.
            return Enum.GetName(typeof(NotificationType), value);
        }

        public static NotificationType GetTypeFromString(string value)
        {
            // Enum.Parse is case-sensitive here and throws on null, empty or unknown names, so the
            // text must match a member exactly.
            return (NotificationType)Enum.Parse(typeof(NotificationType), value);
        }
    }
}
