using Android.Content;
using Android.OS;
using Shared.Sydero.Android.Utilities;
using System;
using System.Collections.Generic;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// Fills in the bodies the Gmail and Outlook syncs left empty (they fetch headers only), for
    /// each linked account in turn.
    /// </summary>
    public class Refresh_TaskBackground_Others_Body : AsyncTask
    {
        Context context;
        MailSqlite sqlite;
        int filled = 0;

        public Refresh_TaskBackground_Others_Body(Context _context)
        {
            context = _context;
            sqlite = new MailSqlite();
        }

        protected override void OnPreExecute()
        {
            TaskHelper.Is_BackGroundRefreshTaskOthersBodyRunning = true;
        }

        /// <summary>
        /// One account's failure is reported and does not stop the other account.
        /// </summary>
        private void FillBodies(string userpath, string email)
        {
            try
            {
                string dbpath = Folder.DataBasePath_Current_User(email);
                List<MailTable> list = sqlite.GetList_MailsEmptyBody(dbpath, "Inbox");
                if (list != null && list.Count > 0)
                {
                    UserLogin user = sqlite.GetUserbyId(userpath, email);
                    new ImapTasks(new HockeyIHelper()).UpdateBodyMultiple(list, user, dbpath, Folder.Folder_Inline_File, "Inbox");
                    filled += list.Count;
                }
            }
            catch (Exception e)
            {
                Utility.UpdateHockey("BackgroundBodyError", new Dictionary<string, string>
                {
                    { "User", email },
                    { "Error", e.Message }
                }, true);
            }
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            if (((App)global::Android.App.Application.Context).IsInternetWorking)
            {
                App.InitLogin(false);
                string userpath = Folder.DataBasePath_Accounts_User();

                if (Mail.CurrentUser_Gmail != null)
                {
                    FillBodies(userpath, Mail.CurrentUser_Gmail.Address);
                }

                if (Mail.CurrentUser_Outlook != null)
                {
                    FillBodies(userpath, Mail.CurrentUser_Outlook.Address);
                }
            }
            return null;
        }

        protected override void OnPostExecute(Java.Lang.Object result)
        {
            if (filled > 0)
            {
                ServiceHelper.sendMessageToActivity(context, Constants.NewMails);
            }
            TaskHelper.Is_BackGroundRefreshTaskOthersBodyRunning = false;
        }
    }
}
