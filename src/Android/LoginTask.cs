/*
 * Registers a user identified by phone number with the mail service and builds the login record
 * that the data-loading task will use. The constructor shows a disabled splash dialog on the UI
 * thread, in its old-user or new-user form depending on OUser.IsOld. DoInBackground builds a
 * RegisterUser from the name, number and OTP, sends it through UserTasks.AddUser, and keeps the
 * returned UserData plus a UserLogin built from it. OnPostExecute then shows an enabled dialog
 * whose button starts First_TaskBackground, or replaces the dialog with a Retry/Cancel prompt.
 * Failures and a missing connection are sent to analytics before that prompt appears.
 */
using Android.OS;
using Android.App;
using Android.Content;
using Android.Widget;
using Shared.Sydero.Android.Utilities;
using System.Collections.Generic;
using System;
using MailKit.Net.Smtp;
using MimeKit;
using Android.Support.V4.App;

namespace Shared.Sydero.Android
{
    public class LoginTask : AsyncTask
    {
        private Fragment_Login context;
        /// <summary>
        /// Holds a placeholder from OnPreExecute, then "Success", "NoInternet" or an exception
        /// message from DoInBackground; only "Success" leads to LoginSuccessfull.
        /// </summary>
        private string result;
        private string name;
        private string number;
        private string otp;
        InitSplashDialog_Email dialog;
        /// <summary>
        /// Set only on success. It supplies the address and name shown in the success dialogs and
        /// is handed to First_TaskBackground by GetData.
        /// </summary>
        UserLogin item;
        private string language;
        OUser ouser;
        private const string error_mailbox = "error_mailbox";
        private const string error_user = "error_user";
        protected override void OnPreExecute()
        {
            result = "Getting Logged In !!";
            context.hidekeyboard();
        }
        public LoginTask(Fragment_Login context, string name,string number, string otp, OUser ouser)
        {
            this.context = context;
            this.ouser = ouser;
            language = Utility.GetSavedReference(context.CompatActivity, "Language_Key", "Language_English");
            dialog = new InitSplashDialog_Email(context.CompatActivity);
            dialog.SetCancelable(false);
            this.name = name;
            this.number = number;
            this.otp = otp;
            // ShowDialog posts its work to the fragment activity's UI thread, which is why it can
            // be called both here and from DoInBackground.
            ShowDialog();
        }
        public void ShowDialog()
        {
            context.Activity.RunOnUiThread(() =>
            {
                // A null ouser counts as a new user and gets the new-user form of the dialog.
                if(ouser != null &&  ouser.IsOld)
                {
                    dialog.ShowDialog_DisabledStatusOld(AppConfig.AddDefaultDomain(number), name);
                }
                else {
                    dialog.ShowDialog_DisabledStatusNew(AppConfig.AddDefaultDomain(number), name);
                }
                
            });
        }
        protected override void OnProgressUpdate(params Java.Lang.Object[] values)
        {
            base.OnProgressUpdate(values);
        }
        /// <summary>
        /// Exceptions from the analytics call are swallowed, so a reporting failure cannot replace
        /// result or escape the catch blocks that call this.
        /// </summary>
        public void ReportError(string email,string exception)
        {
            try
            {
                Utility.UpdateHockey("Login Error Report", new Dictionary<string, string>() { { "User", email }, { "Exception", exception } }, true);
            }
            catch (System.Exception)
            {
            }

        }
        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            if (((App)global::Android.App.Application.Context).IsInternetWorking)
            {
                try
                {
                    ShowDialog();
                    // The address derived from the number is used for the server settings lookup
                    // and as both id and Email of the registered user.
                    string email = AppConfig.AddDefaultDomain(number);
                    Mail_Info mail_info = AppConfig.Get_Mail_Info(email);
                    User_Urls url = AppConfig.Get_User_Urls(email);
                    // ActiveDate is in UTC, written as two-digit day and month, four-digit year,
                    // then a 24-hour time with seconds.
                    string activedate = string.Format("{0:dd}-{0:MM}-{0:yyyy} {0:HH:mm:ss}", DateTime.UtcNow);
                    RegisterUser user = new RegisterUser()
                    {
                        id = AppConfig.AddDefaultDomain(number),
                        Email = AppConfig.AddDefaultDomain(number),
                        Name = name,
                        Number = number,
                        Password = number,
                        Token = otp,
                        ActiveDate = activedate,
                        CountryCode = "+91",
                        Domain = mail_info.Mail_Domain,
                        IsActive = true,
                        Random = string.Empty,
                        Status = 2
                    };
                    // The returned UserData decides the rest of the flow: its Password becomes the
                    // mailbox password, and its IsNew flag picks the success dialog.
                    userdata = UserTasks.AddUser(new UserReg()
                    {
                        Domain = mail_info.Mail_Domain,
                        Language = language,
                        PostOffice = mail_info.Mail_PostOffice_Name,
                        User = user
                    }, new HockeyIHelper());
                    // The stored password comes from the AddUser response, not from the number
                    // sent as RegisterUser.Password.
                    string password = userdata.Password;

                    UserMailbox mb = new UserMailbox() { Mailbox_Name = number, Mailbox_Password = password };
                    item = new UserLogin()
                    {
                        Email = AppConfig.AddDefaultDomain(number),
                        Name = name,
                        Phone = mb.Mailbox_Name,
                        Password = mb.Mailbox_Password,
                        Is_Current = true,
                        Token = otp
                    };
                    result = "Success";
                }
                catch (Exception e)
                {
                    ReportError(AppConfig.AddDefaultDomain(number), e.Message);
                    result = e.Message;
                }
            }
            else
            {
                ReportError(AppConfig.AddDefaultDomain(number), "NoInternet");
                result = "NoInternet";
            }
            return null;
        }
        /// <summary>
        /// The message argument is not read. Posting with zero delay runs the dialog swap on the
        /// handler's message loop; Retry restarts login through StartLoggging(false), and Cancel
        /// finishes the activity.
        /// </summary>
        public void navigateback(string message)
        {
            using (Handler handler = new Handler())
            {
                handler.PostDelayed(() =>
                {
                    dialog.Dismiss();

                    InitSplashDialog_Retry retry = new InitSplashDialog_Retry(context.CompatActivity);
                    EventHandler atryagain = new EventHandler((object ob, EventArgs se) => {
                        retry.Dismiss();
                        context.StartLoggging(false);
                    });
                    EventHandler finish = new EventHandler((object ob, EventArgs se) => {
                        retry.Dismiss();
                        context.Activity.Finish();
                    });
                    retry.ShowDialog("Retry", "Please Click Retry to try again or cancel to exit.",
                                Resource.Drawable.error_, "Retry", "Cancel", atryagain, finish);
                }, 0);
            }
          
        }
        /// <summary>
        /// Only for an existing account, this shows a confirmation dialog whose button starts data
        /// loading and then closes that dialog.
        /// </summary>
        private void ShowDialogAlreadyExist()
        {
            if(!userdata.IsNew)
            {
                InitAlreadyExistDialog aedialog = new InitAlreadyExistDialog(context.CompatActivity);
                aedialog.Createdialogue(new EventHandler((object o, EventArgs s) =>
                 {
                     GetData();
                     aedialog.DismissDialogue();
                 }));
            }
        }
        /// <summary>
        /// The status dialog is created on first use. It is shown in its busy state, then handed
        /// with the splash dialog to First_TaskBackground, which runs in parallel.
        /// </summary>
        public void GetData()
        {
            if (dialog_status == null)
            {
                InitDialogStatus();
            }
            dialog_status.ShowDialog_DisabledStatus();
            TaskHelper.StartAsyncTaskinParallel(new First_TaskBackground(item, context.CompatActivity,dialog_status,dialog), context.CompatActivity);
        }
        InitSplashDialog_Status dialog_status;
        private void InitDialogStatus()
        {
            dialog_status = new InitSplashDialog_Status(context.CompatActivity);
            dialog_status.SetCancelable(false);
        }
        /// <summary>
        /// A new status dialog is created on each call. userdata.IsNew chooses the new-user or
        /// old-user completion dialog, and both wire their button to GetData.
        /// </summary>
        public void LoginSuccessfull()
        {
            InitDialogStatus();
            EventHandler getdata = new EventHandler((object o, EventArgs s) => {           
                GetData();
            });
            if (userdata.IsNew)
            {
                dialog.ShowDialog_EnabledStatusNewUser(item.Email, name,getdata);

            }
            else {
                dialog.ShowDialog_EnabledStatusOldUser(item.Email, item.Name, getdata);
            }  

        }
        UserData userdata;
        protected override void OnPostExecute(Java.Lang.Object result)
        {
            // Only the exact string "Success" counts; any other value, including "NoInternet",
            // leads to the retry prompt.
            if (!string.IsNullOrEmpty(this.result) && this.result.Equals("Success"))
            {
                Utility.UpdateHockeyScreen("EMAIL", item.Email, true);
                LoginSuccessfull();
            }
            else
            {
                navigateback(this.result);
            }
        }
    }

}
