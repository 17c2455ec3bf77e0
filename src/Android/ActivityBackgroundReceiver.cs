using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Provider;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// Receives the SMS broadcasts (declared, so every incoming SMS), and the job's "BackgroundMails"
    /// broadcast. A new SMS is sorted into the business data; the job's fetch starts the
    /// background tasks.
    /// </summary>
    [BroadcastReceiver(Enabled = true, Exported = false)]
    [IntentFilter(new[] { "BackgroundMails", "android.provider.Telephony.SMS_RECEIVED" })]
    public class ActivityBackgroundReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            try
            {
                if (intent.Action == Telephony.Sms.Intents.SmsReceivedAction)
                {
                    App.InitLogin(false);
                    if (Mail.CurrentUser != null)
                    {
                        BuzzHolderHelper.StoreBusinessUi(context, "ActivityBackgroundReceiver", BuzzHolderHelper.StoreBuzzType.SMSONLY);
                        ServiceHelper.sendMessageToActivity(context, Constants.NewBusiness);
                    }
                }
                else if (intent.Action == Constants.BackgroundMails
                    && intent.GetStringExtra(Constants.StartBackground) == Constants.BackgroundFetch)
                {
                    App.InitLogin(false);
                    if (Mail.CurrentUser != null)
                    {
                        TaskHelper.RunBackgroundTasks(context);
                    }
                }
            }
            catch (Exception ex)
            {
                Utility.UpdateHockey("BackgroundReceiverError", new Dictionary<string, string>
                {
                    { "Action", intent.Action },
                    { "Error", ex.Message },
                    { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }
                }, true);
            }
        }
    }
}
