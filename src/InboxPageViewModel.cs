/*
 * Counts and lists an inbox page's mail for one folder through MailSqlite. The constructor stores
 * its arguments and counts the folder at once; the list is fetched only by SetMails, so Mails
 * stays null until then.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Widget;

namespace Shared.Sydero
{
    public class InboxPageViewModel
    {
        string path;
        string filter;
        string community;
        string userpath;
        string foldername;

        public int MailCount { get; set; }
        public List<SMailTable> Mails { get; set; }

        MailSqlite sqlite;
        public InboxPageViewModel(string foldername, string userpath, string path, string filter, string community)
        {
            this.path = path;
            this.userpath = userpath;
            this.filter = filter;
            this.community = community;
            this.foldername = foldername;
            sqlite = new MailSqlite();

            InitializeViewModel();
        }
        public void InitializeViewModel()
        {
            // Set once at construction; SetMails never refreshes it, so it can differ from a
            // filtered Mails.Count.
            this.MailCount = sqlite.FindCount_Mail(path, foldername);

        }

        public void SetMails()
        {
            // A non-empty filter wins over community; with both empty, the whole folder is listed.
            if (!string.IsNullOrEmpty(this.filter))
            {
                // The filter picks this user's KW_MAIL entries, whose TValue strings become the
                // keywords to match.
                var keywords = sqlite.GetBusinessDetailsByBusiness_Type(this.userpath, GType.KW_MAIL, this.filter).Select(x => x.TValue).ToList();
                this.Mails = sqlite.GetList_Mails_Short_Business(this.path, this.foldername, keywords).ToList();
            }
            else if (!string.IsNullOrEmpty(this.community))
            {
                this.Mails = sqlite.GetCommunityMails(this.path, this.community, foldername, -1).ToList();
            }
            else
            {
                this.Mails = sqlite.GetList_Mails_Short(this.path, this.foldername).ToList();
            }
        }
    }
}
