/*
 * Loads older mail that comes before a chosen message, to be appended at the bottom of a list.
 * TaskHelper.Is_ForeGroundRefreshTaskRunning, TaskHelper.loadmore and the
 * "ForegroundMailsStarted_Downwards"/"ForegroundMailsEnded_Downwards" messages mark the start and
 * end of the run for other code. In the background it renews the login, expunges, finds the
 * selected mail by uid, asks ImapTasks for the messages before that mail's Uid in its folder, and
 * records a trace event. Back on the UI thread the loading indicator is turned off and the results
 * go to IMailUpdate.AddMailsToBottom.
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
    public class Refresh_TaskForeground_Downwards : AsyncTask
    {
        private BaseFragment context;
        private IMailUpdate mailUpdate;
        private string result;
        private string uid;
        /// <summary>
        /// Starts empty so OnPostExecute can read Count even when the background work fails before
        /// assigning it.
        /// </summary>
        List<SMailTable> mails;
        protected override void OnPreExecute()
        {
            // AddItemNotify(true) here pairs with AddItemNotify(false) in OnPostExecute; both
            // calls run on the UI thread.
            if (mailUpdate != null)
            {
                mailUpdate.AddItemNotify(true);
            }
            // These static flags are shared with other tasks, so they are set before any
            // background work begins.
            TaskHelper.Is_ForeGroundRefreshTaskRunning = true;
            TaskHelper.loadmore = true;
            ServiceHelper.sendMessageToActivity(context.Activity, "ForegroundMailsStarted_Downwards");
        }
        public Refresh_TaskForeground_Downwards(BaseFragment _context, IMailUpdate mailUpdate,string uid)
        {
            this.context = _context;
            this.mailUpdate = mailUpdate;
            this.uid = uid;
            mails = new List<SMailTable>();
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
                    // Expunge runs first, on the same database file the selected mail is then read
                    // from.
                    mailkit.Expunge(database_file, Folder.DataBasePath_Accounts_User());
                    MailSqlite msqlite = new MailSqlite();

                    // The selected mail's stored Uid and FolderName set where the older-mail fetch
                    // begins, not the raw uid argument.
                    MailTable selectedMailTable = msqlite.GetSingle_Mail(uid, database_file);
                    
                    // The returned list is what gets appended at the bottom; the inline-file
                    // folder is passed so the fetch can place embedded content there.
                    mails = mailkit.GetBeforeLastUidList(Folder.DataBasePath_Accounts_User(),
                    database_file,
                    Folder.Folder_Inline_File, selectedMailTable.Uid, selectedMailTable.FolderName);
                    TraceEventHelper traceEventHelper = new TraceEventHelper();
                    msqlite.InsertUpdateSingle_TraceEvent(traceEventHelper.Event_Mail_Refresh_Foreground, database_file);
                    result = "Success";
                    // The business UI entry is stored only when at least one older mail was
                    // fetched.
                    if (mails != null && mails.Count > 0)
                    {
                        BuzzHolderHelper.StoreBusinessUi(context.Activity,
                           "Refresh_TaskBackground_Downwards",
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

            if (mailUpdate != null)
            {
                mailUpdate.AddItemNotify(false);
            }

            // Because Count is never negative, any successful run is passed to AddMailsToBottom,
            // even when the list is empty.
            if (this.result == "Success" && mails.Count >= 0)
            {
                if (mailUpdate != null)
                {
                    mailUpdate.AddMailsToBottom(mails);
                }

            }
            // These run on every outcome, because DoInBackground catches its exceptions and always
            // reaches OnPostExecute.
            TaskHelper.Is_ForeGroundRefreshTaskRunning = false;
            TaskHelper.loadmore = false;
            ServiceHelper.sendMessageToActivity(context.Activity, "ForegroundMailsEnded_Downwards");
        }

    }

}
