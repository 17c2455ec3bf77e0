/*
 * Searches the current user's locally stored "Inbox" mails and passes the matches to the search
 * fragment. A non-empty filter keeps mails whose lowercased From or Subject contains it, and the
 * empty string keeps all mails. The query runs on a worker thread, and the fragment receives the
 * list afterward as long as it is still attached. After an error it receives the empty list
 * created in the constructor.
 */
using Android.App;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Sydero.Android
{
    public class RefreshTaskLocalSearch : AsyncTask
    {
        private Fragment_SearchMail context;
        private List<SMailTable> items;
        private string result;
        private string filter;
        private RecyclerView listview;
        private MailSqlite mail_sql;
        protected override void OnPreExecute()
        {
            result = "Searching Mails !";
        }
        public RefreshTaskLocalSearch(Fragment_SearchMail context, RecyclerView list, string filter)
        {
            this.context = context;
            this.listview = list;
            this.filter = filter;
            items = new List<SMailTable>();
            mail_sql = new MailSqlite();
        }
        protected override void OnProgressUpdate(params Java.Lang.Object[] values)
        {
            base.OnProgressUpdate(values);
        }
        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            try
            {
                var sql = new MailSqlite();
                // Only the exact empty string loads everything. A null filter takes the filtering
                // branch, where Contains throws on the first mail with a From or Subject; the
                // catch then records the message and the list stays empty.
                if (filter != String.Empty)
                {
                    // For example, the filter "invoice" matches the subject "Invoice March"
                    // because that subject becomes "invoice march" before the test. A null From or
                    // Subject simply fails its half of the test.
                    items = sql.GetList_Mails_Short(Folder.DataBasePath_Current_User(Mail.CurrentUser.Address), "Inbox").Where(x => (x.From != null && x.From.ToLower().Contains(filter)) || (x.Subject != null && x.Subject.ToLower().Contains(filter))).ToList();
                }
                else
                {
                    items = sql.GetList_Mails_Short(Folder.DataBasePath_Current_User(Mail.CurrentUser.Address), "Inbox");
                }
            }
            catch (System.Exception ex)
            {
                result = ex.Message;
            }
            return null;
        }
        protected override void OnPostExecute(Java.Lang.Object result)
        {
            if (context != null && !context.IsDetached)
            {
                // Called after a failed search too, with whatever items held at that point.
                context.Mails(items);
            }
        }
    }
}
