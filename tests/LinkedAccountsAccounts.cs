using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using MailKit.Net.Smtp;
using MimeKit;
using Shared.Sydero;
using Shared.Sydero.Android;

namespace Tests
{
    /// <summary>
    /// Linked Gmail and Outlook accounts: new mailboxes, mail from a given sender, accounts stored the
    /// way the sign-ins store them, and the sync gate moved back in time.
    /// </summary>
    public static partial class Accounts
    {
        /// <summary>
        /// A signed-in data folder after the app's first start, which sets up its stores and loads the business directory
        /// (whose mail keywords the sync filters by).
        /// </summary>
        public static string SignedIn(string name)
        {
            var dir = DataDirWith(Register(name));
            using (var device = new DeviceSession(dir))
                device.Run("wait");
            return dir;
        }

        public static string NewGmail() { return "kavya." + NewNumber() + "@gmail.com"; }

        /// <summary>An Outlook mailbox with that password (stubs/mail/adduser).</summary>
        public static string NewOutlook(string password)
        {
            var address = "meera." + NewNumber() + "@outlook.com";
            var dir = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "mail", "adduser"))) dir = Path.GetDirectoryName(dir);
            using (var p = Process.Start("bash", new[] { Path.Combine(dir, "stubs", "mail", "adduser"), address, password }))
                p.WaitForExit();
            return address;
        }

        public static void DeliverFrom(string from, string to, string subject)
        {
            var message = new MimeMessage();
            message.From.Add(MailboxAddress.Parse(from));
            message.To.Add(MailboxAddress.Parse(to));
            message.Subject = subject;
            message.Body = new TextPart("plain") { Text = "About: " + subject };
            using (var client = new SmtpClient())
            {
                client.Connect("smtp.mailapp.example", 25, MailKit.Security.SecureSocketOptions.StartTls);
                client.Send(message);
                client.Disconnect(true);
            }
            for (int i = 0; i < 50 && Doveadm("search", "-u", to, "mailbox", "INBOX", "header", "Subject", subject).Length == 0; i++)
                Thread.Sleep(100);
        }

        static string Doveadm(params string[] args)
        {
            var info = new ProcessStartInfo("doveadm", args) { RedirectStandardOutput = true, RedirectStandardError = true };
            using (var p = Process.Start(info))
            {
                var output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output.Trim();
            }
        }

        /// <summary>Google sign-in for the address (consent by login_hint) and the account stored as GmailLoginTask stores it.</summary>
        public static void StoreGmail(string dataDir, string gmail)
        {
            using (var http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
            {
                var redirect = http.GetAsync(GmailConfig.GetAuthUrl() + "&login_hint=" + Uri.EscapeDataString(gmail)).Result.Headers.Location.OriginalString;
                var token = GmailConfig.GetRefreshToken(GmailConfig.GetCode(redirect));
                StandIn.DeviceState.DataDir = dataDir;
                GmailConfig.PerformFinish(GmailConfig.GetUserProfile(token.access_token), token, Folder.DataBasePath_Accounts_User());
                Folder.Init_DB_UserSpecific(gmail);
            }
        }

        /// <summary>The Outlook account stored as OutlookLoginTask stores it.</summary>
        public static void StoreOutlook(string dataDir, string outlook, string password)
        {
            StandIn.DeviceState.DataDir = dataDir;
            new MailSqlite().InsertUpdateSingle_UserLogin(new UserLogin { Email = outlook, Name = "Meera Shah", Password = password, Phone = outlook.GetNumber(), Token = string.Empty }, Folder.DataBasePath_Accounts_User());
            Folder.Init_DB_UserSpecific(outlook);
        }

        /// <summary>Moves the account's last background sync the given hours back.</summary>
        public static void AgeSync(string dataDir, string email, int hours)
        {
            StandIn.DeviceState.DataDir = dataDir;
            var path = Folder.DataBasePath_Current_User(email);
            var helper = new TraceEventHelper();
            var uid = (AppConfig.GmailDomains.Any(email.Contains) ? helper.Event_Mail_Refresh_Background_Gmail : helper.Event_Mail_Refresh_Background_Outlook).Uid;
            var sqlite = new MailSqlite();
            var ev = sqlite.GetSingle_TraceEvent(uid, path);
            ev.Timestamp = ev.Timestamp.AddHours(-hours);
            sqlite.InsertUpdateSingle_TraceEvent(ev, path);
        }

        /// <summary>The stored mails of an account's inbox, by subject.</summary>
        public static Dictionary<string, MailTable> StoredMails(string dataDir, string email)
        {
            StandIn.DeviceState.DataDir = dataDir;
            var path = Folder.DataBasePath_Current_User(email);
            if (!File.Exists(path)) return new Dictionary<string, MailTable>();
            using (var conn = new SQLite.SQLiteConnection(path))
                return conn.Table<MailTable>().ToList().ToDictionary(m => m.Subject);
        }

        /// <summary>
        /// Polls the screen (a tenth of a second apart, up to ten seconds) until the check holds on what was seen, starting
        /// with the screen already shown; returns every screen seen.
        /// </summary>
        public static string Until(DeviceSession device, Func<string, bool> check, string shown = "")
        {
            var seen = shown;
            for (int i = 0; i < 100 && !check(seen); i++)
            {
                if (i > 0) Thread.Sleep(100);
                seen += device.Run("wait");
            }
            return seen;
        }

        /// <summary>A setting of the app (its shared preferences file) in the data folder.</summary>
        public static void SetPreference(string dataDir, string key, string value)
        {
            var file = Path.Combine(dataDir, "data", "shared_prefs", SharedConstants.appName + ".json");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            var prefs = File.Exists(file) ? Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(file)) : new Newtonsoft.Json.Linq.JObject();
            prefs[key] = value;
            File.WriteAllText(file, prefs.ToString());
        }

        /// <summary>Puts the Gmail mail with that subject in a Gmail category (label), which the IMAP front searches as a keyword.</summary>
        public static void Label(string gmail, string subject, string label)
        {
            Doveadm("flags", "add", "-u", gmail, label, "mailbox", "INBOX", "header", "Subject", subject);
        }

        /// <summary>Taps the row of a list whose view with that id shows the text.</summary>
        public static string TapRow(DeviceSession device, string screen, string id, string text)
        {
            var rows = Regex.Matches(screen, "#" + id + " \"([^\"]*)\"").Select(m => m.Groups[1].Value).ToList();
            return device.Run("tap " + id + " " + (rows.IndexOf(text) + 1));
        }
    }
}
