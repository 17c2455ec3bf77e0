/*
 * Syncs the Gmail and Outlook inboxes of the current users in the background, then posts local
 * notifications for newly fetched mail. DoInBackground requires internet, loads keyword filters
 * from the accounts database and runs Gmail, then Outlook. Each provider fetches Inbox mail when
 * its refresh event is due or its inbox is empty, records the event and fills its mail list.
 * OnPostExecute notifies per provider unless that inbox was new or empty, starts the body task
 * when a sync ran, and always clears the running flag that OnPreExecute set.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Widget;
using Java.Lang;
using Java.Util;
using Newtonsoft.Json;
using Shared.Sydero.Android.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using Environment = Android.OS.Environment;
using RemoteViews = Android.Widget.RemoteViews;

namespace Shared.Sydero.Android
{
    public class Refresh_TaskBackground_Others : AsyncTask
    {
        const int col_code_gmail = 1;
        /// <summary>
        /// These are fixed notification ids, so each new Gmail or Outlook notification replaces the
        /// previous one for that provider. The same values serve as the codes that SetNotification
        /// switches on.
        /// </summary>
        const int not_code_gmail = 100000001;

        const int col_code_outlook = 2;
        const int not_code_outlook = 100000002;

        Context context;

        string result_gmail;
        string result_outlook;
        List<SMailTable> mails_gmail;
        List<SMailTable> mails_outlook;
        List<string> filters;
        MailSqlite sqlite;
        /// <summary>
        /// One helper supplies the event names and the last-refreshed check for both providers.
        /// </summary>
        TraceEventHelper eve_helper;

        protected override void OnPreExecute()
        {
            // This is cleared again at the end of OnPostExecute on every path.
            TaskHelper.Is_BackGroundRefreshTaskOthersRunning = true;
        }

        /// <summary>
        /// Set when a provider's inbox held no mail before this run. SetNotification then skips
        /// that provider's notification.
        /// </summary>
        bool firstgmail = false;
        bool firstoutlook = false;

        string result = string.Empty;
        /// <summary>
        /// These become true only when a provider actually synced. Either one makes OnPostExecute
        /// start the mail body task.
        /// </summary>
        bool shouldrun_gmail = false;
        bool shouldrun_outlook = false;

        public Refresh_TaskBackground_Others(Context _context)
        {
            context = _context;
            sqlite = new MailSqlite();
            mails_gmail = new List<SMailTable>();
            mails_outlook = new List<SMailTable>();
            filters = new List<string>();
            eve_helper = new TraceEventHelper();
        }

        /// <summary>
        /// Sends a broadcast with action "RefreshTask_Status" and the message as extra
        /// "RefreshTask_Message". The message is also kept in TaskHelper.RefreshTask_CurrentStatus,
        /// so it can be read later without receiving the broadcast.
        /// </summary>
        public void updateStatus(string message)
        {
            Intent intent = new Intent("RefreshTask_Status");
            intent.PutExtra("RefreshTask_Message", message);
            TaskHelper.RefreshTask_CurrentStatus = message;
            context.SendBroadcast(intent);
        }

        /// <summary>
        /// With no Gmail user, this returns without setting result_gmail, so OnPostExecute treats
        /// Gmail as not having run.
        /// </summary>
        public void Gmail(string userpath)
        {
            try
            {
                if (Mail.CurrentUser_Gmail != null)
                {
                    string email = Mail.CurrentUser_Gmail.Address;
                    UserLogin userlogin = sqlite.GetUserbyId(userpath, email);

                    string dbpath = Folder.DataBasePath_Current_User(email);

                    string hours = @"20";
                    // The refresh event, checked with the 20-hour argument, decides whether a sync
                    // is due. An empty inbox forces a sync regardless.
                    bool flag = eve_helper.EventLastRefreshed(dbpath, eve_helper.Event_Mail_Refresh_Background_Gmail, int.Parse(hours));

                    // A count of -1 marks an inbox whose database is missing. The user database is
                    // created here, but since -1 is not 0, only the event flag can trigger a sync
                    // then.
                    int count = sqlite.FindCount_Mail(dbpath, "Inbox");

                    if (count == -1)
                    {
                        Folder.Init_DB_UserSpecific(email);
                        this.firstgmail = true;
                    }

                    // Example: with 50 mails in the inbox and the event not due, nothing is
                    // fetched and mails_gmail stays the empty list from the constructor. With 0
                    // mails, a sync runs even when the event is not due.
                    if (flag || count == 0)
                    {
                        shouldrun_gmail = true;
                        updateStatus($"Syncing mails from {email}");
                        ImapTasks task = new ImapTasks(new HockeyIHelper());
                        // The fetcher receives the current inbox count and the keyword filters
                        // loaded in DoInBackground. The list it returns drives both the
                        // notification and the totals in OnPostExecute.
                        this.mails_gmail = task.GetOtherIMails(filters, count, userlogin, dbpath, Folder.Folder_Inline_File, "Inbox");
                        // The refresh event is recorded only after the fetch returns. If the fetch
                        // throws, the event is not recorded and result_gmail holds the error
                        // message.
                        sqlite.InsertUpdateSingle_TraceEvent(eve_helper.Event_Mail_Refresh_Background_Gmail, dbpath);
                        updateStatus($"Synced mails from {email}");
                        // This keeps the -1 case above. After creating the database, count is
                        // still -1, so firstgmail stays true and those mails do not notify.
                        this.firstgmail = (count == 0 || count == -1) ? true : false;

                        // A null result from the fetch is tolerated here. New business data is
                        // stored and "NewBusiness" is sent before OnPostExecute runs.
                        if (this.mails_gmail != null && this.mails_gmail.Count > 0)
                        {
                            BuzzHolderHelper.StoreBusinessUi(context, "Refresh_TaskBackground_Others_Gmail", BuzzHolderHelper.StoreBuzzType.MAILSONLY);
                            ServiceHelper.sendMessageToActivity(context, "NewBusiness");
                        }
                    }

                    // This is also reached when no sync was due, so "Success" means the check
                    // completed, not that mail was fetched.
                    this.result_gmail = "Success";
                }
            }
            catch (System.Exception e)
            {
                this.result_gmail = e.Message;
            }
        }

        /// <summary>
        /// Works like Gmail for the Outlook user, with its own refresh event and its own result,
        /// first-run and shouldrun fields.
        /// </summary>
        public void Outlook(string userpath)
        {
            try
            {
                if (Mail.CurrentUser_Outlook != null)
                {
                    string email = Mail.CurrentUser_Outlook.Address;
                    UserLogin userlogin = sqlite.GetUserbyId(userpath, email);

                    string dbpath = Folder.DataBasePath_Current_User(email);

                    string hours = @"20";
                    bool flag = eve_helper.EventLastRefreshed(dbpath, eve_helper.Event_Mail_Refresh_Background_Outlook, int.Parse(hours));

                    int count = sqlite.FindCount_Mail(dbpath, "Inbox");

                    if (count == -1)
                    {
                        Folder.Init_DB_UserSpecific(email);
                        this.firstoutlook = true;
                    }

                    // This uses the same gate as Gmail: a due refresh event or an empty inbox.
                    if (flag || count == 0)
                    {
                        shouldrun_outlook = true;
                        updateStatus($"Syncing mails from {email}");
                        ImapTasks task = new ImapTasks(new HockeyIHelper());
                        this.mails_outlook = task.GetOtherIMails(filters, count, userlogin, dbpath, Folder.Folder_Inline_File, "Inbox");
                        sqlite.InsertUpdateSingle_TraceEvent(eve_helper.Event_Mail_Refresh_Background_Outlook, dbpath);
                        updateStatus($"Synced mails from {email}");
                        // As with Gmail, a freshly created database (count -1) does not notify.
                        // A previously empty inbox also stays silent.
                        this.firstoutlook = (count == 0 || count == -1) ? true : false;

                        if (this.mails_outlook != null && this.mails_outlook.Count > 0)
                        {
                            BuzzHolderHelper.StoreBusinessUi(context, "Refresh_TaskBackground_Others_Outlook", BuzzHolderHelper.StoreBuzzType.MAILSONLY);
                            ServiceHelper.sendMessageToActivity(context, "NewBusiness");
                        }
                    }

                    this.result_outlook = "Success";
                }
            }
            catch (System.Exception e)
            {
                this.result_outlook = e.Message;
            }
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            // Without internet neither provider is checked and both results stay null.
            // OnPostExecute then only clears the running flag and dismisses the status.
            if (((App)global::Android.App.Application.Context).IsInternetWorking)
            {
                try
                {
                    // This runs first, before Gmail and Outlook check Mail.CurrentUser_Gmail and
                    // Mail.CurrentUser_Outlook.
                    App.InitLogin(wondermailonly: false);


                    string dbpath = Folder.DataBasePath_Accounts_User();

                    // Keyword filters come from business details of type KW_MAIL, with empty
                    // values dropped. The same list serves both providers.
                    filters = sqlite.GetBusinessDetailsByBusiness_Type(dbpath, GType.KW_MAIL).
                        Select(x => x.TValue).
                        Where(x => !string.IsNullOrEmpty(x)).
                        ToList();

                     // Gmail and Outlook run one after the other. Each catches its own exceptions,
                     // so a Gmail failure does not stop the Outlook check.
                     Gmail(dbpath);

                    Outlook(dbpath);
                }
                catch (System.Exception ee)
                {
                    result = ee.Message;
                }
            }
            else
            {
                result = "NoInternet";
            }
            return null;
        }

        public PendingIntent OpenApp(string email)
        {
            try
            {
                Intent intent = new Intent(context, typeof(MainActivity));
                Calendar calendar = Calendar.Instance;
                // The current time, cast to int, becomes the request code, so each call normally
                // gets its own PendingIntent. UpdateCurrent replaces the extras only of one with
                // the same code.
                int timeInMillis = (int)calendar.TimeInMillis;
                intent.PutExtra("Screen", "Fragment_BusinessInbox");
                intent.PutExtra("email", email);
                PendingIntent contentIntent = PendingIntent.GetActivity(context, timeInMillis, intent, PendingIntentFlags.UpdateCurrent);


                return contentIntent;
            }
            catch (System.Exception err)
            {
                // On failure a toast shows the error and null is returned, leaving the
                // notification without a tap action.
                Toast.MakeText(context, err.Message, ToastLength.Short).Show();
                return null;
            }
        }

        /// <summary>
        /// Like OpenApp, but targets the mail detail screen and also passes the mail id under
        /// "Body".
        /// </summary>
        public PendingIntent OpenMail(string email, string uuid)
        {
            try
            {
                Intent intent = new Intent(context, typeof(MainActivity));
                Calendar calendar = Calendar.Instance;
                int timeInMillis = (int)calendar.TimeInMillis;
                intent.PutExtra("Screen", "Fragment_BusinessMailDetail");
                intent.PutExtra("email", email);
                intent.PutExtra("Body", uuid);
                PendingIntent contentIntent = PendingIntent.GetActivity(context, timeInMillis, intent, PendingIntentFlags.UpdateCurrent);

                return contentIntent;
            }
            catch (System.Exception err)
            {
                Toast.MakeText(context, err.Message, ToastLength.Short).Show();
                return null;
            }
        }

        private void GmailNotification()
        {
            // A notification is posted only when the saved setting is the string "true". A missing
            // setting defaults to "false".
            string allowGmail = Utility.GetSavedReference(context, "Settings_Key_Push_Gmail", "false");
            if (allowGmail.Equals("true"))
            {
                NotificationManager notificationManager = context.GetSystemService(Context.NotificationService) as NotificationManager;

                // The channel id is obtained before the builder is created, because
                // NotificationCompat.Builder takes it as an argument.
                string CHANNEL_ID = LocalNotificationHelper.CreateChannel(notificationManager, NChannelType.Gmail);

                NotificationCompat.Builder builder = new NotificationCompat.Builder(context, CHANNEL_ID);

                Bitmap icon = BitmapFactory.DecodeResource(context.Resources, Resource.Drawable.gmailIcon);

                builder.SetSmallIcon(Utility.GetNotificationIcon(builder, (int)EmailBoxType.gmail));
                builder.SetLargeIcon(LocalNotificationHelper.ScaledBitmap(context, icon));
                builder.SetSound(RingtoneManager.GetDefaultUri(RingtoneType.Notification));
                builder.SetAutoCancel(true);

                // With one mail, the title is the sender name from From with its first letter
                // uppercased, and the subject fills a big text style. With more, an inbox style
                // lists one "Sender - Subject" line per mail under a count title, e.g. three mails
                // give "3 New Emails".
                SMailTable smail = mails_gmail.FirstOrDefault();
                if (mails_gmail.Count == 1)
                {
                    builder.SetContentIntent(OpenApp(Mail.CurrentUser_Gmail.Address));

                    string title = HtmlUtilities.UppercaseFirst(HtmlUtilities.ExtractNameFromEmailFrom(smail.From));

                    builder.SetContentText(smail.Subject);
                    builder.SetContentTitle(title);

                    NotificationCompat.BigTextStyle bigText = new NotificationCompat.BigTextStyle();
                    bigText.BigText(smail.Subject);
                    bigText.SetBigContentTitle(title);
                    bigText.SetSummaryText(Mail.CurrentUser_Gmail.Address);

                    builder.SetStyle(bigText);
                }
                else if (mails_gmail.Count > 1)
                {
                    builder.SetContentIntent(OpenApp(Mail.CurrentUser_Gmail.Address));

                    string title = $"{mails_gmail.Count} New Emails";

                    builder.SetContentText(Mail.CurrentUser_Gmail.Address);
                    builder.SetContentTitle(title);

                    NotificationCompat.InboxStyle bigText = new NotificationCompat.InboxStyle();
                    mails_gmail.ForEach(x =>
                    {
                        string bodyFinal = $"{HtmlUtilities.UppercaseFirst(HtmlUtilities.ExtractNameFromEmailFrom(x.From))} - {x.Subject}";
                        bigText.AddLine(bodyFinal);
                    });

                    bigText.SetBigContentTitle(title);
                    bigText.SetSummaryText(Mail.CurrentUser_Gmail.Address);

                    builder.SetStyle(bigText);
                }

                // A maximum and progress of zero, with indeterminate false, shows no progress bar.
                builder.SetProgress(0, 0, false);
                notificationManager.Notify(not_code_gmail, builder.Build());
            }
        }

        private void OutlookNotification()
        {
            // Outlook notifications depend on "Settings_Key_Push_Hotmail" and use the same
            // one-mail and many-mail layouts as Gmail.
            string allowOutlook = Utility.GetSavedReference(context, "Settings_Key_Push_Hotmail", "false");
            if (allowOutlook.Equals("true"))
            {
                NotificationManager notificationManager = context.GetSystemService(Context.NotificationService) as NotificationManager;

                string CHANNEL_ID = LocalNotificationHelper.CreateChannel(notificationManager, NChannelType.Outlook);

                NotificationCompat.Builder builder = new NotificationCompat.Builder(context, CHANNEL_ID);

                Bitmap icon = BitmapFactory.DecodeResource(context.Resources, Resource.Drawable.hotmailIcon);

                builder.SetSmallIcon(Utility.GetNotificationIcon(builder, (int)EmailBoxType.hotmail));
                builder.SetLargeIcon(LocalNotificationHelper.ScaledBitmap(context, icon));
                builder.SetSound(RingtoneManager.GetDefaultUri(RingtoneType.Notification));
                builder.SetAutoCancel(true);

                SMailTable smail = mails_outlook.FirstOrDefault();
                if (mails_outlook.Count == 1)
                {
                    builder.SetContentIntent(OpenApp(Mail.CurrentUser_Outlook.Address));

                    string title = HtmlUtilities.UppercaseFirst(HtmlUtilities.ExtractNameFromEmailFrom(smail.From));

                    builder.SetContentText(smail.Subject);
                    builder.SetContentTitle(title);

                    NotificationCompat.BigTextStyle bigText = new NotificationCompat.BigTextStyle();
                    bigText.BigText(smail.Subject);
                    bigText.SetBigContentTitle(title);
                    bigText.SetSummaryText(Mail.CurrentUser_Outlook.Address);

                    builder.SetStyle(bigText);
                }
                else if (mails_outlook.Count > 1)
                {
                    builder.SetContentIntent(OpenApp(Mail.CurrentUser_Outlook.Address));

                    string title = $"{mails_outlook.Count} New Emails";

                    builder.SetContentText(Mail.CurrentUser_Outlook.Address);
                    builder.SetContentTitle(title);

                    NotificationCompat.InboxStyle bigText = new NotificationCompat.InboxStyle();
                    mails_outlook.ForEach(x =>
                    {
                        string bodyFinal = $"{HtmlUtilities.UppercaseFirst(HtmlUtilities.ExtractNameFromEmailFrom(x.From))} - {x.Subject}";
                        bigText.AddLine(bodyFinal);
                    });

                    bigText.SetBigContentTitle(title);
                    bigText.SetSummaryText(Mail.CurrentUser_Outlook.Address);

                    builder.SetStyle(bigText);
                }

                builder.SetProgress(0, 0, false);
                // Reusing not_code_outlook replaces any earlier Outlook notification from this
                // task.
                notificationManager.Notify(not_code_outlook, builder.Build());
            }
        }

        /// <summary>
        /// Any code other than the two notification ids does nothing. Each branch stays silent when
        /// that provider's inbox was new or empty before this sync.
        /// </summary>
        public void SetNotification(int code)
        {
            switch (code)
            {
                case not_code_gmail:
                    if (!firstgmail)
                    {
                        GmailNotification();
                    }
                    break;

                case not_code_outlook:
                    if (!firstoutlook)
                    {
                        OutlookNotification();
                    }
                    break;
            }
        }

        protected override void OnPostExecute(Java.Lang.Object result)
        {
            // Example: Gmail fetched 2 mails and Outlook none. The status becomes "Got new
            // emails", only the Gmail notification is considered, "NewMails" is sent and the body
            // task starts.
            if (result_gmail == "Success" || result_outlook == "Success")
            {
                int count = mails_gmail.Count + mails_outlook.Count;
                if (count > 0)
                {
                    updateStatus("Got new emails");

                    if (mails_gmail.Count > 0)
                    {
                        SetNotification(not_code_gmail);
                    }

                    if (mails_outlook.Count > 0)
                    {
                        SetNotification(not_code_outlook);
                    }

                    ServiceHelper.sendMessageToActivity(context, "NewMails");
                }

                // The body task starts whenever a sync ran, even one that returned no mail.
                if (shouldrun_gmail || shouldrun_outlook)
                {
                    TaskHelper.Run_OtherMailsBodyTask(context);
                }
            }

            // The reset and the dismissal happen on every path, including no internet and
            // failures, so TaskHelper sees the task as finished.
            TaskHelper.Is_BackGroundRefreshTaskOthersRunning = false;

            // The dismiss message goes through updateStatus like any other status, so both
            // broadcast listeners and TaskHelper.RefreshTask_CurrentStatus receive it.
            updateStatus("RefreshTask_Status_Dismiss");
        }
    }
}
