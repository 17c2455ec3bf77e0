/*
 * Registers a user identified by phone number with the mail service, then rewrites the saved login
 * list so the new account is the only current one. DoInBackground calls UserTasks.AddUser, reads
 * every stored login from the accounts database, copies the other accounts with Is_Current
 * cleared, appends the new login as current, writes the list back and signals the change through
 * App.InitLoginChanged. On success OnPostExecute registers with GCM and shows an enabled dialog: a
 * new user goes straight to First_TaskBackground_Old, while an existing user goes through a
 * confirmation dialog. Any failure leads to a Retry/Cancel prompt after the error is reported to
 * analytics.
 */
using Android.OS;
using Android.App;
using Android.Content;
using Android.Widget;
using Shared.Sydero.Android.Utilities;
using System.Collections.Generic;
using System.Linq;
using System;
using MailKit.Net.Smtp;
using MimeKit;
using Android.Support.V4.App;

namespace Shared.Sydero.Android
{
    public class LoginTask_Old : AsyncTask
    {
        private Fragment_Login context;
        private string result;
        private string name;
        private string number;
        private string otp;
        InitSplashDialog_Email dialog;
        /// <summary>
        /// Login rows as read from the accounts database; they are only read, never changed.
        /// </summary>
        List<UserLogin> accounts_list;
        /// <summary>
        /// The list written back to the database: every other account, copied with Is_Current
        /// false, followed by the new login.
        /// </summary>
        List<UserLogin> redefined_accounts_list;
        UserLogin item;
        private string language;
        private const string error_mailbox = "error_mailbox";
        private const string error_user = "error_user";
        protected override void OnPreExecute()
        {
            result = "Getting Logged In !!";
            context.hidekeyboard();
        }
        public LoginTask_Old(Fragment_Login context, string name,string number, string otp, string title, string subtitle, string status_title, string status_subtitle, string status_color)
        {
            this.context = context;
            accounts_list = new List<UserLogin>();
            redefined_accounts_list = new List<UserLogin>();
            language = Utility.GetSavedReference(context.CompatActivity, "Language_Key", "Language_English");
            dialog = new InitSplashDialog_Email(context.CompatActivity);
            dialog.SetCancelable(false);
            this.name = name;
            this.number = number;
            this.otp = otp;
            // Shows the new-user form of the disabled dialog at once, on the fragment activity's
            // UI thread.
            ShowDialog();
        }
        public void ShowDialog()
        {
            context.Activity.RunOnUiThread(() =>
            {
                dialog.ShowDialog_DisabledStatusNew(AppConfig.AddDefaultDomain(number),name);
            });
        }
        protected override void OnProgressUpdate(params Java.Lang.Object[] values)
        {
            base.OnProgressUpdate(values);
        }
        public void ReportError(string email,string exception)
        {
            try
            {
                Utility.UpdateHockey("Login Error Report", new Dictionary<string, string>() { { "User", email }, { "Exception", exception } }, true);
            }
            catch (Exception)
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
                    string folderpath_accounts = Folder.DataBasePath_Accounts_User();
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
              
                    // The returned UserData supplies the mailbox password, and its IsNew flag
                    // later decides whether the confirmation dialog is used.
                    userdata = UserTasks.AddUser(new UserReg() { Domain = mail_info.Mail_Domain,
                     Language = language,
                      PostOffice = mail_info.Mail_PostOffice_Name,
                       User = user
                    }, new HockeyIHelper());
              
                    // The stored password comes from the AddUser response, not from the number
                    // sent as RegisterUser.Password.
                    string password = userdata.Password;
                    //6.Create User Mail Box Objects
                    UserMailbox mb = new UserMailbox() { Mailbox_Name = number, Mailbox_Password = password };
                    //8.get the list of logindetails if exists
                    MailSqlite msqlite = new MailSqlite();
                    // The accounts database is read after registration succeeds, so a failed
                    // AddUser leaves the saved logins untouched.
                    accounts_list = msqlite.GetList_UserLogins(Folder.DataBasePath_Accounts_User()).ToList();
                    // Both branches build the same item; only a non-empty list goes on to copy the
                    // other accounts.
                    if (accounts_list.Count == 0)
                    {
                        item = new UserLogin()
                        {
                            Email = AppConfig.AddDefaultDomain(number),
                            Name = name,
                            Phone = mb.Mailbox_Name,
                            Password = mb.Mailbox_Password,
                            Is_Current = true,
                            Token = otp
                        };
                    }
                    else if (accounts_list.Count > 0)
                    {
                        item = new UserLogin()
                        {
                            Email = AppConfig.AddDefaultDomain(number),
                            Name = name,
                            Phone = mb.Mailbox_Name,
                            Password = mb.Mailbox_Password,
                            Is_Current = true,
                            Token = otp
                        };
                        // Example: with saved logins A (current) and B and a new number C, the
                        // list written is A and B with Is_Current false, then C as current. If C
                        // was already saved, its old row is filtered out and only the new item
                        // stays.
                        List<UserLogin> redd_account_list = accounts_list.Where(x => x.Email != item.Email).ToList();
                        if (redd_account_list.Count > 0)
                        {
                            foreach (var login in redd_account_list)
                            {
                                // Copies are built so the rows in accounts_list keep their
                                // original flags while the rewritten list clears them.
                                UserLogin temp = new UserLogin()
                                {
                                    Email = login.Email,
                                    Name = login.Name,
                                    Password = login.Password,
                                    Phone = login.Phone,
                                    Is_Current = false,
                                    Token = login.Token
                                };
                                redefined_accounts_list.Add(temp);

                            }
                        }
                    }
                    redefined_accounts_list.Add(item);
                    // The rebuilt list is saved to the accounts database first, then
                    // App.InitLoginChanged is called.
                    msqlite.InsertorUpdateList_UserLogin(redefined_accounts_list, folderpath_accounts);
                    App.InitLoginChanged();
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
        /// Unlike LoginTask, the background task gets only the activity and the splash dialog,
        /// because the login list has already been saved here.
        /// </summary>
        public void GetData()
        {
            TaskHelper.StartAsyncTaskinParallel(new First_TaskBackground_Old(context.CompatActivity,dialog), context.CompatActivity);
        }
        /// <summary>
        /// For an existing account, ShowDialogAlreadyExist runs here before the enabled dialog
        /// appears and again from that dialog's button; for a new account the button goes straight
        /// to GetData.
        /// </summary>
        public void LoginSuccessfull()
        {
            Utility.RegisterWithGCM(context.CompatActivity,true);
            ShowDialogAlreadyExist();
            dialog.ShowDialog_EnabledStatusNewUser(AppConfig.AddDefaultDomain(number), name,
                new EventHandler((object ob, EventArgs se) => {
                    if(userdata.IsNew)
                    {
                        GetData();
                    }
                    else {
                        ShowDialogAlreadyExist();
                    }
                }));

        }
        UserData userdata;
        protected override void OnPostExecute(Java.Lang.Object result)
        {
            if (!string.IsNullOrEmpty(this.result) && this.result.Equals("Success"))
            {
                // The screen event is logged with Mail.CurrentUser.Address, not with item's Email,
                // so it reflects whatever current user is set at this point.
                Utility.UpdateHockeyScreen("EMAIL", Mail.CurrentUser.Address, true);
                LoginSuccessfull();
            }
            else
            {
                navigateback(this.result);
            }
        }
    }

}
