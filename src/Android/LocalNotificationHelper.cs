/*
 * Turns JSON push payloads into Android notifications. performAction deserializes the payload into
 * NotificationContent, maps its type string to a NotificationType and picks a tap intent and a
 * builder variant. A few types post nothing or start a background refresh instead. Every builder
 * variant follows the same steps: create the channel, load and scale the large icon, attach a
 * PendingIntent, then post under the given id. Icon and scaling failures fall back to the app
 * icon. Errors are reported through Utility.UpdateHockey rather than thrown.
 */
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Support.V4.App;
using Com.Nostra13.Universalimageloader.Core;
using Newtonsoft.Json;
using System;
using System.Linq;
using Android.Net;


namespace Shared.Sydero.Android
{
    public class LocalNotificationHelper
    {
        /// <summary>
        /// Downloads the image synchronously with LoadImageSync, so the calling thread blocks until
        /// it completes. The requested size is the notification large-icon dimensions, truncated
        /// from float pixels. A null or empty url skips loading and decodes the app icon resource.
        /// </summary>
        private global::Android.Graphics.Bitmap GetIcon(Context context, string url)
        {
            global::Android.Graphics.Bitmap bmp = null;

            if (!string.IsNullOrEmpty(url))
            {
                try
                {
                    var imageLoader = ImageLoader.Instance;
                    imageLoader.HandleSlowNetwork(true);

                    var resources = context.Resources;
                    int height = (int)resources.GetDimension(Resource.Dimension.notification_large_icon_height);
                    int width = (int)resources.GetDimension(Resource.Dimension.notification_large_icon_width);

                    bmp = imageLoader.LoadImageSync(url,
                        new Com.Nostra13.Universalimageloader.Core.Assist.ImageSize(width, height),
                        Utility.ImageLoaderOptions(Resource.Drawable.defaultpic, false));
                }
                catch (Exception ex)
                {
                    Utility.UpdateHockey("NotBmpGetError", new System.Collections.Generic.Dictionary<string, string>
                    {
                        {"User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null"},
                        {"Message", ex.Message },
                    }, true);
                    // On any load error the app icon is decoded, so callers still receive a
                    // bitmap.
                    bmp = global::Android.Graphics.BitmapFactory.DecodeResource(context.Resources, Resource.Drawable.icon);
                }
            }
            else
            {
                bmp = global::Android.Graphics.BitmapFactory.DecodeResource(context.Resources, Resource.Drawable.icon);
            }

            return bmp;
        }

        /// <summary>
        /// Only the first comma-separated segment is fetched: "a.png,b.png" loads "a.png". The load
        /// is asynchronous with a no-op listener, so nothing here uses the result; it only primes
        /// whatever caching the loader options apply. A null or empty url does nothing.
        /// </summary>
        public void CacheIcon(Context context, string url)
        {
            if (!string.IsNullOrEmpty(url))
            {
                try
                {
                    var path = url.Split(',').FirstOrDefault();
                    if (!string.IsNullOrEmpty(path))
                    {
                        var imageLoader = ImageLoader.Instance;
                        imageLoader.HandleSlowNetwork(true);

                        imageLoader.LoadImage(path, Utility.ImageLoaderOptions(Resource.Drawable.defaultpic, false), new Com.Nostra13.Universalimageloader.Core.Listener.SimpleImageLoadingListener() { });
                    }

                }
                catch (Exception ex)
                {
                    Utility.UpdateHockey("NotBmpCacheError", new System.Collections.Generic.Dictionary<string, string>
                    {
                        {"User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null"},
                        {"Message", ex.Message },
                    }, true);
                }
            }
        }

        private Intent GetPlayStoreIntent(Context context)
        {
            string appPackageName = context.PackageName;
            try
            {
                return new Intent(Intent.ActionView, global::Android.Net.Uri.Parse("market://details?id=" + appPackageName));
            }
            catch (ActivityNotFoundException ex)
            {
                return new Intent(Intent.ActionView, global::Android.Net.Uri.Parse("https://play.google.com/store/apps/details?id=" + appPackageName));
            }
        }

        /// <summary>
        /// Invalidate and Test post nothing, and types without a case fall through silently. All of
        /// them still reach the "Push Recieved" report. SmsConfirm uses an intent whose action is
        /// the type string itself and posts on the Others channel. SyncWdmail only starts
        /// Refresh_TaskBackground. A null or unparsable payload throws and is reported as
        /// "PushError".
        /// </summary>
        public void performAction(Context context, string payload)
        {
            try
            {
                var content = JsonConvert.DeserializeObject<NotificationContent>(payload);
                var notiType = NotificationConstants.GetTypeFromString(content.type);
                var bmp = GetIcon(context, content.url);
                var calendar = Java.Util.Calendar.Instance;
                // The cast keeps the low 32 bits of the millisecond clock, so the id can be
                // negative. Two pushes in the same millisecond share an id, and Notify then
                // replaces the first with the second.
                int id = (int)calendar.TimeInMillis;

                switch (notiType)
                {
                    case NotificationConstants.NotificationType.Invalidate:
                        break;
                    case NotificationConstants.NotificationType.UpdateApp:
                        var intent2 = GetPlayStoreIntent(context);
                        SetNotification_BigPicture(NChannelType.Push, context, content, intent2, id);
                        break;
                    case NotificationConstants.NotificationType.BigText:
                        var intent3 = new Intent(context, typeof(DeepLinkAct));
                        intent3.PutExtra("NotificationData", payload);
                        SetNotification_BigText(NChannelType.Push, context, content, intent3, id);
                        break;
                    case NotificationConstants.NotificationType.BigPicture:
                        var intent4 = new Intent(context, typeof(DeepLinkAct));
                        intent4.PutExtra("NotificationData", payload);
                        SetNotification_BigPicture(NChannelType.Push, context, content, intent4, id);
                        break;
                    case NotificationConstants.NotificationType.ActWindow_New:
                        var intent5 = new Intent(context, typeof(DeepLinkAct));
                        intent5.PutExtra("NotificationData", payload);
                        SetNotification_BigText(NChannelType.Push, context, content, intent5, id);
                        break;
                    // Both image-style push types warm the cache from content.link, while the
                    // large icon still comes from content.url inside SetNotification.
                    case NotificationConstants.NotificationType.RPush_Img:
                    case NotificationConstants.NotificationType.RPush_ITxt:
                        CacheIcon(context, content.link);
                        var intent6 = new Intent(context, typeof(DeepLinkAct));
                        intent6.PutExtra("NotificationData", payload);
                        SetNotification(NChannelType.Push, context, content, intent6, id);
                        break;
                    case NotificationConstants.NotificationType.RPush_Url:
                        var intent7 = new Intent(context, typeof(DeepLinkAct));
                        intent7.PutExtra("NotificationData", payload);
                        SetNotification(NChannelType.Push, context, content, intent7, id);
                        break;
                    case NotificationConstants.NotificationType.Tips1:
                        var intent8 = new Intent(context, typeof(DeepLinkAct));
                        intent8.PutExtra("NotificationData", payload);
                        SetNotification(NChannelType.Push, context, content, intent8, id);
                        break;
                    case NotificationConstants.NotificationType.Tips2:
                        var intent9 = new Intent(context, typeof(DeepLinkAct));
                        intent9.PutExtra("NotificationData", payload);
                        SetNotification_BigText(NChannelType.Push, context, content, intent9, id);
                        break;
                    case NotificationConstants.NotificationType.Test:
                        break;
                    case NotificationConstants.NotificationType.SmsConfirm:
                        // This intent is never started as an activity: SetNotification_Sms wraps
                        // it in a broadcast PendingIntent for its Confirm button.
                        var intent10 = new Intent(content.type);
                        intent10.PutExtra("NotificationData", payload);
                        SetNotification_Sms(NChannelType.Others, context, content, intent10, id, "email sent");
                        break;
                    case NotificationConstants.NotificationType.SyncWdmail:
                        TaskHelper.StartAsyncTaskinParallel(new Refresh_TaskBackground(context, true), context);
                        break;
                }
                Utility.UpdateHockey("Push Recieved", new System.Collections.Generic.Dictionary<string, string>
                {
                    {"Type", content != null ? content.type : "Unknown"},
                    {"User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null"}
                }, true);
            }
            catch (Exception ex)
            {
                Utility.UpdateHockey("PushError", new System.Collections.Generic.Dictionary<string, string>
                {
                    {"Error", ex.Message },
                    {"User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null"}
                }, true);
            }

        }

        /// <summary>
        /// SingleTop with ClearTop reuses an existing instance of the target activity and clears
        /// anything above it, instead of stacking a new copy. The clock-based request code matters
        /// because PendingIntents are matched on request code and intent but not extras. With
        /// UpdateCurrent, a shared code would overwrite an earlier notification's NotificationData.
        /// On failure a toast is shown and null is returned, so the notification gets no tap
        /// action.
        /// </summary>
        private global::Android.App.PendingIntent OpenNotification(Context context, Intent intent)
        {
            try
            {
                var calendar = Java.Util.Calendar.Instance;
                int id = (int)calendar.TimeInMillis;

                intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.ClearTop);

                var pIntent = global::Android.App.PendingIntent.GetActivity(context, id, intent, global::Android.App.PendingIntentFlags.UpdateCurrent);

                return pIntent;
            }
            catch (Exception ex)
            {
                Toast.MakeText(context, ex.Message, ToastLength.Short).Show();
                return null;
            }
        }

        /// <summary>
        /// Wraps the intent as a broadcast, so tapping delivers it to receivers registered for its
        /// action rather than to an activity. The Confirm and Cancel buttons stay distinct
        /// PendingIntents even within the same millisecond, because their actions differ.
        /// </summary>
        private global::Android.App.PendingIntent OpenNotificationSmsConfirm(Context context, Intent intent)
        {
            try
            {
                var calendar = Java.Util.Calendar.Instance;
                int id = (int)calendar.TimeInMillis;
                return global::Android.App.PendingIntent.GetBroadcast(context, id, intent, global::Android.App.PendingIntentFlags.UpdateCurrent);
            }
            catch (Exception ex)
            {
                Toast.MakeText(context, ex.Message, ToastLength.Short).Show();
                return null;
            }
        }

        /// <summary>
        /// The channel id is the package name plus the enum name; package com.app with Push gives
        /// "com.app_Push", and the enum name is also the visible channel name. Channels exist only
        /// from API 26 (O). Below that, nothing is created, but the id is still returned for the
        /// builder. Creating a channel whose id already exists does not reset its importance.
        /// </summary>
        public static string CreateChannel(global::Android.App.NotificationManager notificationManager, NChannelType type)
        {
            var channelIdtype = type.ToString();
            var channelId = $"{(global::Android.App.Application.Context.PackageName)}_{channelIdtype}";

            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                var channel = new global::Android.App.NotificationChannel(channelId, channelIdtype, global::Android.App.NotificationImportance.High);
                notificationManager.CreateNotificationChannel(channel);
            }

            return channelId;
        }

        /// <summary>
        /// Expanded-text notification; the summary line appears only when summary is given, so the
        /// "Galvevel" fallback inside is not reached.
        /// </summary>
        private void SetNotification_BigText(NChannelType nctype, Context context, NotificationContent content,
            global::Android.Content.Intent intent, int notification_code, string summary = null)
        {
            var notificationManager = context.GetSystemService(Context.NotificationService) as global::Android.App.NotificationManager;
            // The channel is created before building and posting. From API 26, a notification
            // posted to a channel that does not exist is not shown.
            var channelId = CreateChannel(notificationManager, nctype);

            NotificationCompat.Builder builder = new NotificationCompat.Builder(context, channelId);
            builder.SetSmallIcon(Utility.GetNotificationIcon(builder, 0), 0);
            // The large icon is loaded again synchronously here and scaled to the large-icon size;
            // if loading fails, the app icon is used.
            var bmp = GetIcon(context, content.url);
            builder.SetLargeIcon(ScaledBitmap(context, bmp));

            builder.SetSound(global::Android.Media.RingtoneManager.GetDefaultUri(global::Android.Media.RingtoneType.Notification));

            builder.SetContentIntent(OpenNotification(context, intent));
            // AutoCancel removes the notification once the user taps it.
            builder.SetAutoCancel(true);

            builder.SetContentText(content.message);
            builder.SetContentTitle(content.title);

            NotificationCompat.BigTextStyle textstyle = new NotificationCompat.BigTextStyle();
            textstyle.BigText(content.message);
            textstyle.SetBigContentTitle(content.title);
            if (!string.IsNullOrEmpty(summary))
            {
                textstyle.SetSummaryText(!string.IsNullOrEmpty(summary) ? summary : "Galvevel");
            }

            builder.SetStyle(textstyle);

            // Posting again with the same notification_code replaces the existing notification
            // instead of adding a new one.
            notificationManager.Notify(notification_code, builder.Build());
        }

        /// <summary>
        /// Uses GetDimensionPixelSize, which rounds to whole pixels, and unfiltered scaling. If
        /// scaling throws (for example on a null bitmap), it reports "NotBmpScaleError" and returns
        /// the app icon decoded at its own size.
        /// </summary>
        public static global::Android.Graphics.Bitmap ScaledBitmap(Context context, global::Android.Graphics.Bitmap original)
        {
            try
            {
                var resources = context.Resources;
                var height = resources.GetDimensionPixelSize(Resource.Dimension.notification_large_icon_height);
                var width = resources.GetDimensionPixelSize(Resource.Dimension.notification_large_icon_width);
                return global::Android.Graphics.Bitmap.CreateScaledBitmap(original, width, height, false);
            }
            catch (Exception ex)
            {
                Utility.UpdateHockey("NotBmpScaleError", new System.Collections.Generic.Dictionary<string, string>
                {
                    {"User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null"},
                    {"Message", ex.Message },
                }, true);
                return global::Android.Graphics.BitmapFactory.DecodeResource(context.Resources, Resource.Drawable.icon);
            }
        }

        private void SetNotification_BigPicture(NChannelType nctype, Context context, NotificationContent content, global::Android.Content.Intent intent, int notification_code)
        {
            var notificationManager = context.GetSystemService(Context.NotificationService) as global::Android.App.NotificationManager;
            var channelId = CreateChannel(notificationManager, nctype);

            NotificationCompat.Builder builder = new NotificationCompat.Builder(context, channelId);
            builder.SetSmallIcon(Utility.GetNotificationIcon(builder, 0), 0);
            var bmp = GetIcon(context, content.url);
            builder.SetLargeIcon(ScaledBitmap(context, bmp));

            builder.SetSound(global::Android.Media.RingtoneManager.GetDefaultUri(global::Android.Media.RingtoneType.Notification));

            builder.SetContentIntent(OpenNotification(context, intent));
            builder.SetAutoCancel(true);

            builder.SetContentText(content.message);
            builder.SetContentTitle(content.title);

            NotificationCompat.BigPictureStyle textstyle = new NotificationCompat.BigPictureStyle();
            // The expanded view shows the unscaled bitmap from GetIcon, while the collapsed large
            // icon uses the scaled copy. The message doubles as the summary line under the
            // picture.
            textstyle.BigPicture(bmp);
            textstyle.SetBigContentTitle(content.title);
            textstyle.SetSummaryText(content.message);
            builder.SetStyle(textstyle);

            notificationManager.Notify(notification_code, builder.Build());
        }

        /// <summary>
        /// Plain variant with only a title and text, and no expanded style.
        /// </summary>
        private void SetNotification(NChannelType nctype, Context context, NotificationContent content, global::Android.Content.Intent intent, int notification_code)
        {
            var notificationManager = context.GetSystemService(Context.NotificationService) as global::Android.App.NotificationManager;
            var channelId = CreateChannel(notificationManager, nctype);

            NotificationCompat.Builder builder = new NotificationCompat.Builder(context, channelId);
            builder.SetSmallIcon(Utility.GetNotificationIcon(builder, 0), 0);
            var bmp = GetIcon(context, content.url);
            builder.SetLargeIcon(ScaledBitmap(context, bmp));

            builder.SetSound(global::Android.Media.RingtoneManager.GetDefaultUri(global::Android.Media.RingtoneType.Notification));

            builder.SetContentIntent(OpenNotification(context, intent));
            builder.SetAutoCancel(true);

            builder.SetContentText(content.message);
            builder.SetContentTitle(content.title);

            notificationManager.Notify(notification_code, builder.Build());
        }

        private void SetNotification_Sms(NChannelType nctype, Context context, NotificationContent content, global::Android.Content.Intent intent,
            int notification_code, string summary = null)
        {
            var notificationManager = context.GetSystemService(Context.NotificationService) as global::Android.App.NotificationManager;
            var channelId = CreateChannel(notificationManager, nctype);

            NotificationCompat.Builder builder = new NotificationCompat.Builder(context, channelId);
            builder.SetSmallIcon(Utility.GetNotificationIcon(builder, 0), 0);
            var bmp = GetIcon(context, content.url);
            builder.SetLargeIcon(ScaledBitmap(context, bmp));

            builder.SetSound(global::Android.Media.RingtoneManager.GetDefaultUri(global::Android.Media.RingtoneType.Notification));

            // "notid" tells whatever handles the Confirm or Cancel broadcast which notification it
            // came from.
            intent.PutExtra("notid", notification_code);

            builder.AddAction(global::Android.Resource.Drawable.IcMenuSend, "Confirm", OpenNotificationSmsConfirm(context, intent));

           // The Cancel button sends action "SmsCancel", while Confirm sends the action carried by
           // the passed intent.
           var intent1 = new Intent("SmsCancel");
            intent1.PutExtra("notid", notification_code);

            builder.AddAction(global::Android.Resource.Drawable.IcMenuCloseClearCancel, "Cancel", OpenNotificationSmsConfirm(context, intent1));

            // No content intent is set here, so only the two buttons act. Ongoing with AutoCancel
            // off keeps the notification from being swiped away; it stays until something cancels
            // its id.
            builder.SetAutoCancel(false).SetOngoing(true).SetPriority(NotificationCompat.PriorityMax);

            builder.SetContentText(content.message);
            builder.SetContentTitle(content.title);

            NotificationCompat.BigTextStyle textstyle = new NotificationCompat.BigTextStyle();
            textstyle.BigText(content.message);
            textstyle.SetBigContentTitle(content.title);
            // performAction passes "email sent", so that text becomes the summary for SmsConfirm
            // pushes.
            textstyle.SetSummaryText(!string.IsNullOrEmpty(summary) ? summary : "Galvevel");

            builder.SetStyle(textstyle);

            notificationManager.Notify(notification_code, builder.Build());
        }
    }
}
