using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Shared.Sydero;
using Shared.Sydero.Android;
using Xunit;

namespace Tests
{
    /// <summary>
    /// SMS insights and the business dashboard on a signed-in phone whose inbox holds
    /// the sample SMS of Accounts.SampleInbox and whose contacts hold the friend.
    /// </summary>
    public class BusinessTests
    {
        /// <summary>Runs the command, then polls the screen until it shows what is wanted (a few seconds at most).</summary>
        static string Until(DeviceSession device, string command, string wanted)
        {
            var screen = device.Run(command);
            for (int i = 0; i < 40 && !screen.Contains(wanted); i++)
            {
                Thread.Sleep(250);
                screen = device.Run("screen");
            }
            Assert.Contains(wanted, screen);
            return screen;
        }

        static DeviceSession SignedInWithSms(List<(string From, string Body)> inbox = null)
        {
            var device = new DeviceSession(Accounts.DataDirWithSms(Accounts.Register("Asha Rao"), inbox));
            device.Run("wait");
            return device;
        }

        /// <summary>The insights tabs show the cards with what was parsed from the SMS.</summary>
        [Fact]
        public void SmsInsightsTabsShowTheParsedCards()
        {
            using var device = SignedInWithSms();
            var all = Until(device, "tap MySMS", "tab=\"ALL\" [selected]");
            Assert.Contains("tab=\"ACCOUNTS\"", all);
            Assert.Contains("tab=\"TRAVEL & TICKETS\"", all);
            Assert.Contains("tab=\"PAYMENTS DUE\"", all);
            Assert.Contains("tab=\"ORDER DELIVERIES\"", all);
            Assert.Contains("tab=\"PERSONAL\"", all);
            Assert.Contains("tab=\"OFFERS & DISCOUNTS\"", all);
            Assert.Contains("#contact_name \"" + Accounts.FriendName + "\"", all);
            Assert.Contains("#season_amount \"Rs 1,840.00\"", all);
            Assert.Contains("#season_duedate \"" + Accounts.SmsDay(8) + "\"", all);
            Assert.Contains("#generic_top \"6E 2134\"", all);

            var accounts = device.Run("tap ACCOUNTS");
            Assert.Contains("#BankName \"HDFC Bank\"", accounts);
            Assert.Contains("#Account \"XX1234\"", accounts);
            Assert.Contains("#Account \"XX9876\"", accounts);
            Assert.Contains("#CardNo \"XX6778\"", accounts);
            var travel = device.Run("tap TRAVEL & TICKETS");
            Assert.Contains("4512367890", travel);
            Assert.Contains("K7XQ2P", travel);
            var dues = device.Run("tap PAYMENTS DUE");
            Assert.Contains("Rs 599.00", dues);
            Assert.Contains("405-1234567-8901234", device.Run("tap ORDER DELIVERIES"));
            var offers = device.Run("tap OFFERS & DISCOUNTS");
            Assert.Contains("Flat 40% off", offers);
            Assert.Contains("Cashback of upto Rs 100", offers);
        }

        /// <summary>An SMS that arrives is sorted at once and its card is there when the insights open again.</summary>
        [Fact]
        public void IncomingSmsAddsItsCard()
        {
            using var device = SignedInWithSms();
            Until(device, "tap MySMS", "tab=\"ACCOUNTS\"");
            Assert.DoesNotContain("ICICI Bank", device.Run("tap ACCOUNTS"));
            device.Run("sms VM-ICICIB Rs.700.00 debited from a/c XX5555 on " + Accounts.SmsDay(0) + " to VPA shop@upi. Avl bal Rs 9,300.00");
            device.Run("wait");
            device.Run("tap Home");
            Until(device, "tap MySMS", "tab=\"ACCOUNTS\"");
            var accounts = Until(device, "tap ACCOUNTS", "#BankName \"ICICI Bank\"");
            Assert.Contains("#Account \"XX5555\"", accounts);
        }

        /// <summary>The bank statement opens only after the device lock when the bank lock is on.</summary>
        [Fact]
        public void BankStatementOpensBehindTheDeviceLock()
        {
            using var device = SignedInWithSms();
            device.Run("lock on");
            Until(device, "tap MySMS", "tab=\"ACCOUNTS\"");
            device.Run("tap ACCOUNTS");
            var locked = device.Run("tap BankName 1");
            Assert.Contains("[ConfirmDeviceCredentialActivity]", locked);
            Assert.DoesNotContain("#txtBalance", locked);
            var statement = Until(device, "unlock", "#txtBalance");
            Assert.Contains("#txtBalance \"Rs. 47,200.00\"", statement);
            Assert.Contains("#amount \"Rs. 3,100.00\"", statement);
            Assert.Contains("#amount \"Rs. 5,000.00\"", statement);
        }

        /// <summary>With the bank lock off in the settings, the statement opens at once.</summary>
        [Fact]
        public void BankStatementOpensAtOnceWhenTheBankLockIsOff()
        {
            var dir = Accounts.DataDirWithSms(Accounts.Register("Asha Rao"));
            Accounts.SavePreference(dir, "BankLockDefault", "false");
            using var device = new DeviceSession(dir);
            device.Run("wait");
            device.Run("lock on");
            Until(device, "tap MySMS", "tab=\"ACCOUNTS\"");
            device.Run("tap ACCOUNTS");
            var statement = Until(device, "tap BankName 2", "#txtBalance");
            Assert.DoesNotContain("[ConfirmDeviceCredentialActivity]", statement);
            Assert.Contains("#txtBalance \"Rs. 28,400.00\"", statement);
        }

        /// <summary>The personal card opens the thread, where an SMS of yesterday is not dated Today, and a reply goes out as an SMS.</summary>
        [Fact]
        public void PersonalThreadRepliesBySms()
        {
            // The first SMS came at 23:59:59 yesterday, less than a day ago.
            var dir = Accounts.DataDirWithSms(Accounts.Register("Asha Rao"));
            var inbox = Path.Combine(dir, "data", "sms", "inbox.json");
            var rows = Newtonsoft.Json.Linq.JArray.Parse(File.ReadAllText(inbox));
            var yesterday = DateTime.Today.AddSeconds(-1);
            rows.First(r => (string)r["address"] == Accounts.FriendNumber)["date"] = new DateTimeOffset(yesterday).ToUnixTimeMilliseconds();
            File.WriteAllText(inbox, rows.ToString());
            using var device = new DeviceSession(dir);
            device.Run("wait");
            Until(device, "tap MySMS", "tab=\"PERSONAL\"");
            device.Run("tap PERSONAL");
            var thread = Until(device, "tap contact_name 1", "Fragment_Personal");
            Assert.Contains("#sms_body \"Hi! Are we still meeting for lunch tomorrow?\"", thread);
            Assert.Contains("#sms_date \"" + yesterday.ToString("dddd, dd MMMM") + ", 23:59\"", thread);
            Assert.Contains("#sms_body \"See you at 1 pm at the usual place\"", thread);
            device.Run("type editText_Reply Sure, see you");
            Assert.Contains("[toast] \"SMS sent to " + Accounts.FriendName, device.Run("tap header_add"));
            var sent = File.ReadAllText(Path.Combine(device.DataDir, "data", "sms", "sent.json"));
            Assert.Contains("Sure, see you", sent);
            Assert.Contains("9845012345", sent);
        }

        /// <summary>The dashboard lists the directory's businesses that have SMS, by category.</summary>
        [Fact]
        public void DashboardListsBusinessesByCategory()
        {
            using var device = SignedInWithSms();
            var dashboard = Until(device, "tap Dashboard", "tab=\"FINANCE\"");
            Assert.Contains("tab=\"ALL\" [selected]", dashboard);
            Assert.Contains("tab=\"ECOMMERCE\"", dashboard);
            Assert.Contains("tab=\"TRAVEL\"", dashboard);
            Assert.Contains("tab=\"UTILITIES\"", dashboard);
            Assert.Contains("#txtname \"HDFC Bank\"", dashboard);
            Assert.Contains("#b_subtitle \"New SMS Available\"", dashboard);
            Assert.DoesNotContain("#txtname \"Practo\"", dashboard);
            Assert.Contains("#tab_count \"10\"", dashboard);
            var finance = device.Run("tap FINANCE");
            Assert.Contains("#txtname \"State Bank of India\"", finance);
            Assert.DoesNotContain("#txtname \"Amazon\"", finance);
        }

        /// <summary>A business's detail, from the downloaded directory, with its tabs and actions.</summary>
        [Fact]
        public void BusinessDetailTabsAndActions()
        {
            using var device = SignedInWithSms();
            Until(device, "tap Dashboard", "#txtname \"HDFC Bank\"");
            device.Run("tap FINANCE");
            var detail = Until(device, "tap b_label_layout 1", "tab=\"SMS\"");
            Assert.Contains("#mGTitle \"HDFC Bank\"", detail);
            Assert.Contains("#description \"HDFC Bank accounts, cards and loans.\"", detail);
            Assert.Contains("#title \"Pay card bill\"", detail);
            Assert.Contains("#body \"Rs.450.00 debited from a/c XX1234", detail);
            Assert.Equal(6, detail.Split("#subject \"HDFC Bank\"").Length - 1);

            var mails = device.Run("tap MAILS");
            Assert.Contains("#cardtitle \"You can see your Gmail and other emails here.", mails);
            Assert.Contains("[started] Intent { act=android.intent.action.DIAL dat=tel:", device.Run("menu menu_call"));
            Assert.Contains("[started] Intent { act=android.intent.action.VIEW dat=geo:0,0?q=HDFC Bank }", device.Run("menu menu_location"));
            Assert.Contains("[SendMail]", device.Run("menu menu_email"));
        }

        /// <summary>The sample SMS and a linked Gmail holding a mail of Practo, a business with mail but no SMS.</summary>
        static DeviceSession WithPractoMail()
        {
            var dir = Accounts.SignedIn("Asha Rao");
            Accounts.WriteInbox(dir, Accounts.SampleInbox());
            var gmail = Accounts.NewGmail();
            Accounts.StoreGmail(dir, gmail);
            Accounts.DeliverFrom("Practo <care@practo.com>", gmail, "Your appointment");
            var device = new DeviceSession(dir);
            Accounts.Until(device, s => Accounts.StoredMails(dir, gmail).Count > 0);
            Until(device, "tap Dashboard", "#txtname \"Practo\"");
            device.Run("tap HEALTH");
            return device;
        }

        /// <summary>Back from a business's mail returns to that business's detail, not to the Home tab.</summary>
        [Fact]
        public void BackFromABusinessMailReturnsToItsDetail()
        {
            using var device = WithPractoMail();
            Until(device, "tap b_label_layout 1", "#subject \"Your appointment\"");
            Assert.Contains("Fragment_BusinessMailDetail", device.Run("tap subject 1"));
            var back = device.Run("back");
            Assert.Contains("Fragment_BusinessDetail", back);
            Assert.Contains("#mGTitle \"Practo\"", back);
            Assert.Contains("tab=\"Dashboard\" [selected]", back);
            // The menu rebuilt on return shows Call again; Practo has no number, so it does nothing.
            var call = device.Run("menu menu_call");
            Assert.False(call.StartsWith("!"), call);
            Assert.Contains("[option] menu_call", call);
        }

        /// <summary>The SMS, OFFERS and FILES tabs of a business show their list or their empty notice.</summary>
        [Fact]
        public void BusinessTabsShowTheirListsOrEmptyNotices()
        {
            using var device = WithPractoMail();
            Until(device, "tap b_label_layout 1", "tab=\"SMS\"");
            Assert.Contains("#title \"No SMS found from Practo\"", Until(device, "tap SMS", "#title"));
            device.Run("back");
            device.Run("tap ECOMMERCE");
            Until(device, "tap b_label_layout 2", "#mGTitle \"Myntra\"");
            Assert.Contains("#body \"End of season sale!", Until(device, "tap OFFERS", "#body"));
            device.Run("back");
            Until(device, "tap b_label_layout 1", "#mGTitle \"Amazon\"");
            Assert.Contains("#title \"No files to show from Amazon\"", Until(device, "tap FILES", "No files"));
            Assert.Contains("#title \"No Offers found from Amazon\"", Until(device, "tap OFFERS", "No Offers"));
        }

        /// <summary>Empty state: with no SMS at all the insights show no tabs and no cards.</summary>
        [Fact]
        public void NoSmsShowsNoInsights()
        {
            using var device = SignedInWithSms(new List<(string From, string Body)>());
            var screen = device.Run("tap MySMS");
            device.Run("wait");
            screen = device.Run("screen");
            Assert.Contains("fragments: Fragment_MySMS", screen);
            Assert.DoesNotContain("#tabLayout", screen);
            Assert.DoesNotContain("#BankName", screen);
        }

        /// <summary>
        /// The sorting rules behind the cards, read from what a start of the app stored: the card
        /// type of each sample SMS, the validity keys, the OTP left out, the statement balance and
        /// the per-business SMS counts.
        /// </summary>
        [Fact]
        public void SortingRulesGiveTheCardsKeysAndCounts()
        {
            string dir;
            using (var device = SignedInWithSms())
                dir = device.DataDir;
            StandIn.DeviceState.DataDir = dir;
            var path = Folder.DataBasePath_Accounts_User();
            var sqlite = new MailSqlite();
            using var conn = new SQLite.SQLiteConnection(path);
            var cards = conn.Table<SpecialFilterCards>().ToList();

            string Type(string start) { return cards.Single(c => c.Full.StartsWith(start)).Type; }
            Assert.Equal("CARD_BANKING", Type("Rs.1,250.00 debited"));
            Assert.Equal("CARD_BILLS", Type("Your Jio bill"));
            Assert.Equal("CARD_CREDIT", Type("Your HDFC Bank Credit Card bill"));
            Assert.Equal("CARD_TRAINS", Type("PNR 4512367890"));
            Assert.Equal("CARD_FLIGHTS", Type("Booking confirmed. Flight 6E"));
            Assert.Equal("CARD_OFFERS", Type("End of season sale"));
            Assert.Equal("CARD_ORDERS", Type("Your order 405-1234567-8901234 for"));
            Assert.DoesNotContain(cards, c => c.Full.Contains("OTP"));
            Assert.DoesNotContain(cards, c => c.Full.Contains("newsletter"));

            // Finance cards are keyed by the account's last four digits, the others by the validity date.
            Assert.Equal("1234", cards.First(c => c.Full.StartsWith("Rs.1,250.00 debited")).Key);
            Assert.Equal(SpecialFormatDate.GetDateValidity(Accounts.SmsDay(6)).ToString(), cards.Single(c => c.Full.StartsWith("Your Jio bill")).Key);
            Assert.Equal(SpecialFormatDate.GetDateValidity(Accounts.SmsDay(12)).ToString(), cards.Single(c => c.Full.StartsWith("PNR")).Key);
            Assert.Equal(SpecialFormatDate.GetDateValidity(Accounts.SmsDay(5)).ToString(), cards.Single(c => c.Full.StartsWith("End of season")).Key);

            // The statement: newest first, balance from the newest SMS that states one.
            var statements = StatementHelper.GetSMSStatements(sqlite.GetBankStatements(path, "CARD_BANKING", "1234"));
            Assert.Equal(new[] { StatementType.DEBIT, StatementType.DEBIT, StatementType.DEBIT, StatementType.CREDIT }, statements.Select(s => s.Type));
            Assert.Equal("Rs. 450.00", statements[0].Amount);
            var balance = StatementHelper.GetBalance(statements);
            Assert.Equal("Rs. 47,200.00", balance.Item2);
            Assert.Same(statements[0], balance.Item3);
            Assert.Null(StatementHelper.GetBalance(new List<SMSStatement> { new SMSStatement { Full = "Rs 200 debited from a/c XX1 on 01-01-2026" } }));

            // SMS per business: every SMS of its senders, the OTP too; contacts are not businesses.
            Assert.Equal(6, sqlite.GetSingle_BusinessMailsUIModel(path, "HDFCBANK").SMSCount_Total);
            Assert.Equal(2, sqlite.GetSingle_BusinessMailsUIModel(path, "SBI").SMSCount_Total);
            Assert.Equal(2, sqlite.GetSingle_BusinessMailsUIModel(path, "AMAZON").SMSCount_Total);
            Assert.Null(sqlite.GetSingle_BusinessMailsUIModel(path, "PRACTO"));
            Assert.Equal(3, conn.Table<BusinessMessage>().Count(m => m.Type == "CONTACT"));
        }
    }
}
