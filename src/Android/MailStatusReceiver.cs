using System;
using Android.Content;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// Hands the "Status" of each ServiceHelper message (e.g. "SentMails", "DeletedMails") to the
    /// screen that registered it.
    /// </summary>
    public class MailStatusReceiver : BroadcastReceiver
    {
        private Action<string> onstatus;

        public MailStatusReceiver(Action<string> onstatus)
        {
            this.onstatus = onstatus;
        }

        public static IntentFilter Filter()
        {
            return new IntentFilter(Constants.BackgroundMails);
        }

        public override void OnReceive(Context context, Intent intent)
        {
            var status = intent.GetStringExtra(Constants.Status);
            if (!string.IsNullOrEmpty(status))
            {
                onstatus(status);
            }
        }
    }
}
