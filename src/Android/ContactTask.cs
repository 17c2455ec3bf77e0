/*
 * Collects device contacts, stores a merged copy in the accounts database and hands the stored
 * list to the contacts fragment. OnPreExecute starts the swipe spinner on the UI thread.
 * DoInBackground reads phone-number and email contacts, keeps one entry per Id sorted by name, and
 * writes them to the database on a worker thread. OnPostExecute then delivers the list or toasts
 * the error and stops the spinner. The result string field carries the outcome between the
 * threads: "Success" or an exception message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Widget;
using Java.Util;
using Shared.Sydero.Android.Utilities;

namespace Shared.Sydero.Android
{
    public class ContactTask : AsyncTask
    {
        /// <summary>
        /// _contacts gathers the raw number and email entries. _distinct holds the merged list and
        /// is later replaced by the rows read back from the database.
        /// </summary>
        private List<Contact> _contacts, _distinct;
        private Fragment_Contacts cont;
        private string result;
        SwipeRefreshLayout swipeRefreshLayout;
        protected override void OnPreExecute()
        {
            // Runs on the UI thread before the background work starts, so the spinner is visible
            // for the whole load.
            swipeRefreshLayout.Refreshing = true;
        }
        public ContactTask(Fragment_Contacts ctx, SwipeRefreshLayout swipeRefreshLayout)
        {
            this.cont = ctx;
            this.swipeRefreshLayout = swipeRefreshLayout;
            _contacts = new List<Contact>();
            _distinct = new List<Contact>();
        }
        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            try
            {
                App.InitLogin(false);
                var path = Folder.DataBasePath_Accounts_User();
                var list2 = ContactHelper.GetAllNumbers(cont.CompatActivity);
                var list12 = ContactHelper.GetAllEmails(cont.CompatActivity);
                _contacts.AddRange(list2);
                _contacts.AddRange(list12);

                // A contact that appears in both the number and email lists keeps a single entry
                // for its Id, and the survivors are then ordered by Name.
                _distinct = _contacts.DistinctBy(x => x.Id).ToList().OrderBy(x => x.Name).ToList();

                {
                    var sql = new MailSqlite();
                    // The number-only clear runs before the merged list is inserted or updated.
                    // The list is then reread at 54, so the fragment receives stored rows rather
                    // than the in-memory merge.
                    sql.DeleteMultiple_Contacts_NumberOnly(path, true);
                    sql.InsertorUpdateList_Contact(_distinct, path);
                    _distinct = sql.GetList_Contact(path);
                }
                // OnPostExecute treats exactly this string as success; any other value is shown as
                // an error message.
                result = "Success";
            }
            catch (Exception ex)
            {
                result = ex.Message;
            }
            return null;
        }
        protected override void OnPostExecute(Java.Lang.Object result)
        {
            // A missing or detached fragment gets neither the list nor a toast, but the spinner is
            // still stopped below.
            if (cont != null && !cont.IsDetached)
            {
                if (this.result == "Success")
                    cont.Contacts(_distinct);
                else if (cont.CompatActivity != null)
                    Toast.MakeText(cont.CompatActivity, this.result, ToastLength.Short).Show();
            }
            // Runs on every path, success or error, attached or not, so the spinner never stays on
            // after the task finishes.
            swipeRefreshLayout.Refreshing = false;
        }
    }
}
