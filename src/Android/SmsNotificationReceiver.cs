/*
 * Handles broadcasts from SMS notification actions. Every non-empty action is first passed to the
 * MainActivity given at construction, if it is still alive. "SmsCancel" then cancels the
 * notification named by "notid". "SmsConfirm" deserializes the JSON in "NotificationData" and
 * texts the link to a number taken from the first email found in the message, then cancels the
 * notification.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Newtonsoft.Json;
using System;
using System.Linq;

namespace Shared.Sydero.Android
{
    [BroadcastReceiver(Exported = false)]
    [IntentFilter(new[] { "SmsConfirm", "SmsCancel", "SmsNotificationRunTask", "SmsNotificationAsk", "RefreshTask_Status", "SendTask_Status", "SmsNotificationOnline", "SmsNotificationReceiver", "SmsNotificationAction_Cancel", "SmsNotificationAction_Send" }, Categories = new[] { Intent.CategoryDefault })]
    public class SmsNotificationReceiver : BroadcastReceiver
    {
        // This is set at the start of OnReceive, so cancelNotification and sendSms work only after
        // a broadcast has arrived.
        private Context context;
        private MainActivity mainActivity;

        // A public parameterless constructor lets Android instantiate the receiver declared by the
        // attributes.
        public SmsNotificationReceiver() { }
        public SmsNotificationReceiver(MainActivity mainActivity)
        {
            this.mainActivity = mainActivity;
        }

        public void cancelNotification(int id)
        {
            var notificationManager = context.GetSystemService(Context.NotificationService) as NotificationManager;
            notificationManager.Cancel(id);
        }

        // An SMS is sent only when the message holds at least one email address, and the number
        // comes from the first one. The notification is cancelled even when nothing is sent. If an
        // exception occurs first, it is swallowed and the cancel is skipped.
        public void sendSms(NotificationContent content , int id)
        {
            try
            {
                if (content != null)
                {
                    var list_email = !string.IsNullOrEmpty(content.message) ? HtmlUtilities.FindEmails(content.message) : null;
                    if (list_email != null && list_email.Count > 0)
                    {
                        var text = string.Format("I have sent you an email message, please click {0}", content.link);
                        var number = HtmlUtilities.GetNumber(list_email.FirstOrDefault());
                        SmsNotificationHelper.sendSMS(number, text, context);
                    }

                }
                cancelNotification(id);

            }
            catch (Exception)
            {

            }
        }

        public override void OnReceive(Context context, Intent intent)
        {
            this.context = context;
            var action = intent.Action;

            if(!string.IsNullOrEmpty(action))
            {

                // The activity sees every action before the local handling below.
                if (mainActivity != null && !mainActivity.IsDestroyed)
                {
                    mainActivity.HandleBroadcastSMS(intent, action);
                }

                if (action.Equals("SmsCancel"))
                {
                    // A missing "notid" extra gives id 0.
                    var id = intent.GetIntExtra("notid", 0);
                    cancelNotification(id);
                }

                if (action.Equals("SmsConfirm"))
                {
                    var content = intent.GetStringExtra("NotificationData");
                    if(!string.IsNullOrEmpty(content))
                    {
                        var id = intent.GetIntExtra("notid", 0);
                        var notification_Data = JsonConvert.DeserializeObject<NotificationContent>(content);
                        sendSms(notification_Data, id);
                    }
                }

            }

        }

    }
}
