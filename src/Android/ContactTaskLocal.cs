/*
 * Reads contacts from the accounts database on a worker thread, optionally narrows them with a
 * text filter, and passes the result to the contacts fragment. Matching ignores case, but the
 * rules differ by field: the name may contain the filter anywhere, while the email and number must
 * start with it. Any failure is logged under the tag "ContactTaskLocal". The fragment still
 * receives the list, and the error message then appears as a long toast.
 */
using Android.OS;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Sydero.Android
{
    public class ContactTaskLocal : AsyncTask
    {
        private List<Contact> contacts;
        private Fragment_Contacts cont;
        private global::Android.Support.V7.Widget.RecyclerView list;
        private string result;
        private string filter;
        protected override void OnPreExecute()
        {
        }
        public ContactTaskLocal(Fragment_Contacts ctx, global::Android.Support.V7.Widget.RecyclerView list, string filter)
        {
            this.cont = ctx;
            this.list = list;
            this.filter = filter;
            contacts = new List<Contact>();
        }
        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            try
            {
                var db = new MailSqlite();
                // A null or empty filter loads every contact. Any error lands in result and the list
                // handed back stays empty.
                if (!String.IsNullOrEmpty(filter))
                {
                    // Lowercasing here and on each field makes the match case-insensitive. For
                    // example, the filter "An" becomes "an", which matches the name "Joanna" by
                    // containment and an email beginning "ann", but not an email that only
                    // contains "an" later on.
                    filter = filter.ToLower();
                    contacts = db.GetList_Contact(Folder.DataBasePath_Accounts_User()).Where(x => ((x.Name != null && x.Name.ToLower().Contains(filter))
                     || (x.Email != null && x.Email.ToLower().StartsWith(filter)) || (x.Number != null && x.Number.ToLower().StartsWith(filter)))).ToList();
                }
                else
                {
                    contacts = db.GetList_Contact(Folder.DataBasePath_Accounts_User());
                }
            }
            catch (System.Exception ex)
            {
                result = ex.Message;
                global::Android.Util.Log.Error("ContactTaskLocal", ex.ToString());
            }
            return null;
        }
        protected override void OnPostExecute(Java.Lang.Object result)
        {
            if (cont != null && !cont.IsDetached)
            {
                // The list is delivered before the error check, so after a failure the fragment
                // gets the empty list and then sees the toast.
                cont.Contacts(contacts);
                if (this.result != null && cont.Activity != null)
                {
                    global::Android.Widget.Toast.MakeText(cont.Activity, this.result, global::Android.Widget.ToastLength.Long).Show();
                }
            }
        }
    }
}
