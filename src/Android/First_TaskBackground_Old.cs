using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Shared.Sydero.Android.Utilities;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// The older sign-in's data load: the account list is already saved (LoginTask_Old), so this
    /// only prepares the current user's database, loads the first Inbox mails, closes the splash
    /// (when there is one) and opens the home screen.
    /// </summary>
    public class First_TaskBackground_Old : AsyncTask
    {
        private Activity context;
        private InitSplashDialog_Email dialog;
        private string result;

        public First_TaskBackground_Old(Activity context, InitSplashDialog_Email dialog)
        {
            this.context = context;
            this.dialog = dialog;
        }

        protected override void OnPreExecute()
        {
            TaskHelper.Is_First_TaskBackgroundRunning = true;
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            try
            {
                App.InitLogin(false);
                string email = Mail.CurrentUser.Address;
                Folder.Init_DB_UserSpecific(email);

                if (((App)global::Android.App.Application.Context).IsInternetWorking)
                {
                    new ImapTasks(new HockeyIHelper()).GetAfterLastUidList("1", Folder.DataBasePath_Accounts_User(), Folder.DataBasePath_Current_User(email), Folder.Folder_Inline_File, ImapConstants.Folder_Inbox);
                }
                result = "Success";
            }
            catch (Exception e)
            {
                Utility.UpdateHockey("FirstTaskError", new Dictionary<string, string>
                {
                    { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" },
                    { "Error", e.Message }
                }, true);
                result = e.Message;
            }
            return null;
        }

        protected override void OnPostExecute(Java.Lang.Object result)
        {
            TaskHelper.Is_First_TaskBackgroundRunning = false;
            // The account is stored even when the first mails could not be loaded; the next
            // refresh brings them.
            if (dialog != null)
            {
                dialog.Dismiss();
            }
            Intent intent = new Intent(context, typeof(MainActivity));
            intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
            context.StartActivity(intent);
        }
    }
}
