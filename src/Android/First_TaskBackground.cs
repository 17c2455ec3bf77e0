using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Shared.Sydero.Android.Utilities;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// Finishes a sign-in: stores the account as the current one, prepares its database, loads the
    /// first mails of the Inbox and then opens the home screen.
    /// </summary>
    public class First_TaskBackground : AsyncTask
    {
        private AppCompatActivity context;
        private UserLogin item;
        private InitSplashDialog_Status dialog_status;
        private InitSplashDialog_Email dialog;
        private string result;

        public First_TaskBackground(UserLogin item, AppCompatActivity context, InitSplashDialog_Status dialog_status, InitSplashDialog_Email dialog)
        {
            this.item = item;
            this.context = context;
            this.dialog_status = dialog_status;
            this.dialog = dialog;
        }

        protected override void OnPreExecute()
        {
            TaskHelper.Is_First_TaskBackgroundRunning = true;
            dialog.Dismiss();
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            try
            {
                // Every other stored account stays, no longer current; the one just signed in
                // replaces any earlier copy of itself.
                var path = Folder.DataBasePath_Accounts_User();
                MailSqlite msqlite = new MailSqlite();
                var accounts = msqlite.GetList_UserLogins(path).Where(x => x.Email != item.Email).ToList();
                foreach (var login in accounts)
                {
                    login.Is_Current = false;
                }
                accounts.Add(item);
                msqlite.InsertorUpdateList_UserLogin(accounts, path);
                App.InitLoginChanged();
                PublishProgress(20);

                Folder.Init_DB_UserSpecific(item.Email);
                PublishProgress(40);

                if (((App)global::Android.App.Application.Context).IsInternetWorking)
                {
                    new ImapTasks(new HockeyIHelper()).GetAfterLastUidList("1", path, Folder.DataBasePath_Current_User(item.Email), Folder.Folder_Inline_File, ImapConstants.Folder_Inbox);
                }
                PublishProgress(100);
                result = "Success";
            }
            catch (Exception e)
            {
                Utility.UpdateHockey("FirstTaskError", new Dictionary<string, string>
                {
                    { "User", item.Email },
                    { "Error", e.Message }
                }, true);
                result = e.Message;
            }
            return null;
        }

        protected override void OnProgressUpdate(params Java.Lang.Object[] values)
        {
            dialog_status.SetProgress((int)values[0]);
        }

        protected override void OnPostExecute(Java.Lang.Object result)
        {
            TaskHelper.Is_First_TaskBackgroundRunning = false;
            // The account is stored even when the first mails could not be loaded; the next
            // refresh brings them.
            dialog_status.ShowDialog_EnabledStatus((sender, e) =>
            {
                dialog_status.Dismiss();
                Intent intent = new Intent(context, typeof(MainActivity));
                intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
                context.StartActivity(intent);
            });
        }
    }
}
