using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Support.V4.App;
using Android.Widget;
using Java.Util;
using Shared.Sydero.Android.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// Background fetch of new Inbox mail for the current (Wondermail) account. It runs when the
    /// mails refresh frequency has passed since the last background fetch, when the inbox is empty,
    /// or when forced (a sync push); new mail is notified unless Wondermail notifications are off.
    /// </summary>
    public class Refresh_TaskBackground : AsyncTask
    {
        /// <summary>
        /// Fixed id, so each new notification replaces the previous one.
        /// </summary>
        const int not_code = 100000000;

        Context context;
        bool forcerun;
        string result;
        string email;
        bool first = false;
        List<SMailTable> mails;
        MailSqlite sqlite;
        TraceEventHelper eve_helper;

        public Refresh_TaskBackground(Context _context, bool forcerun)
        {
            context = _context;
            this.forcerun = forcerun;
            mails = new List<SMailTable>();
            sqlite = new MailSqlite();
            eve_helper = new TraceEventHelper();
        }

        protected override void OnPreExecute()
        {
            // Cleared in OnPostExecute, which runs on every path.
            TaskHelper.Is_BackGroundRefreshTaskRunning = true;
            ServiceHelper.sendMessageToActivity(context, Constants.BackgroundMailsStarted);
        }

        public void updateStatus(string message)
        {
            Intent intent = new Intent(Constants.RefreshTask_Status);
            intent.PutExtra("RefreshTask_Message", message);
            TaskHelper.RefreshTask_CurrentStatus = message;
            context.SendBroadcast(intent);
        }

        /// <summary>
        /// True when no background fetch is stored or the last one is older than the saved
        /// refresh frequency in minutes.
        /// </summary>
        private bool IsDue(string dbpath)
        {
            var minutes = Utility.GetSavedReference(context, Constants.Settings_Key_RefreshRate_Mails, Constants.Settings_Value_RefreshRate_Mails_Default);
            var last = sqlite.GetSingle_TraceEvent(eve_helper.Event_Mail_Refresh_Background.Uid, dbpath);
            return last == null || last.Timestamp.AddMinutes(int.Parse(minutes)) < DateTime.UtcNow;
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            if (((App)global::Android.App.Application.Context).IsInternetWorking)
            {
                try
                {
                    App.InitLogin(false);
                    if (Mail.CurrentUser == null)
                    {
                        result = "NoUser";
                        return null;
                    }

                    email = Mail.CurrentUser.Address;
                    string userpath = Folder.DataBasePath_Accounts_User();
                    string dbpath = Folder.DataBasePath_Current_User(email);

                    // -1 means the user database does not exist yet; its first fill is not notified.
                    int count = sqlite.FindCount_Mail(dbpath, "Inbox");
                    if (count == -1)
                    {
                        Folder.Init_DB_UserSpecific(email);
                    }
                    first = count <= 0;

                    if (forcerun || count <= 0 || IsDue(dbpath))
                    {
                        updateStatus(Constants.RefreshTask_Status_Refreshing_Started);
                        ImapTasks mailkit = new ImapTasks(new HockeyIHelper());
                        // Queued deletes go to the server before the highest stored uid is read.
                        mailkit.Expunge(dbpath, userpath);

                        string last_uid = sqlite.GetGreatestUuid(dbpath, "Inbox");
                        MailTable last = !string.IsNullOrEmpty(last_uid) ? sqlite.GetSingle_Mail(last_uid, dbpath) : null;
                        mails = mailkit.GetAfterLastUidList(last != null ? last.Uid : "1", userpath, dbpath, Folder.Folder_Inline_File, last != null ? last.FolderName : "Inbox");

                        // Stamped only after the fetch returned, so a failed fetch is retried on
                        // the next run.
                        sqlite.InsertUpdateSingle_TraceEvent(eve_helper.Event_Mail_Refresh_Background, dbpath);

                        if (mails != null && mails.Count > 0)
                        {
                            BuzzHolderHelper.StoreBusinessUi(context, "Refresh_TaskBackground", BuzzHolderHelper.StoreBuzzType.MAILSONLY);
                        }
                    }
                    result = "Success";
                }
                catch (Exception e)
                {
                    result = e.Message;
                    Utility.UpdateHockey("BackgroundRefreshError", new Dictionary<string, string>
                    {
                        { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" },
                        { "Error", e.Message }
                    }, true);
                }
            }
            else
            {
                result = "NoInternet";
            }
            return null;
        }

        private PendingIntent OpenApp()
        {
            Intent intent = new Intent(context, typeof(MainActivity));
            intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.ClearTop);
            int timeInMillis = (int)Calendar.Instance.TimeInMillis;
            return PendingIntent.GetActivity(context, timeInMillis, intent, PendingIntentFlags.UpdateCurrent);
        }

        /// <summary>
        /// Posts only when the Wondermail notification setting is "true" (the default). One mail
        /// shows its sender and subject; more show the count and one line per mail.
        /// </summary>
        private void Notification()
        {
            string allow = Utility.GetSavedReference(context, "Settings_Value_Push", "true");
            if (!allow.Equals("true"))
            {
                return;
            }

            NotificationManager notificationManager = context.GetSystemService(Context.NotificationService) as NotificationManager;
            string CHANNEL_ID = LocalNotificationHelper.CreateChannel(notificationManager, NChannelType.Galvevel);

            NotificationCompat.Builder builder = new NotificationCompat.Builder(context, CHANNEL_ID);
            Bitmap icon = BitmapFactory.DecodeResource(context.Resources, Resource.Drawable.icon);
            builder.SetSmallIcon(Utility.GetNotificationIcon(builder, 0));
            builder.SetLargeIcon(LocalNotificationHelper.ScaledBitmap(context, icon));
            builder.SetSound(RingtoneManager.GetDefaultUri(RingtoneType.Notification));
            builder.SetAutoCancel(true);
            builder.SetContentIntent(OpenApp());

            SMailTable smail = mails.FirstOrDefault();
            if (mails.Count == 1)
            {
                string title = HtmlUtilities.UppercaseFirst(HtmlUtilities.ExtractNameFromEmailFrom(smail.From));
                builder.SetContentTitle(title);
                builder.SetContentText(smail.Subject);

                NotificationCompat.BigTextStyle bigText = new NotificationCompat.BigTextStyle();
                bigText.BigText(smail.Subject);
                bigText.SetBigContentTitle(title);
                bigText.SetSummaryText(email);
                builder.SetStyle(bigText);
            }
            else
            {
                string title = $"{mails.Count} New Emails";
                builder.SetContentTitle(title);
                builder.SetContentText(email);

                NotificationCompat.InboxStyle inbox = new NotificationCompat.InboxStyle();
                mails.ForEach(x => inbox.AddLine($"{HtmlUtilities.UppercaseFirst(HtmlUtilities.ExtractNameFromEmailFrom(x.From))} - {x.Subject}"));
                inbox.SetBigContentTitle(title);
                inbox.SetSummaryText(email);
                builder.SetStyle(inbox);
            }

            notificationManager.Notify(not_code, builder.Build());
        }

        protected override void OnPostExecute(Java.Lang.Object result)
        {
            try
            {
                if (this.result == "Success")
                {
                    if (mails != null && mails.Count > 0)
                    {
                        updateStatus(Constants.RefreshTask_Status_NewMailsFound);
                        if (!first)
                        {
                            Notification();
                        }
                        ServiceHelper.sendMessageToActivity(context, Constants.NewMails);
                        ServiceHelper.sendMessageToActivity(context, Constants.NewMailsHome);
                        ServiceHelper.sendMessageToActivity(context, Constants.NewBusiness);
                    }
                    else
                    {
                        updateStatus(Constants.RefreshTask_Status_NoMailsFound);
                    }
                }
                else if (this.result == "NoInternet")
                {
                    updateStatus(Constants.RefreshTask_Status_Refreshing_NoInternet);
                }
                else if (this.result != "NoUser")
                {
                    updateStatus(Constants.RefreshTask_Status_Refreshing_Failed);
                }
            }
            catch (Exception ex)
            {
                Utility.UpdateHockey("BackgroundRefreshError", new Dictionary<string, string>
                {
                    { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" },
                    { "Error", ex.Message }
                }, true);
            }

            TaskHelper.Is_BackGroundRefreshTaskRunning = false;
            ServiceHelper.sendMessageToActivity(context, Constants.BackgroundMailsEnded);
            updateStatus(Constants.RefreshTask_Status_Dismiss);
        }
    }
}
