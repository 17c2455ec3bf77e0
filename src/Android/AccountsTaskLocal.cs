/*
 * Marks one stored account as the current one in the shared accounts database, then hands the
 * refreshed account list to the accounts screen. The constructor builds the database helper and
 * the loading dialog from the fragment's activity. OnPreExecute shows the dialog, DoInBackground
 * rewrites every account row, and OnPostExecute reads the rows back into the fragment and hides
 * the dialog.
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
    public class AccountsTaskLocal : AsyncTask
    {
        Fragment_Accounts accounts;
        string result;
        LoadingDialog progdialog;
        UserLogin item;

        List<UserLogin> accounts_list;
        List<UserLogin> redefined_accounts_list;

        MailSqlite sqlite;

        protected override void OnPreExecute()
        {
            result = "Initializing Settings!";
            progdialog.Show(LanguageConstants.Toast_Loading_General, true, false);
        }

        public AccountsTaskLocal(Fragment_Accounts accounts, UserLogin item)
        {
            this.accounts = accounts;
            this.sqlite = new MailSqlite();
            this.item = item;
            accounts_list = new List<UserLogin>();
            redefined_accounts_list = new List<UserLogin>();
            progdialog = new LoadingDialog(accounts.CompatActivity);
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            try
            {
                // Every stored account other than the selected one is copied with Is_Current set
                // to false. The selected account alone is written with Is_Current set to true.
                accounts_list = sqlite.GetList_UserLogins(Folder.DataBasePath_Accounts_User()).ToList();

                if (accounts_list.Count > 0)
                {
                    // Rows with the selected email are dropped here and replaced by the single
                    // copy built from item below. Example: with accounts A (current) and B,
                    // selecting B writes A with Is_Current false, then B with Is_Current true.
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

                // This is added even when the table was empty, so a first account is stored as
                // current.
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

                sqlite.InsertorUpdateList_UserLogin(redefined_accounts_list, Folder.DataBasePath_Accounts_User());
            }
            catch (Exception e)
            {
                // A failure is only kept in result, which OnPostExecute does not read. The
                // fragment is still refreshed from whatever the database then holds.
                result = e.Message;
            }
            return null;
        }

        protected override void OnPostExecute(Java.Lang.Object result)
        {
            // The fragment may have been detached while the background work ran. In that case
            // nothing is pushed to it, but the dialog is still hidden.
            if (accounts != null && accounts.IsDetached == false)
            {
                accounts.Accounts(sqlite.GetList_UserLogins(Folder.DataBasePath_Accounts_User()));
            }
            progdialog.Hide();
        }
    }
}
