using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Shared.Sydero;
using Shared.Sydero.Android;
using Xunit;

namespace Tests
{
    /// <summary>Linked Gmail and Outlook accounts, the accounts screen, and their mail.</summary>
    public class LinkedAccountsTests
    {
        const string Accounts_Screen = "open https://inboxapp.example/accounts";
        const string Settings_Screen = "open https://inboxapp.example/settings";

        /// <summary>The Gmail card opens Google's sign-in; its redirect stores the account, and the sync fetches the business mail.</summary>
        [Fact]
        public void LinkGmailThroughGoogleSignIn()
        {
            var dir = Accounts.SignedIn("Ravi Kumar");
            var gmail = Accounts.NewGmail();
            Accounts.DeliverFrom("HDFC Bank <alerts@hdfcbank.net>", gmail, "Your account statement");
            Accounts.DeliverFrom("Pal <pal@example.org>", gmail, "Lunch?");
            using var device = new DeviceSession(dir);
            device.Run(Accounts_Screen);
            device.Run("tap textExt_add_acc");
            var browser = device.Run("tap title 2");
            Assert.Contains("[browser] https://accounts.google.com/o/oauth2/v2/auth?client_id=", browser);
            var link = Regex.Match(browser, "link \\d+: Continue as " + Regex.Escape(gmail) + " (\\S+)").Groups[1].Value;

            var dialog = device.Run("open " + link);
            Assert.Contains("-> wdmail://s.mailapp.example?code=", dialog);
            Assert.Contains("[dialog InitSplashDialog_Gmail]", dialog);
            Assert.Contains("#title_text \"" + gmail + "\"", dialog);

            device.Run("tap status_tv");
            Accounts.Until(device, s => Accounts.StoredMails(dir, gmail).Count > 0);
            Assert.Equal(new[] { "Your account statement" }, Accounts.StoredMails(dir, gmail).Keys);
            Assert.Contains("#Email \"" + gmail + "\"", device.Run(Accounts_Screen));
        }

        /// <summary>A code the sign-in does not know (used or made up) stores nothing and says why.</summary>
        [Fact]
        public void UnknownSignInCodeStoresNothing()
        {
            var dir = Accounts.SignedIn("Ravi Kumar");
            using var device = new DeviceSession(dir);
            var screen = device.Run("open wdmail://s.mailapp.example?code=4%2Fnot-issued&scope=email");
            Assert.Contains("[toast] \"The remote server returned an error: (400) Bad Request.\"", screen);
            Assert.DoesNotContain("GmailVerify_Act", device.Run("wait"));
            Assert.DoesNotContain("gmail.com", device.Run(Accounts_Screen));
        }

        /// <summary>The Outlook wizard: another domain and a wrong password are refused; the right password links and syncs.</summary>
        [Fact]
        public void LinkOutlookWithItsPassword()
        {
            var dir = Accounts.SignedIn("Ravi Kumar");
            var outlook = Accounts.NewOutlook("Secret123");
            Accounts.DeliverFrom("Amazon <shipment@amazon.in>", outlook, "Your order has shipped");
            using var device = new DeviceSession(dir);
            device.Run(Accounts_Screen);
            device.Run("tap textExt_add_acc");
            device.Run("tap title 3");
            device.Run("type input_login_email meera@yahoo.com");
            var refused = device.Run("tap action");
            Assert.Contains("[snackbar] \"You can add only emails from outlook.com,hotmail.com,live.com,msn.com\"", refused);
            Assert.Contains("#input_login_email", refused);

            device.Run("type input_login_email " + outlook);
            device.Run("tap action");
            device.Run("type input_login_pass wrong-password");
            device.Run("tap action");
            var wrong = device.Run("tap action");
            Assert.Contains("[toast] \"Authentication failed.\"", wrong);
            Assert.DoesNotContain(outlook, device.Run(Accounts_Screen));

            device.Run("tap textExt_add_acc");
            device.Run("tap title 3");
            device.Run("type input_login_email " + outlook);
            device.Run("tap action");
            device.Run("type input_login_pass Secret123");
            device.Run("tap action");
            device.Run("type input_login_name Meera Shah");
            var linked = device.Run("tap action");
            Assert.Contains("#heading_tv \"Hi!! Meera Shah\"", linked);
            device.Run("tap status_tv");
            Accounts.Until(device, s => Accounts.StoredMails(dir, outlook).Count > 0);
            Assert.Contains("Your order has shipped", Accounts.StoredMails(dir, outlook).Keys);
        }

        /// <summary>The accounts screen lists every account; selecting another number restarts the app on it.</summary>
        [Fact]
        public void AccountsScreenListsAllAndSwitches()
        {
            var first = Accounts.Register("Ravi Kumar");
            var second = Accounts.Register("Arjun Das");
            var dir = Accounts.DataDirWith(first);
            second.Is_Current = false;
            new MailSqlite().InsertUpdateSingle_UserLogin(second, Folder.DataBasePath_Accounts_User());
            var gmail = Accounts.NewGmail();
            Accounts.StoreGmail(dir, gmail);
            var outlook = Accounts.NewOutlook("Secret123");
            Accounts.StoreOutlook(dir, outlook, "Secret123");

            using var device = new DeviceSession(dir);
            var list = device.Run(Accounts_Screen);
            foreach (var email in new[] { first.Email, second.Email, gmail, outlook })
                Assert.Contains("#Email \"" + email + "\"", list);

            var menu = Accounts.TapRow(device, list, "Email", second.Email);
            Assert.Contains("#title \"Select Account\"", menu);
            device.Run("tap title 1");
            Assert.Contains("fragments: Fragment_Home", Accounts.Until(device, s => s.Contains("Fragment_Home")));
            Assert.Contains("#settings_value \"" + second.Email + "\"", device.Run(Settings_Screen));
        }

        /// <summary>Removing the Gmail account is refused offline; online it revokes the token and deletes its store.</summary>
        [Fact]
        public void RemoveGmailRevokesItsTokenAndDeletesItsStore()
        {
            var dir = Accounts.SignedIn("Ravi Kumar");
            var gmail = Accounts.NewGmail();
            Accounts.StoreGmail(dir, gmail);
            var refresh = new MailSqlite().GetUserbyId(Folder.DataBasePath_Accounts_User(), gmail).Token;
            var store = Folder.DataBasePath_Current_User(gmail);

            using var device = new DeviceSession(dir);
            var list = device.Run(Accounts_Screen);
            Accounts.TapRow(device, list, "Email", gmail);
            Assert.Contains("Your complete Data Would be Deleted", device.Run("tap title 1"));
            device.Run("net off");
            Assert.Contains("[toast] \"Inetrnet Not Working !!\"", device.Run("tap textview_action"));
            Assert.True(File.Exists(store));
            device.Run("net on");

            Accounts.TapRow(device, device.Run("wait"), "Email", gmail);
            device.Run("tap title 1");
            Assert.Contains("fragments: Fragment_Home", device.Run("tap textview_action"));
            Assert.DoesNotContain(gmail, device.Run(Accounts_Screen));
            Assert.False(File.Exists(store));
            Assert.ThrowsAny<System.Exception>(() => GmailConfig.GetAccessToken(refresh));
        }

        /// <summary>With the Gmail push setting on, a new business mail posts a Gmail notification; with it off, none.</summary>
        [Fact]
        public void GmailSyncNotifiesOnlyWhenPushIsOn()
        {
            var dir = Accounts.SignedIn("Ravi Kumar");
            var gmail = Accounts.NewGmail();
            Accounts.StoreGmail(dir, gmail);
            Accounts.DeliverFrom("HDFC Bank <alerts@hdfcbank.net>", gmail, "Your account statement");
            using (var device = new DeviceSession(dir))
            {
                Accounts.Until(device, s => Accounts.StoredMails(dir, gmail).Count > 0);
                var settings = device.Run(Settings_Screen);
                Accounts.TapRow(device, settings, "settings_title", "Gmail Notifications");
            }

            Accounts.DeliverFrom("HDFC Bank <alerts@hdfcbank.net>", gmail, "Your card bill");
            Accounts.AgeSync(dir, gmail, 21);
            using (var device = new DeviceSession(dir))
            {
                var seen = Accounts.Until(device, s => s.Contains("[notification"), device.StartScreen);
                Assert.Contains("\"HDFC Bank\" \"Your card bill\"", seen);
                Accounts.TapRow(device, device.Run(Settings_Screen), "settings_title", "Gmail Notifications");
            }

            Accounts.DeliverFrom("HDFC Bank <alerts@hdfcbank.net>", gmail, "A loan offer");
            Accounts.AgeSync(dir, gmail, 21);
            using (var device = new DeviceSession(dir))
            {
                var seen = Accounts.Until(device, s => Accounts.StoredMails(dir, gmail).ContainsKey("A loan offer"), device.StartScreen);
                Assert.True(Accounts.StoredMails(dir, gmail).ContainsKey("A loan offer"));
                Assert.DoesNotContain("[notification", seen + device.Run("wait"));
            }
        }

        /// <summary>A new-mail notification opens that account's inbox; a mail whose body is still empty is fetched over IMAP.</summary>
        [Fact]
        public void NotificationOpensTheInboxAndTheMailFetchesItsBody()
        {
            var dir = Accounts.SignedIn("Ravi Kumar");
            var outlook = Accounts.NewOutlook("Secret123");
            Accounts.StoreOutlook(dir, outlook, "Secret123");
            Accounts.DeliverFrom("Amazon <shipment@amazon.in>", outlook, "Your order has shipped");
            using (var device = new DeviceSession(dir))
            {
                Accounts.Until(device, s => Accounts.StoredMails(dir, outlook).Count > 0);
                Accounts.TapRow(device, device.Run(Settings_Screen), "settings_title", "Hotmail Notifications");
            }
            Accounts.DeliverFrom("Zomato <orders@zomato.com>", outlook, "Your food is on the way");
            Accounts.AgeSync(dir, outlook, 21);
            using (var device = new DeviceSession(dir))
            {
                var seen = Accounts.Until(device, s => s.Contains("[notification"), device.StartScreen);
                Assert.Contains("\"Zomato\" \"Your food is on the way\"", seen);
                device.Run("wait");
                using (var conn = new SQLite.SQLiteConnection(Folder.DataBasePath_Current_User(outlook)))
                    conn.Execute("update MailTable set Body = '' where Subject = ?", "Your order has shipped");

                var inbox = device.Run("notification 1");
                Assert.Contains("fragments: Fragment_BusinessInbox", inbox);
                Assert.Contains("#txt_header \"" + outlook + "\"", inbox);
                Assert.Contains("#subject \"Your food is on the way\"", inbox);

                var mail = Accounts.TapRow(device, inbox, "subject", "Your order has shipped");
                Assert.Contains("fragments: Fragment_BusinessMailDetail", mail);
                Assert.Contains("About: Your order has shipped", Accounts.Until(device, s => s.Contains("About:"), mail));
                Assert.Contains("About: Your order has shipped", Accounts.StoredMails(dir, outlook)["Your order has shipped"].Body);
            }
        }

        /// <summary>
        /// The first sync fills the inbox silently; later syncs wait 20 hours since the last one and then fetch only the
        /// mail after the stored top UID.
        /// </summary>
        [Fact]
        public void FirstSyncIsSilentAndLaterSyncsWaitTwentyHours()
        {
            var dir = Accounts.SignedIn("Ravi Kumar");
            var outlook = Accounts.NewOutlook("Secret123");
            Accounts.StoreOutlook(dir, outlook, "Secret123");
            Accounts.SetPreference(dir, "Settings_Key_Push_Hotmail", "true");
            Accounts.DeliverFrom("Amazon <shipment@amazon.in>", outlook, "Order one");
            using (var device = new DeviceSession(dir))
            {
                var seen = Accounts.Until(device, s => Accounts.StoredMails(dir, outlook).Count > 0, device.StartScreen);
                Assert.DoesNotContain("[notification", seen + device.Run("wait"));
            }

            Accounts.DeliverFrom("Amazon <shipment@amazon.in>", outlook, "Order two");
            Accounts.AgeSync(dir, outlook, 19);
            using (var device = new DeviceSession(dir))
                Assert.DoesNotContain("[notification", device.StartScreen + device.Run("wait"));
            Assert.False(Accounts.StoredMails(dir, outlook).ContainsKey("Order two"));

            Accounts.AgeSync(dir, outlook, 2);
            using (var device = new DeviceSession(dir))
            {
                var seen = Accounts.Until(device, s => s.Contains("[notification"), device.StartScreen);
                Assert.Contains("[notification 1] \"Amazon\" \"Order two\"", seen);
            }
            Assert.Equal(new[] { "Order one", "Order two" }, Accounts.StoredMails(dir, outlook).Keys.OrderBy(k => k));
        }

        /// <summary>
        /// Only senders matching a business mail keyword are kept (by address or by name, in any case), and Gmail leaves
        /// out its Social and Promotions categories.
        /// </summary>
        [Fact]
        public void SyncKeepsOnlyBusinessSendersOutsideGmailCategories()
        {
            var dir = Accounts.SignedIn("Ravi Kumar");
            var gmail = Accounts.NewGmail();
            Accounts.StoreGmail(dir, gmail);
            Accounts.DeliverFrom("HDFC Bank <alerts@hdfcbank.net>", gmail, "By address");
            Accounts.DeliverFrom("PAYTM Wallet <noreply@wallet.example>", gmail, "By name");
            Accounts.DeliverFrom("Pal <pal@example.org>", gmail, "Personal");
            Accounts.DeliverFrom("Swiggy <deals@swiggy.in>", gmail, "In Promotions");
            Accounts.Label(gmail, "In Promotions", "Promotions");
            using (var device = new DeviceSession(dir))
                Accounts.Until(device, s => Accounts.StoredMails(dir, gmail).Count > 0);
            Assert.Equal(new[] { "By address", "By name" }, Accounts.StoredMails(dir, gmail).Keys.OrderBy(k => k));
        }
    }
}
