/*
 * Looks up contact suggestions for a typed filter and reports them to a listener. If the contact
 * table in the accounts database is empty, the device's phone numbers and emails are imported into
 * it first. The query and filtering run in DoInBackground, and OnPostExecute passes the list to
 * ContactSuggestionListener. The loading dialog is shown only when showdialog is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;

namespace Shared.Sydero.Android
{
    public class ContactsSuggestionsLocal : global::Android.OS.AsyncTask
    {
        global::Android.Support.V7.App.AppCompatActivity sendmail;
        string result;
        LoadingDialog progdialog;

        List<EmailDetail> suggestions;

        List<Contact> _contacts;
        List<Contact> _distinct;

        string filter;
        bool showdialog;

        public IContactSuggestion ContactSuggestionListener;
        MailSqlite sqlite;

        protected override void OnPreExecute()
        {
            result = "Initializing Settings!";
            if (showdialog)
            {
                progdialog.Show(LanguageConstants.Toast_Loading_General, true, false);
            }
        }

        public ContactsSuggestionsLocal(global::Android.Support.V7.App.AppCompatActivity sendmail, string filter, bool showdialog, IContactSuggestion ContactSuggestionListener)
        {
            this.sendmail = sendmail;
            this.ContactSuggestionListener = ContactSuggestionListener;
            sqlite = new MailSqlite();
            this.filter = filter;
            this.suggestions = new List<EmailDetail>();
            progdialog = new LoadingDialog(sendmail);
            _contacts = new List<Contact>();
            _distinct = new List<Contact>();
            this.showdialog = showdialog;
        }

        /// <summary>
        /// Phone-number contacts are added before email contacts, so when both share an Id,
        /// DistinctBy keeps the phone entry. The deduplicated list is then sorted by Name before it
        /// is stored.
        /// </summary>
        public void UpdateContacts()
        {
            string userspath = Folder.DataBasePath_Accounts_User();

            List<Contact> cts = ContactHelper.GetAllNumbers(sendmail);
            List<Contact> ctsemail = ContactHelper.GetAllEmails(sendmail);

            _contacts.AddRange(cts);
            _contacts.AddRange(ctsemail);

            _distinct = _contacts.DistinctBy(x => x.Id).ToList().OrderBy(x => x.Name).ToList();

            sqlite.DeleteMultiple_Contacts_NumberOnly(userspath, true);
            sqlite.InsertorUpdateList_Contact(_distinct, userspath);
        }

        /// <summary>
        /// Matching ignores case: the name may contain the filter anywhere, but the address must
        /// start with it. Example: for the filter "Jo", a contact named "Major" matches, and so
        /// does an address beginning with "jo". An address with "jo" only in its middle matches
        /// only through its name.
        /// </summary>
        public void fetchTos()
        {
            // An empty filter returns every suggestion. A null filter passes this test and throws
            // at ToLower. DoInBackground catches that, leaving suggestions as the empty list from
            // the constructor.
            if (filter != string.Empty)
            {
                filter = filter.ToLower();
                suggestions = sqlite.GetList_ContactsSuggestion(Folder.DataBasePath_Accounts_User()).
                        ToList().Where(x => (x.Email_Name != null && x.Email_Name.ToLower().Contains(filter)) ||
                            (x.Email_Address != null && x.Email_Address.ToLower().StartsWith(filter))).ToList();
            }
            else
            {
                suggestions = sqlite.GetList_ContactsSuggestion(Folder.DataBasePath_Accounts_User()).ToList();
            }
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            try
            {
                // The import runs only when the count is not positive. Once the table has rows,
                // later calls skip reading the device contacts and use the stored table.
                var count = sqlite.FindCount_Contact(Folder.DataBasePath_Accounts_User());
                if (count > 0)
                {
                    fetchTos();
                }
                else
                {
                    UpdateContacts();
                    fetchTos();
                }
            }
            catch (Exception e)
            {
                result = e.Message;
            }

            return null;
        }

        protected override void OnPostExecute(Java.Lang.Object result)
        {
            // The dialog is hidden here even when showdialog was false and it was never shown.
            if (ContactSuggestionListener != null)
            {
                ContactSuggestionListener.onContactSuggestionChanged(this.suggestions);
            }
            progdialog.Hide();
        }
    }
}
