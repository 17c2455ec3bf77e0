/*
 * Saves an outgoing message to the current user's local database on a background thread, records
 * an analytics event that depends on whether the To and CC fields yield any entries, and then
 * returns to the main screen. OnPreExecute disables the send control. DoInBackground leaves its
 * outcome in the result field, and OnPostExecute reads it on the UI thread to choose between an
 * error toast and Navigate. Navigate also starts the send task from this activity before the
 * activity is closed.
 */
using Android.OS;
using Android.App;
using Android.Content;
using Android.Widget;
using Android.Views;

namespace Shared.Sydero.Android
{
    public class GetSmsUsers_Task_Offline : AsyncTask
    {
        private ToastDialog toast;
        private Activity context;
        /// <summary>
        /// Set by DoInBackground to "Success" or to an exception message; OnPostExecute compares it
        /// with the literal "Success".
        /// </summary>
        private string result;
        private TextView action2;
        private OfflineSend message;
        protected override void OnPreExecute()
        {
            // The send button stays disabled until the task finishes, so a second tap cannot queue the
            // same message twice.
            action2.Enabled = false;
            if (context is SendMail)
            {
                var activity = context as SendMail;
                activity.hidekeyboard();
            }
        }
        public GetSmsUsers_Task_Offline(Activity _context, OfflineSend message, TextView action2)
        {
            this.context = _context;
            this.message = message;
            this.action2 = action2;
        }
        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            try
            {
                // The save comes before the address lookups, so an exception while reading To or
                // CC leaves the message stored but still reports that exception's message as the
                // failure.
                updatesent_smsto(message);
                var smstos = UserTasks.Get_EmailsFromAddressList(message.To);
                var smsccs = UserTasks.Get_EmailsFromAddressList(message.CC);
                // Example: two entries returned for To and none for CC give a total of 2 and the
                // "Send Mail Number" event; zero entries in both lists give the "Send Mail Email"
                // event.
                int total = smstos.Count + smsccs.Count;
                if(total>0)
                {
                    Utility.UpdateHockey("Send Mail Number", Mail.CurrentUser.Address, true);
                }
                else {
                    Utility.UpdateHockey("Send Mail Email", Mail.CurrentUser.Address, true);
                }
            
                result = "Success";
            }
            catch (System.Exception e)
            {
                result = e.Message;
            }
            return null;
        }
        public void updatesent_smsto(OfflineSend offlinesend)
        {
            string database_file = Folder.DataBasePath_Current_User(Mail.CurrentUser.Address);
            MailSqlite msqlite = new MailSqlite();
            msqlite.InsertUpdateSingle_OffflineSendItem(offlinesend, database_file);
        }
        /// <summary>
        /// The type argument is not read. When finish is true the calling activity is closed first,
        /// and SingleTop with ClearTop brings an existing MainActivity to the front instead of
        /// stacking a new one.
        /// </summary>
        public void NavigateMessage(string type,bool finish)
        {
            Intent intent = new Intent(context, typeof(MainActivity));
            intent.PutExtra("sendmail", "norefresh");
            intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask | ActivityFlags.ClearTop);
            if(finish)
            {
                context.Finish();
            }
            context.StartActivity(intent);
        }
        public void Navigate()
        {
            action2.Enabled = true;
            Toast.MakeText(context, LanguageConstants.Toast_Mail_Sent, ToastLength.Short).Show();
            // Starts the send task with this activity as context before NavigateMessage finishes
            // the activity.
            TaskHelper.Run_SendTask(context, false);
            NavigateMessage("Send",true);
        }
        protected override void OnPostExecute(Java.Lang.Object result)
        {
            // Navigate runs only when the message was stored; otherwise the button is re-enabled
            // and the error is shown.
            if (this.result != "Success")
            {
                action2.Enabled = true;
                Toast.MakeText(context, this.result, ToastLength.Short).Show();
                return;
            }
            Navigate();
        }
    }

}
