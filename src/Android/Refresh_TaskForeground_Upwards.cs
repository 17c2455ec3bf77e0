/*
 * Fetches mail newer than the newest message stored for a folder and adds it to the top of a list.
 * TaskHelper.Is_ForeGroundRefreshTaskRunning and the
 * "ForegroundMailsStarted_Upwards"/"ForegroundMailsEnded_Upwards" messages mark the start and end
 * of the run. In the background it renews the login, expunges, finds the greatest stored uid for
 * the folder, asks ImapTasks for the messages after it, and records a trace event. On the UI
 * thread any new mail goes to IMailUpdate.AddMailsToTop. Unlike the downward task, it does not
 * touch TaskHelper.loadmore or a loading indicator.
 */
using Android.OS;
using Android.App;
using Android.Content;
using Android.Widget;
using Shared.Sydero.Android.Utilities;
using System.Collections.Generic;
using System;
using MailKit.Net.Smtp;
using MimeKit;
using Android.Support.V4.App;

namespace Shared.Sydero.Android
{
    public class Refresh_TaskForeground_Upwards : AsyncTask
    {
        private Context context;
        private string result;
        private string foldername;
        /// <summary>
        /// Starts empty so OnPostExecute can read Count even when the background work fails before
        /// assigning it.
        /// </summary>
        List<SMailTable> mails;
        IMailUpdate mailUpdate;
        protected override void OnPreExecute()
        {
            // This shared flag is raised before the background work starts and cleared as the last
            // step of OnPostExecute.
            TaskHelper.Is_ForeGroundRefreshTaskRunning = true;
            ServiceHelper.sendMessageToActivity(context, "ForegroundMailsStarted_Upwards");
        }
        public Refresh_TaskForeground_Upwards(Context _context, string foldername, IMailUpdate mailUpdate)
        {
            this.context = _context;
            this.foldername = foldername;
            mails = new List<SMailTable>();
            this.mailUpdate = mailUpdate;
        }
        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            if (((App)global::Android.App.Application.Context).IsInternetWorking)
            {
                try
                {
                    App.InitLogin(false);
                    string database_file = Folder.DataBasePath_Current_User(Mail.CurrentUser.Address);
                    ImapTasks mailkit = new ImapTasks(new HockeyIHelper());
                    mailkit.Expunge(database_file, Folder.DataBasePath_Accounts_User());
                    //1.Get The List of Mails on given Database and folder
                    MailSqlite msqlite = new MailSqlite();
                    // The greatest stored uid for this folder is empty when the folder has no
                    // local mail, which leads to the fallback branch below.
                    string last_uid = msqlite.GetGreatestUuid(database_file, foldername);
                    // The full row is loaded so its Uid and FolderName can drive the fetch.
                    MailTable last_uid_MailTable = !string.IsNullOrEmpty(last_uid) ? msqlite.GetSingle_Mail(last_uid, database_file) : null;
                    if (last_uid_MailTable != null)
                    {
                        // When a stored mail exists, its own FolderName is used rather than the
                        // constructor's foldername.
                        mails = mailkit.GetAfterLastUidList(last_uid_MailTable.Uid,
                        Folder.DataBasePath_Accounts_User(),
                        database_file,
                        Folder.Folder_Inline_File, last_uid_MailTable.FolderName);
                    }
                    else
                    {
                        // With no stored mail, the string "1" is passed as the starting uid,
                        // together with the folder name given to the constructor.
                        mails = mailkit.GetAfterLastUidList("1",
                        Folder.DataBasePath_Accounts_User(),
                        database_file,
                        Folder.Folder_Inline_File, foldername);
                    }
                    TraceEventHelper traceEventHelper = new TraceEventHelper();
                    msqlite.InsertUpdateSingle_TraceEvent(traceEventHelper.Event_Mail_Refresh_Foreground, database_file);
                    result = "Success";
                    // The business UI entry is stored only when new mail arrived.
                    if (mails != null && mails.Count > 0)
                    {
                        BuzzHolderHelper.StoreBusinessUi(context,
                           "Refresh_TaskBackground_Upwards",
                           BuzzHolderHelper.StoreBuzzType.MAILSONLY);
                    }
                }
                catch (Exception e)
                {
                    result = e.Message;
                }
            }
            else
            {
                result = "NoInternet";
            }
            return null;
        }
        protected override void OnPostExecute(Java.Lang.Object result)
        {
            // Nothing is prepended on failure or when no new mail arrived.
            if (this.result == "Success" && mails.Count > 0)
            {
                if (mailUpdate != null)
                {
                    mailUpdate.AddMailsToTop(mails);
                }

            }

            // The end message is sent on every outcome, since DoInBackground catches its
            // exceptions.
            ServiceHelper.sendMessageToActivity(context, "ForegroundMailsEnded_Upwards");
            TaskHelper.Is_ForeGroundRefreshTaskRunning = false;
        }

    }

}
