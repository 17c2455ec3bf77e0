/*
 * Receives view intents whose URI matches the declared schemes, hosts and path prefixes and passes
 * each one on to MainActivity, then closes itself. The same handleIntent runs from both OnCreate
 * and OnNewIntent, so a first launch and a repeat link are treated alike.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// With SingleInstance, a link that arrives while this activity exists comes through
    /// OnNewIntent rather than a new OnCreate, which is why both call handleIntent.
    /// </summary>
    [Activity(Label = "Wondermail", Theme= "@style/Theme.AppCompat.Light.NoActionBar.FullScreen", ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = global::Android.Content.PM.LaunchMode.SingleInstance)]
    [IntentFilter(new[] { Intent.ActionView },
    Categories = new[] { Intent.CategoryDefault,Intent.CategoryBrowsable },
    DataSchemes = new[] {"http","wdmail_main","https" },
    DataHosts = new[] { "inboxapp.example", "www.inboxapp.example" },
    DataPathPrefixes = new[] {"", "/", "inbox", "sent", "compose", "business", "settings", "accounts", "contacts", "refer", 
        "home", "smart", "outbox", "search", "app", "gmail", "hotmail", "outlook", "explore", "shareid", "apps","mysms","dashboard" })] 
    public class DeepLinkAct : AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            handleIntent(Intent);
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            handleIntent(intent);
        }

        public override void Finish()
        {
            base.Finish();
            // Zero animations after Finish hide the close transition, so this pass-through screen
            // is not seen.
            OverridePendingTransition(0, 0);
        }

        private void handleIntent(Intent intent)
        {
            try
            {
				// Both branches forward the intent the same way; with no current user,
				// App.InitLoginChanged runs first.
				if (Mail.CurrentUser != null)
				{
                    // SetClass retargets the incoming intent but keeps its data URI and extras, so
                    // MainActivity receives the original link. ClearTop plus SingleTop make an
                    // existing MainActivity get it through its new-intent callback instead of
                    // being recreated.
                    intent.SetClass(this, typeof(MainActivity));
                    intent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
                    StartActivity(intent);
                    Finish();
                }
				else
				{
                    App.InitLoginChanged();

					intent.SetClass(this,typeof(MainActivity));
					intent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
					StartActivity(intent);
					Finish();
				}
            }
            catch(Exception e)
			{
                // A failure is reported with the user's address, or "Null", and the message, and
                // the link is still forwarded to MainActivity.
                Utility.UpdateHockey("DeepLinkHandleError", new Dictionary<string, string>() {
						{ "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" },
						{ "Error", e.Message }
						}, true);

                intent.SetClass(this, typeof(MainActivity));
                intent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
                StartActivity(intent);
                Finish();
                Finish();
            }
		}
    }
}
