using System;
using System.IO;
using System.Linq;
using MailKit;
using Shared.Sydero;
using Shared.Sydero.Android;
using Shared.Sydero.Android.Utilities;
using Xunit;

namespace Tests
{
    /// <summary>
    /// One mailbox for the read-mail tests: 28 plain mails from Sender1..Sender28, then a mail with
    /// an inline image and one with a PDF, so those two are the newest.
    /// </summary>
    public class ReadMailFixture
    {
        public UserLogin Login { get; }
        public string Address { get { return Login.Email; } }

        public ReadMailFixture()
        {
            Login = Accounts.Register("Mira Das");
            for (int i = 1; i <= 28; i++)
                Accounts.DeliverFrom($"Sender{i} <news{i}@mailapp.example>", Login.Email, "Mail number " + i, "Plain body " + i);
            for (int i = 0; i < 100 && Accounts.Subjects(Login).Count < 28; i++) System.Threading.Thread.Sleep(200);
            Accounts.DeliverFrom("Photo Club <photos@mailapp.example>", Login.Email, "Picture mail", "see html", "<p>Html body with picture</p><img src=\"cid:pic1\">", Accounts.Png);
            Accounts.WaitFor(Login, "Picture mail");
            Accounts.DeliverFrom("Bank <statements@mailapp.example>", Login.Email, "Report mail", "Your report", attachmentName: "report.pdf", attachment: Pdf);
            Accounts.WaitFor(Login, "Report mail");
        }

        public static readonly byte[] Pdf = System.Text.Encoding.ASCII.GetBytes("%PDF-1.4\n%report\n%%EOF\n");
    }

    public class ReadMailTests : IClassFixture<ReadMailFixture>
    {
        readonly ReadMailFixture mailbox;
        public ReadMailTests(ReadMailFixture mailbox) { this.mailbox = mailbox; }

        DeviceSession SignedIn() { return new DeviceSession(Accounts.DataDirWith(mailbox.Login)); }

        static string Open(DeviceSession device, string inbox, string subject)
        {
            return device.Run("tap item_layout " + Accounts.Row(inbox, subject));
        }

        /// <summary>Newest 25 first, scrolling to the end loads the older ones, a pull puts new mail on top.</summary>
        [Fact]
        public void InboxListsNewestFirstScrollLoadsOlderPullLoadsNewer()
        {
            using var device = SignedIn();
            var server = Accounts.Subjects(mailbox.Login);
            var inbox = device.Run("tap home_inbox");
            Assert.Contains("\"Inbox\" fragments: Fragment_IFolders", inbox);
            Assert.Equal(server.Take(25), Accounts.Rows(inbox));

            var all = Accounts.Rows(device.Run("scroll listview"));
            Assert.Equal(server, all);
            Assert.Equal(all, Accounts.Rows(device.Run("scroll listview")));

            var subject = "Newer mail " + Guid.NewGuid().ToString("N").Substring(0, 6);
            Accounts.DeliverFrom("Late <late@mailapp.example>", mailbox.Address, subject, "late");
            Accounts.WaitFor(mailbox.Login, subject);
            var pulled = device.Run("pull swipeContainer");
            Assert.Equal(subject, Accounts.Rows(pulled)[0]);
            Assert.Equal(all, Accounts.Rows(pulled).Skip(1));
            Assert.DoesNotContain("[refreshing]", pulled);
        }

        /// <summary>Sent Items lists the mails in the server's Sent folder, by recipient, each dated by its day.</summary>
        [Fact]
        public void SentItemsListsTheServersSentFolder()
        {
            var subject = "Sent copy " + Guid.NewGuid().ToString("N").Substring(0, 6);
            Accounts.AppendSent(mailbox.Login, "Ravi <ravi@gmail.com>", subject);
            // A mail of 23:59:59 yesterday, less than a day ago, shows its day, not a time.
            var yesterday = DateTime.Today.AddSeconds(-1);
            Accounts.AppendSent(mailbox.Login, "Ravi <ravi@gmail.com>", "Late " + subject, yesterday);
            using var device = SignedIn();
            var sent = device.Run("tap home_sent");
            Assert.Contains("\"Sent Mails\" fragments: Fragment_IFolders", sent);
            Assert.Contains(subject, Accounts.Rows(sent));
            Assert.Contains("#txtname \"Ravi\"", sent);
            Assert.Contains("#txtdate \"" + yesterday.ToString("dd MMM") + "\"", sent);
        }

        /// <summary>The opened mail shows its subject, sender and body.</summary>
        [Fact]
        public void OpenedMailShowsSubjectSenderAndBody()
        {
            using var device = SignedIn();
            var inbox = device.Run("tap home_inbox");
            var subject = Accounts.Rows(inbox).First(s => s.StartsWith("Mail number "));
            var n = subject.Substring("Mail number ".Length);
            var mail = Open(device, inbox, subject);
            Assert.Contains("\"Read Mail\" fragments: Fragment_MailDetail", mail);
            Assert.Contains($"Subject : Mail number {n} ", mail);
            Assert.Contains($"From : Sender{n} ", mail);
            Assert.Contains($"Plain body {n}\"", mail);
        }

        /// <summary>The inline image is saved under the inline folder and the page shows it.</summary>
        [Fact]
        public void InlineImageIsSavedAndShown()
        {
            using var device = SignedIn();
            var mail = Open(device, device.Run("tap home_inbox"), "Picture mail");
            Assert.Contains("Html body with picture", mail);
            var file = Path.Combine(device.DataDir, "sdcard/Wondermail/inline/pic.png");
            Assert.Equal(Accounts.Png, File.ReadAllBytes(file));
            Assert.Contains("img=file://" + file + " [shown]", mail);

            // The oldest mail, once a load-more finds nothing older on the server, still shows its image.
            var login = Accounts.Register("Pia Sen");
            Accounts.DeliverFrom("Old <old@mailapp.example>", login.Email, "Gone mail", "gone");
            Accounts.WaitFor(login, "Gone mail");
            Accounts.DeliverFrom("Photo Club <photos@mailapp.example>", login.Email, "Picture mail", "see html", "<p>Html body with picture</p><img src=\"cid:pic1\">", Accounts.Png);
            Accounts.WaitFor(login, "Picture mail");
            Accounts.OnFolder(login, "INBOX", f => { f.AddFlags(new UniqueId(1), MessageFlags.Deleted, true); f.Expunge(); return 0; });
            using var oldest = new DeviceSession(Accounts.DataDirWith(login));
            var inbox = oldest.Run("tap home_inbox");
            oldest.Run("scroll listview");
            Assert.Contains("[shown]", Open(oldest, inbox, "Picture mail"));
        }

        /// <summary>Download writes the file, notifies, and the notification opens it in a viewer.</summary>
        [Fact]
        public void AttachmentDownloadsNotifiesAndOpens()
        {
            using var device = SignedIn();
            var mail = Open(device, device.Run("tap home_inbox"), "Report mail");
            Assert.Contains("#s_name \"report\"", mail);
            Assert.Contains("#s_action \"Download\"", mail);

            var done = device.Run("tap s_action");
            var file = Path.Combine(device.DataDir, "sdcard/Wondermail/downloaded/report.pdf");
            Assert.Equal(ReadMailFixture.Pdf, File.ReadAllBytes(file));
            Assert.Contains("[notification 1] \"report\" \"View\"", done);
            Assert.Contains("#s_action \"View\"", done);

            var opened = device.Run("notification 1");
            Assert.Contains($"[viewer] application/pdf content://", opened);
            Assert.Contains($"report.pdf {file} ({ReadMailFixture.Pdf.Length} bytes)", opened);
        }

        /// <summary>Delete from the mail and by swipe, each after the confirm; gone from the server after a refresh.</summary>
        [Fact]
        public void DeletedMailsLeaveTheListAtOnceAndTheServerAfterRefresh()
        {
            var tag = Guid.NewGuid().ToString("N").Substring(0, 6);
            string a = "Delete A " + tag, b = "Delete B " + tag;
            Accounts.DeliverFrom("Old <old@mailapp.example>", mailbox.Address, a, "a");
            Accounts.DeliverFrom("Old <old@mailapp.example>", mailbox.Address, b, "b");
            Accounts.WaitFor(mailbox.Login, a);
            Accounts.WaitFor(mailbox.Login, b);
            using var device = SignedIn();
            var inbox = device.Run("tap home_inbox");

            Open(device, inbox, a);
            device.Run("tap maildetaildelete");
            Assert.Contains("Are You Sure to Delete this E-Mail ??", device.Run("menu Delete"));
            Assert.Contains("Subject : " + a, device.Run("tap textview_action_cancel"));
            device.Run("tap maildetaildelete");
            device.Run("menu Delete");
            inbox = device.Run("tap textview_action");
            Assert.Contains("fragments: Fragment_IFolders", inbox);
            Assert.DoesNotContain(a, Accounts.Rows(inbox));

            int row = Accounts.Row(inbox, b);
            var asked = device.Run($"swipe listview {row} left");
            Assert.Contains("Delete Mail !!", asked);
            Assert.Equal(row, Accounts.Row(device.Run("tap textview_action_cancel"), b));
            device.Run($"swipe listview {row} right");
            Assert.DoesNotContain(b, Accounts.Rows(device.Run("tap textview_action")));
            Assert.Contains(b, Accounts.Subjects(mailbox.Login));

            device.Run("pull swipeContainer");
            var server = Accounts.Subjects(mailbox.Login);
            Assert.DoesNotContain(a, server);
            Assert.DoesNotContain(b, server);
        }

        /// <summary>Search by sender and by subject; no match shows the empty view.</summary>
        [Fact]
        public void SearchFindsBySenderAndSubject()
        {
            using var device = SignedIn();
            device.Run("tap home_inbox");
            device.Run("back");
            Assert.Contains("fragments: Fragment_SearchMail", device.Run("tap home_search"));

            Assert.Equal(new[] { "Picture mail" }, Accounts.Rows(device.Run("type search_text photos@")));
            Assert.Equal(new[] { "Report mail" }, Accounts.Rows(device.Run("type search_text report")));
            var none = device.Run("type search_text no such mail");
            Assert.Empty(Accounts.Rows(none));
            Assert.Contains("#load_view \"No Mails Found !!\"", none);
        }

        /// <summary>Search lowers the typed term, looks at sender and subject, and lists the whole Inbox for an empty term.</summary>
        [Fact]
        public void SearchIgnoresCaseAndAnEmptyTermListsTheInbox()
        {
            using var device = SignedIn();
            var stored = Accounts.Rows(device.Run("tap home_inbox"));
            device.Run("back");
            device.Run("tap home_search");
            Assert.Equal(new[] { "Report mail" }, Accounts.Rows(device.Run("type search_text BANK")));
            Assert.Equal(new[] { "Picture mail" }, Accounts.Rows(device.Run("type search_text Picture MAIL")));
            Assert.Equal(stored, Accounts.Rows(device.Run("type search_text ")));
        }

        /// <summary>Home shows the Inbox summary and its newest mails.</summary>
        [Fact]
        public void HomeShowsTheMailSummary()
        {
            using var device = SignedIn();
            var home = device.StartScreen;
            Assert.Contains("fragments: Fragment_Home", home);
            Assert.Equal("#home_summary \"Inbox: 25\"", System.Text.RegularExpressions.Regex.Match(home, "#home_summary \"[^\"]*\"").Value);
            Assert.Equal(Accounts.Subjects(mailbox.Login).Take(5), Accounts.Rows(home));
        }

        /// <summary>The outbox is empty at first, then lists queued and sent mails with their status.</summary>
        [Fact]
        public void OutboxListsQueuedAndSentMailsWithStatus()
        {
            using var device = SignedIn();
            var empty = device.Run("tap home_outbox");
            Assert.Contains("\"Outgoing Mail Status\" fragments: Fragment_SentLocal", empty);
            Assert.Contains("#load_view \"No Mails Found !!\"", empty);
            device.Run("back");

            StandIn.DeviceState.DataDir = device.DataDir;
            var path = Folder.DataBasePath_Current_User(mailbox.Address);
            var sqlite = new MailSqlite();
            sqlite.InsertUpdateSingle_OffflineSendItem(new OfflineSend { Uid = 1000, DateTime = DateTime.Now.AddMinutes(-5).ToString(), From = mailbox.Address, To = "ravi@gmail.com", Subject = "Went out", Body = "sent body", MessageType = "New", Attachments = "", Is_MailSent = true, Is_Copied = true }, path);
            sqlite.InsertUpdateSingle_OffflineSendItem(new OfflineSend { Uid = 2000, DateTime = DateTime.Now.ToString(), From = mailbox.Address, To = "asha@gmail.com", Subject = "Waiting", Body = "queued body", MessageType = "New", Attachments = "" }, path);

            var outbox = device.Run("tap home_outbox");
            Assert.Equal(new[] { "Waiting", "Went out" }, Accounts.Rows(outbox));
            Assert.Contains("#sent_status \"Mail will be send soon\"", outbox);
            Assert.Contains("#sent_status \"Mail Sent Sucessfully\"", outbox);
            var queued = device.Run("tap item_layout 1");
            Assert.Contains("#status_tv \"Will be sent soon.\"", queued);
            Assert.Contains("queued body", queued);
            device.Run("back");
            Assert.Contains("#status_tv \"Email sent.\"", device.Run("tap item_layout 2"));
        }

        /// <summary>A mail from the app's own sender offers like and dislike instead of the reply row.</summary>
        [Fact]
        public void AppSendersMailOffersLikeAndDislike()
        {
            var subject = "Rate us " + Guid.NewGuid().ToString("N").Substring(0, 6);
            Accounts.DeliverFrom("Wondermail <support@mailapp.example>", mailbox.Address, subject, "Do you like it?");
            Accounts.WaitFor(mailbox.Login, subject);
            using var device = SignedIn();
            var inbox = device.Run("tap home_inbox");
            var mail = Open(device, inbox, subject);
            Assert.Contains("#fab_like", mail);
            Assert.DoesNotContain("#maildetailreply", mail);
            Assert.Contains("[toast] \"Great!! You Liked it !!\"", device.Run("tap fab_like"));
            Assert.Contains("[toast] \"Oops!! You didn't Liked it !!\"", device.Run("tap fab_dislike"));

            device.Run("back");
            var other = Open(device, inbox, "Report mail");
            Assert.DoesNotContain("#fab_like", other);
            Assert.Contains("#maildetailreply", other);
        }

        /// <summary>ImapTasks pages 25 uids at a time, newest first: above a stored uid (nothing above the newest) and below one.</summary>
        [Fact]
        public void ImapPagingStaysWithinItsBounds()
        {
            Accounts.DataDirWith(mailbox.Login);
            string userpath = Folder.DataBasePath_Accounts_User(), path = Folder.DataBasePath_Current_User(mailbox.Address), inline = Folder.Folder_Inline_File;
            var server = Accounts.Subjects(mailbox.Login);
            var imap = new ImapTasks(new HockeyIHelper());

            var first = imap.GetAfterLastUidList("1", userpath, path, inline, "Inbox");
            Assert.Equal(server.Take(25), first.Select(m => m.Subject));
            Assert.Empty(imap.GetAfterLastUidList(first[0].Uid, userpath, path, inline, "Inbox"));
            var older = imap.GetBeforeLastUidList(userpath, path, inline, first.Last().Uid, "Inbox");
            Assert.Equal(server.Skip(25).Take(25), older.Select(m => m.Subject));
            var top = imap.GetAfterLastUidList(older[0].Uid, userpath, path, inline, "Inbox");
            Assert.Equal(server.Take(25), top.Select(m => m.Subject));

            Assert.Equal(0u, imap.OpUids(0, 1, 0));
            Assert.Equal(8u, imap.OpUids(7, 1, 1));
            Assert.Equal(0u, imap.OpUids(7, 1, 2));
        }

        /// <summary>A queued delete is flagged and expunged on the server and leaves the queue; a failed login keeps it queued.</summary>
        [Fact]
        public void DeleteQueueIsExpungedOnTheServer()
        {
            var subject = "Expunge me " + Guid.NewGuid().ToString("N").Substring(0, 6);
            Accounts.DeliverFrom("Old <old@mailapp.example>", mailbox.Address, subject, "x");
            Accounts.WaitFor(mailbox.Login, subject);
            var imap = new ImapTasks(new HockeyIHelper());
            var sqlite = new MailSqlite();

            var wrong = new UserLogin { Email = mailbox.Login.Email, Name = mailbox.Login.Name, Phone = mailbox.Login.Phone, Password = "wrong", Is_Current = true };
            Accounts.DataDirWith(wrong);
            string badUsers = Folder.DataBasePath_Accounts_User(), badPath = Folder.DataBasePath_Current_User(mailbox.Address);
            imap.Expunge(badPath, badUsers);

            Accounts.DataDirWith(mailbox.Login);
            string userpath = Folder.DataBasePath_Accounts_User(), path = Folder.DataBasePath_Current_User(mailbox.Address);
            var mail = imap.GetAfterLastUidList("1", userpath, path, Folder.Folder_Inline_File, "Inbox").First(m => m.Subject == subject);
            var queued = new OfflineDelete { Uuid = mail.Uuid, Uid = mail.Uid, FolderName = "inbox", Deleted = false };

            sqlite.InsertUpdateSingle_OfflineDelete(queued, badPath);
            Assert.ThrowsAny<Exception>(() => imap.Expunge(badPath, badUsers));
            Assert.Equal(1, sqlite.FindCount_OfflineDelete(badPath));
            Assert.Contains(subject, Accounts.Subjects(mailbox.Login));

            sqlite.InsertUpdateSingle_OfflineDelete(queued, path);
            imap.Expunge(path, userpath);
            Assert.Equal(0, sqlite.FindCount_OfflineDelete(path));
            Assert.DoesNotContain(subject, Accounts.Subjects(mailbox.Login));
        }
    }
}
