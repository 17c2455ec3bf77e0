/*
 * Loads the device's phone and email contacts on a background thread, merges them and saves them
 * to the accounts database while a loading dialog is shown. OnPreExecute raises the shared
 * TaskHelper.Is_ContactTaskRunning flag and shows the dialog, DoInBackground gathers,
 * de-duplicates, sorts and stores the contacts, and OnPostExecute hides the dialog and lowers the
 * flag.
 */
using Android.Content;
using Android.OS;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Support.V7.App;

namespace Shared.Sydero.Android
{
    public class Contact_TaskBackground : AsyncTask
    {
        List<Contact> _contacts;
        List<Contact> _distinct;
        AppCompatActivity cont;
        string result;
        LoadingDialog progdialog;

        protected override void OnPreExecute()
        {
            TaskHelper.Is_ContactTaskRunning = true;
            progdialog.Show(LanguageConstants.Toast_Loading_Contacts, true, true);
        }

        public Contact_TaskBackground(AppCompatActivity ctx)
        {
            cont = ctx;
            _contacts = new List<Contact>();
            _distinct = new List<Contact>();
            progdialog = new LoadingDialog(cont);
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            try
            {
                App.InitLogin(false);
                var dbpath = Folder.DataBasePath_Accounts_User();
                var _numbers = ContactHelper.GetAllNumbers(cont);
                var _emails = ContactHelper.GetAllEmails(cont);
                
                _contacts.AddRange(_numbers);
                _contacts.AddRange(_emails);
                // DistinctBy keeps the first contact seen for each Id. Numbers were added before
                // emails, so a phone entry wins over an email entry with the same Id. The
                // survivors are then sorted by Name.
                _distinct = _contacts.DistinctBy(x => x.Id).ToList().OrderBy(x => x.Name).ToList();

                var sqlite = new MailSqlite();
                sqlite.DeleteMultiple_Contacts_NumberOnly(dbpath,true);
                sqlite.InsertorUpdateList_Contact(_distinct, dbpath);

                result = "Success";
            }
            catch (System.Exception ex)
            {
                // Catching here lets DoInBackground return normally, so OnPostExecute still runs
                // and the dialog is hidden and the running flag cleared even after a failure.
                result = ex.Message;
            }
            return null;
        }

        protected override void OnPostExecute(Java.Lang.Object result)
        {
            progdialog.Hide();
            TaskHelper.Is_ContactTaskRunning = false;
        }
    }
}
