/*
 * Checks a user's credentials by signing in to the IMAP server configured for their address and,
 * if that works, saves them as an extra login and prepares a per-user database.
 * IsOutlookTaskRunning on the activity is true from OnPreExecute until OnPostExecute. The IMAP
 * login name is built from the number part of the address and the post office name, not from the
 * address itself. On success a greeting dialog appears, and its Done button opens MainActivity
 * with the new address and refreshes the other accounts. Any failure dismisses the dialog, shows a
 * toast and closes the activity.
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
using MailKit.Net.Imap;

namespace Shared.Sydero.Android
{
    public class OutlookLoginTask : AsyncTask
    {
        private OutlookVerify_Act context;
        private string result;
        private string username;
        private string password;
        private string name;
        private InitSplashDialog_Outlook dialog;
        /// <summary>
        /// Set only after a successful sign-in; OnPostExecute reads its Name and Email for the
        /// greeting.
        /// </summary>
        UserLogin user;
        protected override void OnPreExecute()
        {
            context.IsOutlookTaskRunning = true;
            dialog.ShowDialog_DisabledStatus("Validating Your Account",
                "Please wait for a while..validating your account details...",
                "Getting Data...");
        }
        private Boolean isauthenticated = false;
        public OutlookLoginTask(OutlookVerify_Act context,string name, string username, string password)
        {
            this.context = context;
            this.username = username;
            this.password = password;
            this.name = name;
            context.hidekeyboard();
            dialog = new InitSplashDialog_Outlook(context);
            dialog.SetCancelable(false);
        }
        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            if (((App)global::Android.App.Application.Context).IsInternetWorking)
            {
                try
                {
                    Mail_Imap imap = AppConfig.Get_Mail_Imap(username);
                    Mail_Info mail_info = AppConfig.Get_Mail_Info(username);
                    using (var client_from = new MailKit.Net.Imap.ImapClient())
                    {
                        // MailKit's Connect and Authenticate throw on network or credential
                        // errors, so a rejected password ends in the catch block with the
                        // exception's message as result.
                        client_from.Connect(imap.Mail_Imap_Host, imap.Mail_Imap_Port, imap.Mail_Imap_UseSSl);
                        // Example: a username whose number part is N, with post office P, signs in
                        // as "N@P".
                        client_from.Authenticate(string.Format("{0}@{1}", HtmlUtilities.GetNumber(username), mail_info.Mail_PostOffice_Name),
                            password);
                        // If Authenticate returns without the client being authenticated, result
                        // stays null and OnPostExecute shows the generic validation message.
                        if (client_from.IsAuthenticated)
                        {
                            // Is_Current is false, so this is stored as an additional account and
                            // does not become the current one; Token is left empty.
                            user = new UserLogin()
                            {
                                Email = username,
                                Is_Current = false,
                                Name = name,
                                Password = password,
                                Phone = HtmlUtilities.GetNumber(username),
                                Token = string.Empty
                            };
                            MailSqlite msqlite = new MailSqlite();
                            // The login is written to the shared accounts database before the
                            // per-user database for that email is initialised.
                            msqlite.InsertUpdateSingle_UserLogin(user, Folder.DataBasePath_Accounts_User());
                            Folder.Init_DB_UserSpecific(user.Email);
                            isauthenticated = true;
                            result = "Success";
                        }

                    }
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
        /// <summary>
        /// Runs only while the activity still exists, since Done can be tapped after it has been
        /// destroyed.
        /// </summary>
        void handleClick() {
            if (context != null && !context.IsDestroyed)
            {if (dialog != null && dialog.IsShowing)
                {
                    dialog.Dismiss();
                }
                Intent intent = new Intent(context, typeof(MainActivity));
                intent.PutExtra("OtherAccountAdded", username);
                intent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask | ActivityFlags.ClearTop);
                // Unlike the Gmail flow, this activity is not finished before MainActivity is
                // started with the added address.
                context.StartActivity(intent);
                App.InitLoginChanged();
                TaskHelper.Run_RefreshTaskOthers(context);
            }
        }
        protected override void OnPostExecute(Java.Lang.Object result)
        {
            context.IsOutlookTaskRunning = false;
            // result is still null when authentication did not succeed without an exception, so
            // this comparison also sends that case to the failure branch.
            if (this.result == "Success")
            {
                if(dialog != null)
                {
                    dialog.ShowDialog_EnabledStatus(
                    "Hi!! " + user.Name,
                    user.Email, "Done",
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
                // Three cases: "NoInternet" gets a fixed message, a null result gets the generic
                // validation message, and any other value is shown as it is.
                string message = this.result == "NoInternet" ? "Internet Not Working!!Please Try Again."
                : (this.result ?? "Unable to validate your account. Please Try Again.");
                Toast.MakeText(context, message, ToastLength.Short).Show();
                context.Finish();
            }

        }

    }

}
