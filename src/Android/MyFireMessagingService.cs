/*
 * Receives Firebase data messages, takes the "payload" entry and starts ShowNotificationTask with
 * it through TaskHelper.StartAsyncTaskinParallel. A null or empty payload starts nothing. Any
 * exception, including one from reading the data map, is reported as "PushErrorFmServ" together
 * with the current user.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Firebase.Messaging;

using Newtonsoft.Json;
using Android.Support.V4.App;


namespace Shared.Sydero.Android
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    class MyFireMessagingService : FirebaseMessagingService
    {
        public override void OnMessageReceived(RemoteMessage message)
        {
            base.OnMessageReceived(message);

            try
            {
                var payload = message.Data["payload"];

                if (!string.IsNullOrEmpty(payload))
                {
                    TaskHelper.StartAsyncTaskinParallel(
                        new ShowNotificationTask(this.ApplicationContext, payload), ApplicationContext);
                }
            }
            catch (Exception ex)
            {
                Utility.UpdateHockey("PushErrorFmServ", new Dictionary<string, string>
                {
                    {"Error", ex.Message },
                    {"User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null"}
                }, true);
            }
        }
    }
}
