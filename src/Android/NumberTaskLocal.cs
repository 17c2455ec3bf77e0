/*
 * Filters the stored contact suggestions for a typed query and hands them to an IContactNumbers
 * listener, without showing a dialog. A ten-digit numeric query also yields a ready-made entry at
 * the top of the list. That entry's address comes from AppConfig.AddDefaultDomain.
 */
using Android.Widget;
using Java.IO;
using MailKit;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Web;
using File = Java.IO.File;
using Stream = System.IO.Stream;

namespace Shared.Sydero.Android
{
    public class NumberTaskLocal : global::Android.OS.AsyncTask
    {
        List<EmailDetail> contacts;
        string result;
        string filter;
        IContactNumbers inumbers;

        protected override void OnPreExecute()
        {


        }

        public NumberTaskLocal(IContactNumbers ctx, string filter)
        {
            this.inumbers = ctx;
            this.filter = filter;
            contacts = new List<EmailDetail>();
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            try
            {
                MailSqlite sqlite = new MailSqlite();
                // A null, empty or whitespace-only filter skips filtering and returns every stored
                // suggestion.
                if (!string.IsNullOrWhiteSpace(filter) && !string.IsNullOrEmpty(filter))
                {
                    filter = filter.ToLower();
                    contacts = sqlite.GetList_ContactsSuggestion(Folder.DataBasePath_Accounts_User()).Where(x => (x.Email_Name != null && x.Email_Name.ToLower().Contains(filter)) ||
                            (x.Email_Address != null && x.Email_Address.ToLower().StartsWith(filter))).ToList();

                    // This check runs after lowercasing. Example: "9876543210" passes and its
                    // entry goes in at index 0, even if a stored contact already matches. A
                    // nine-digit query or "98765 4321" does not pass.
                    if (filter.Length == 10 && filter.All(x => Char.IsDigit(x)))
                    {
                        contacts.Insert(0, new EmailDetail()
                        {
                            Email_Name = filter,
                            Email_Address = AppConfig.AddDefaultDomain(filter)
                        });
                    }
                }
                else
                {
                    contacts = sqlite.GetList_ContactsSuggestion(Folder.DataBasePath_Accounts_User());
                }
            }
            catch (Exception e)
            {
                // On failure, contacts keeps its earlier value (at first the empty list), and the
                // listener still receives it.
                result = e.Message;
            }
            return null;
        }

        protected override void OnPostExecute(Java.Lang.Object result)
        {

            if (inumbers != null)
            {
                inumbers.onContactsChanged(contacts);
            }

        }
    }
}
