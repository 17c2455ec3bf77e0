/*
 * Completes a Gmail sign-in from an authorization code. On a background thread it exchanges the
 * code for tokens, loads the user's profile, saves the account and prepares that user's database.
 * IsGmailTaskRunning on the activity is true from OnPreExecute until OnPostExecute. A
 * non-cancelable progress dialog created in the constructor switches to an enabled state on
 * success, and its Done button opens MainActivity with the new address and refreshes the other
 * accounts. When the token response has no refresh token, the task signs out and later reopens the
 * authorization page instead.
 */
using Android.OS;
using Android.App;
using Android.Content;
using Android.Widget;
using Shared.Sydero.Android.Utilities;
using System;
using MailKit.Net.Smtp;
using MimeKit;
using Android.Support.V4.App;

namespace Shared.Sydero.Android
{
    public class GmailLoginTask : AsyncTask
    {
        /// <summary>
        /// Holds "Success", "NoInternet" or an exception message, set in DoInBackground and read in
        /// OnPostExecute.
        /// </summary>
        private GmailVerify_Act context;
        private string result;
        private string code;

        GProfile user;
        Token refresh_token;
        InitSplashDialog_Gmail dialog;
        protected override void OnPreExecute()
        {
            context.IsGmailTaskRunning = true;
            dialog.ShowDialog_DisabledStatus("Getting Your Account", 
                "Please wait for a while..getting your account details...",
                "Getting Data...");
        }
        /// <summary>
        /// Set when the token response had no refresh token. OnPostExecute checks it before result,
        /// so it takes precedence even when result is "Success".
        /// </summary>
        bool loggedout = false;
        public GmailLoginTask(GmailVerify_Act context, string code)
        {
            this.context = context;
            this.code = code;
            // Built here because OnPreExecute shows it right away; it is made non-cancelable so it
            // stays up until code dismisses or replaces it.
            dialog = new InitSplashDialog_Gmail(context);
            context.hidekeyboard();
            dialog.SetCancelable(false);
        }
        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            if (((App)global::Android.App.Application.Context).IsInternetWorking)
            {
                try
                {
                    refresh_token = GmailConfig.GetRefreshToken(code);
                    // With an empty refresh token, LogoutUser is called with the access token and
                    // loggedout is set, but the profile and save steps below still run.
                    if(string.IsNullOrEmpty(refresh_token.refresh_token))
                    {
                       string res =  GmailConfig.LogoutUser(refresh_token.access_token);
                        loggedout = true;
                    }
                    if (!string.IsNullOrEmpty(refresh_token.access_token))
                    {
                        user = GmailConfig.GetUserProfile(refresh_token.access_token);
                    }
                    else if(string.IsNullOrEmpty(refresh_token.access_token))
                    {
                        // When the code exchange returned no access token, a new one is requested
                        // with the refresh token before the profile is loaded.
                        Token t = GmailConfig.GetAccessToken(refresh_token.refresh_token);
                        user = GmailConfig.GetUserProfile(t.access_token);
                    }
                  
                    // The account is written to the shared accounts database before the per-user
                    // database is initialised, keyed by the profile's email.
                    GmailConfig.PerformFinish(user, refresh_token, Folder.DataBasePath_Accounts_User());
                    Folder.Init_DB_UserSpecific(user.email);
                    result = "Success";
                }
                catch (Exception e)
                {
                    result = e.Message;
                }
            }
            else
            {
                result = "NoInternet";
            }
            return null;
        }
        void handleClick()
        {
            // Done may be tapped after the activity is gone, so nothing runs unless it still
            // exists.
            if (context != null && !context.IsDestroyed)
            {  if (dialog != null && dialog.IsShowing)
                {
                    dialog.Dismiss();
                }
                Intent intent = new Intent(context, typeof(MainActivity));
                intent.PutExtra("OtherAccountAdded", user.email);
                intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask | ActivityFlags.ClearTop);
                // The verify activity is closed, and MainActivity is started with the added
                // address in the "OtherAccountAdded" extra.
                context.Finish();
                context.StartActivity(intent);               
                App.InitLoginChanged();
                TaskHelper.Run_RefreshTaskOthers(context);
            }
        }
        private void loginagain()
        {
             Toast.MakeText(context, "You need to login again for the app to work properly...Redirecting to login page..",ToastLength.Long).Show();
            using (Handler handler = new Handler())
            {
                // The authorization URL opens and the activity closes only after 3000 ms, so the
                // long toast is on screen first.
                handler.PostDelayed(() =>
                {
                    Utility.OpenUrl(context, GmailConfig.GetAuthUrl(),false);
                    context.Finish();
                }, 3000);
            }
        }
        protected override void OnPostExecute(Java.Lang.Object result)
        {
            context.IsGmailTaskRunning = false;
            if(loggedout)
            {
                loginagain();
            }
            else {
                if (this.result == "Success")
                {
                    if (dialog != null)
                    {
                        dialog.ShowDialog_EnabledStatus(
                        "Hi!! " + user.name,
                        user.email, "Done",
                        new EventHandler((object o, EventArgs s) => {
                            handleClick();
                        }));
                    }
                }
                else
                {
                    if (dialog != null && dialog.IsShowing)
                    {
                        dialog.Dismiss();
                    }
                    // "NoInternet" is turned into a readable message; any other failure shows the
                    // raw exception text. The activity closes in both cases.
                    string message = this.result.Equals("NoInternet") ? "Internet Not Working!!Please Try Again."
                        : this.result;
                    Toast.MakeText(context, message, ToastLength.Short).Show();
                    context.Finish();
                }
            }           
        }
    }

}
