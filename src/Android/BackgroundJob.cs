using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Provider;
using Firebase.JobDispatcher;
using Object = Java.Lang.Object;

namespace Shared.Sydero.Android
{
    [Service(Name = "com.galvevel.ezmail.android.shared_ezmail_android.BackgroundJob"), IntentFilter(new[] { "com.firebase.jobdispatcher.ACTION_EXECUTE" })]
    public class BackgroundJob : JobService
    {
        private static readonly string TAG = "X:BackgroundJob";

        ActivityBackgroundReceiver mSMSreceiver;
        private IntentFilter mIntentFilter;
        
        public override void OnCreate()
        {
            base.OnCreate();

            try
            {
                mSMSreceiver = new ActivityBackgroundReceiver();
                mIntentFilter = new IntentFilter();
                mIntentFilter.AddAction(Telephony.Sms.Intents.SmsReceivedAction);
                mIntentFilter.Priority = int.MaxValue;
                RegisterReceiver(mSMSreceiver, mIntentFilter);
            }
            catch (Exception)
            {
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            try
            {
                if (mSMSreceiver != null)
                {
                    UnregisterReceiver(mSMSreceiver);
                }
            }
            catch (Exception)
            {
            }
        }

        public override bool OnStartJob(IJobParameters jobParameters)
        {
            try
            {
                ((App)global::Android.App.Application.Context).SetConnection();

                Intent StartBackground = new Intent("BackgroundMails");
                StartBackground.PutExtra("StartBackground", "BackgroundFetch");
                SendBroadcast(StartBackground);
            }
            catch(Exception ex)
            {
                Utility.UpdateHockey("BackgroundJobError", new Dictionary<string, string>
                {
                    { "Method", "OnStartJob" },
                    { "Error", ex.Message },
                    { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }
                }, true);
            }

            return false;
        }

        public override bool OnStopJob(IJobParameters jobParameters)
        {
            return false;
        }
    }
}
