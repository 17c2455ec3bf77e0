/*
 * Removes a stored account from the device and, on success, restarts the app at MainActivity. For
 * Gmail-domain addresses the token is first logged out online, but only when the device has
 * internet. Without internet nothing is deleted and a toast reports it. deletedata removes the
 * login row and the per-user database file, clears two shared tables and refreshes the stored
 * business UI data. The result string set along the way decides what OnPostExecute does.
 */
using Android.Content;
using Android.OS;
using Android.Widget;
using Java.IO;
using Newtonsoft.Json;
using System;
using System.Linq;

namespace Shared.Sydero.Android
{
    public class AccountsTaskLocalDelete : AsyncTask
    {
        Fragment_Accounts accounts;
        string result;
        LoadingDialog progdialog;
        UserLogin item;
        protected override void OnPreExecute()
        {
            result = "Initializing Settings!";
            progdialog.Show(LanguageConstants.Toast_Loading_General, false, false);
        }

        public AccountsTaskLocalDelete(Fragment_Accounts accounts, UserLogin item)
        {
            this.accounts = accounts;
            this.item = item;

            progdialog = new LoadingDialog(accounts.CompatActivity);
        }

        /// <summary>
        /// result becomes "Success" only if every earlier step returns without throwing. Any
        /// exception reaches a catch in DoInBackground, which replaces result with the exception
        /// message.
        /// </summary>
        void deletedata()
        {
            MailSqlite sqlite = new MailSqlite();
            string dbpath = Folder.DataBasePath_Accounts_User();
            string usersdb = Folder.DataBasePath_Current_User(item.Email);
            sqlite.DeleteSingle_UserLogin(item.Email, dbpath);


            File dbfile = new File(usersdb);
            if (dbfile.Exists())
            {
                dbfile.AbsoluteFile.Delete();
            }


            // These two clears run against the accounts database path, not against the removed
            // user's own file.
            sqlite.DeleteData_BusinessMailUI(dbpath);
            sqlite.DeleteData_DataAnalyzer(dbpath);
            
            BuzzHolderHelper.StoreBusinessUi(accounts.Activity, "AccountsTaskLocalDelete", BuzzHolderHelper.StoreBuzzType.BOTH);


            result = "Success";
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            try
            {
                // An address counts as Gmail when it contains any entry of AppConfig.GmailDomains
                // as a substring.
                if (AppConfig.GmailDomains.Any(x => item.Email.Contains(x)))
                {
                    if (((App)global::Android.App.Application.Context).IsInternetWorking)
                    {
                        // Local data is deleted whether LogoutUser succeeds or throws, and the
                        // returned status is not checked. The inner catch also catches a throw
                        // from the first deletedata call, and in that case deletedata runs a
                        // second time.
                        try
                        {
                            string status = GmailConfig.LogoutUser(item.Token);
                            deletedata();
                        }
                        catch (Exception)
                        {
                            deletedata();
                        }
                    }
                    else
                    {
                        result = "NoInternet";
                    }
                }
                else
                {
                    deletedata();
                }
            }
            catch (Exception e)
            {
                result = e.Message;
            }
            return null;
        }

        private void finish()
        {
            Intent intent = new Intent(accounts.Activity, typeof(MainActivity));
            intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
            accounts.Activity.Finish();
            accounts.StartActivity(intent);
        }

        protected override void OnPostExecute(Java.Lang.Object result)
        {
            progdialog.Hide();
            // Only "Success" and "NoInternet" lead to further action. An exception message or the
            // initial "Initializing Settings!" just closes the dialog.
            if (this.result.Equals("Success"))
            {
                finish();
            }

            if (this.result.Equals("NoInternet"))
            {
                Toast.MakeText(accounts.Activity, LanguageConstants.Toast_Internet_NotWorking, ToastLength.Short).Show();
            }
        }
    }
}
