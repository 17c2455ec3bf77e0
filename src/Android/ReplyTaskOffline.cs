/*
 * Prepares a reply or reply-all to a locally stored mail and then opens the compose screen.
 * OnPreExecute disables the action view. The background step builds the reply with
 * SmtpTasks.ReplyOffline, passing replyall through, and stores it in the static
 * Mail.ReplyMessage_OfflineSend. If that succeeds, OnPostExecute starts SendMail with MessageType
 * "ReplyAll" or "Reply". On failure the action is re-enabled but nothing opens and no message is
 * shown.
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
    public class ReplyTaskOffline : AsyncTask
    {
        private Activity context;
        private string result;
        private View action;
        private string uid;
        private bool replyall;

        protected override void OnPreExecute()
        {
            result = "Loading ...";
            action.Enabled = false;
        }

        public ReplyTaskOffline(Activity context, View action, string uid, bool replyall)
        {
            this.context = context;
            this.action = action;
            this.uid = uid;
            this.replyall = replyall;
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

                    // The static is filled on the worker thread before OnPostExecute starts
                    // SendMail, so the compose screen is opened only after the message exists.
                    Mail.ReplyMessage_OfflineSend = smtp.ReplyOffline(uid, Folder.DataBasePath_Current_User(Mail.CurrentUser.Address), replyall);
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
            // The action is re-enabled before any navigation, on both success and failure.
            action.Enabled = true;
            if (this.result == "Success!")
            {
                // For example, replyall true gives MessageType "ReplyAll", matching the reply-all
                // message built at 633.
                NavigateMessage(replyall ? "ReplyAll" : "Reply");
            }
        }
    }
}
