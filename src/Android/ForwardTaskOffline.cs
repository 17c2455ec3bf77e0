/*
 * Prepares a forward of a locally stored mail and then opens the compose screen. OnPreExecute
 * disables the action view so it cannot be tapped twice. The background step builds the forward
 * message with SmtpTasks.ForwardOffline from the current user's database and stores it in the
 * static Mail.ForwardMessage_OfflineSend. If that succeeds, OnPostExecute starts SendMail with
 * MessageType "Forward". On failure nothing opens and the error message is not shown to the user.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;

namespace Shared.Sydero.Android
{
    public class ForwardTaskOffline : AsyncTask
    {
        private Activity context;
        private string result;
        private TextView action;
        private string uid;

        protected override void OnPreExecute()
        {
            result = "Loading ...";
            action.Enabled = false;
        }

        public ForwardTaskOffline(Activity context, TextView action, string uid)
        {
            this.context = context;
            this.action = action;
            this.uid = uid;
        }

        protected override void OnProgressUpdate(params Java.Lang.Object[] values)
        {
            base.OnProgressUpdate(values);
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            try
            {
                {
                    var smtp = new SmtpTasks(new Utilities.HockeyIHelper());

                    // The static is set on the worker thread before OnPostExecute runs, so it is
                    // already filled when SendMail is started.
                    Mail.ForwardMessage_OfflineSend = smtp.ForwardOffline(uid, Folder.DataBasePath_Current_User(Mail.CurrentUser.Address));
                    result = "Success!";
                }
            }
            catch (Exception ex)
            {
                result = ex.Message;
            }
            return null;
        }

        public void NavigateMessage(string type)
        {
            Intent intent = new Intent(context, typeof(SendMail));
            intent.PutExtra("MessageType", type);
            context.StartActivity(intent);
        }

        protected override void OnPostExecute(Java.Lang.Object result)
        {
            // This must match the exact text set at 341; an exception message never matches, so a
            // failure skips navigation.
            if (this.result == "Success!")
            {
                NavigateMessage("Forward");
            }

            // Re-enabled on both paths so the user can retry after a failure.
            action.Enabled = true;
        }
    }
}
