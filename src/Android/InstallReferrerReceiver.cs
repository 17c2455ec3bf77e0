/*
 * Receives the install-referrer broadcast, reads its "referrer" extra and reports it as a
 * "Referals" event, adding the current user's address when a user is set.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Microsoft.HockeyApp;

namespace Shared.Sydero.Android
{
    [BroadcastReceiver(Exported = true)]
    [IntentFilter(new[] { "com.android.vending.INSTALL_REFERRER" },
                          Categories = new[] { "android.intent.category.DEFAULT" })]
    public class InstallReferrerReceiver : BroadcastReceiver
    {

        public override void OnReceive(Context context, Intent intent)
        {
            string referrer = intent.GetStringExtra("referrer");
            UpdateHockey(referrer);
        }

        // Public and static, so a referrer can be reported without a broadcast. A missing extra
        // arrives as null and is stored as a null value. If building or sending the event throws,
        // a "Referals Error" event carrying the message is sent instead.
        public static void UpdateHockey(string referal)
        {
            try
            {
                var dict = new Dictionary<string, string>();
                dict.Add("Referrer", referal);
                if(Mail.CurrentUser != null)
                {
                    dict.Add("User", Mail.CurrentUser.Address);
                }
                Utility.UpdateHockey("Referals", dict, true);
            }
            catch(Exception ex)
            {
                Utility.UpdateHockey("Referals Error", new Dictionary<string, string>
                {
                    { "Referrer", referal },
                    { "Error", ex.Message }
                }, true);
            }
        }
    }
}
