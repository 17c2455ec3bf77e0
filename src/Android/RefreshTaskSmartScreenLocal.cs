/*
 * Loads all of the current user's locally stored "Inbox" mails on a worker thread and hands them
 * to the home fragment's ClickMails_All. The fragment gets the list only if it is still attached
 * when the work completes. If the query throws, the message goes into result and the fragment
 * receives the empty list created in the constructor.
 */
using Android.App;
using Android.OS;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Sydero.Android
{
    public class RefreshTaskSmartScreenLocal : AsyncTask
    {
        private Fragment_Home context;
        private List<SMailTable> items;
        private string result;
        protected override void OnPreExecute()
        {
            result = "Getting Latest Mails!";
        }
        public RefreshTaskSmartScreenLocal(Fragment_Home context)
        {
            this.context = context;
            this.items = new List<SMailTable>();
        }
        protected override void OnProgressUpdate(params Java.Lang.Object[] values)
        {
            base.OnProgressUpdate(values);
        }
        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            try
            {
                 // The query result is copied into a new list, and items is only replaced once
                 // that copy exists, so a failure leaves the earlier empty list in place.
                 items = new MailSqlite().GetList_Mails_Short(Folder.DataBasePath_Current_User(Mail.CurrentUser.Address), "Inbox").ToList();
            }
            catch (Exception ex)
            {
                result = ex.Message;
            }
            return null;
        }
        protected override void OnPostExecute(Java.Lang.Object result)
        {
            // The detach check runs on the UI thread after the work, which avoids calling into a
            // fragment that was removed during the load.
            if (context != null && !context.IsDetached)
            {
                context.ClickMails_All(items);
            }
        }


    }
}
