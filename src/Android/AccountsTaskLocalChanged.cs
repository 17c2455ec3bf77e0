/*
 * Switches the current account the same way as the plain accounts task, then restarts the app
 * instead of refreshing the fragment. DoInBackground reads all stored logins and copies each other
 * account with Is_Current false. It then adds the chosen account with Is_Current true and writes
 * the list back. OnPostExecute finishes the hosting activity and launches MainActivity in a fresh,
 * cleared task.
 */
using Android.Content;
using Android.OS;
using Android.Widget;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Sydero.Android
{
    public class AccountsTaskLocalChanged : AsyncTask
    {
        Fragment_Accounts accounts;
        string result;
        LoadingDialog progdialog;
        UserLogin item;

        List<UserLogin> accounts_list;
        List<UserLogin> redefined_accounts_list;

        protected override void OnPreExecute()
        {
            result = "Initializing Settings!";
            progdialog.Show(LanguageConstants.Toast_Loading_General, false, false);
        }

        public AccountsTaskLocalChanged(Fragment_Accounts accounts, UserLogin item)
        {
            this.accounts = accounts;
            this.item = item;
            accounts_list = new List<UserLogin>();
            redefined_accounts_list = new List<UserLogin>();
            progdialog = new LoadingDialog(accounts.CompatActivity);
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            try
            {
                // The database helper and path are kept local because OnPostExecute never reads
                // the database; it only restarts the activity.
                MailSqlite sqlite = new MailSqlite();

                string dbpath = Folder.DataBasePath_Accounts_User();

                accounts_list = sqlite.GetList_UserLogins(dbpath).ToList();

                if (accounts_list.Count > 0)
                {
                    // Matching is by exact email string. Example: with stored accounts A, B and C
                    // and B chosen, the written list is A and C as not current, followed by B as
                    // current.
                    List<UserLogin> data = accounts_list.Where(x => x.Email != item.Email).ToList();

                    if (data.Count > 0)
                    {
                        foreach (var x in data)
                        {
                            UserLogin ul = new UserLogin()
                            {
                                Email = x.Email,
                                Name = x.Name,
                                Password = x.Password,
                                Phone = x.Phone,
                                Is_Current = false,
                                Token = x.Token
                            };
                            redefined_accounts_list.Add(ul);
                        }
                    }
                }

                UserLogin ul2 = new UserLogin()
                {
                    Email = item.Email,
                    Name = item.Name,
                    Password = item.Password,
                    Phone = item.Phone,
                    Is_Current = true,
                    Token = item.Token
                };
                redefined_accounts_list.Add(ul2);

                sqlite.InsertorUpdateList_UserLogin(redefined_accounts_list, dbpath);
            }
            catch (Exception e)
            {
                // An exception only lands in result, and the restart in OnPostExecute still
                // happens.
                result = e.Message;
            }
            return null;
        }

        protected override void OnPostExecute(Java.Lang.Object result)
        {
            
            Intent intent = new Intent(accounts.Activity, typeof(MainActivity));
            // NewTask together with ClearTask removes the task's existing activities before
            // MainActivity starts, so Back does not return to the old screen.
            intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
            // The intent is built from accounts.Activity before Finish is called. StartActivity is
            // then called on the fragment after its activity has been told to finish.
            accounts.Activity.Finish();
            progdialog.Hide();
            accounts.StartActivity(intent);
        }
    }
}
