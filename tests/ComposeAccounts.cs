using System;
using System.IO;
using System.Linq;
using System.Threading;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Net.Smtp;
using MailKit.Search;
using MimeKit;
using Newtonsoft.Json.Linq;
using Shared.Sydero;

namespace Tests
{
    /// <summary>Mailboxes read over IMAP, mail from one account to another, and the phone's sent SMS box.</summary>
    public static partial class Accounts
    {
        static string MailboxPassword(UserLogin login)
        {
            var data = JObject.Parse(File.ReadAllText(Path.Combine(StateDir, "backend.json")));
            return (string)data["Users"][login.Phone]["MailboxPassword"];
        }

        /// <summary>Waits (up to 20 s) for a mail whose subject contains the text in the account's folder.</summary>
        public static MimeMessage WaitForMail(UserLogin login, string subject, string folder = "INBOX")
        {
            for (int i = 0; i < 40; i++)
            {
                using (var client = new ImapClient())
                {
                    client.Connect("imap.mailapp.example", 993, MailKit.Security.SecureSocketOptions.SslOnConnect);
                    client.Authenticate(login.Email, MailboxPassword(login));
                    var box = client.GetFolder(folder);
                    box.Open(FolderAccess.ReadOnly);
                    var uids = box.Search(SearchQuery.SubjectContains(subject));
                    if (uids.Count > 0) return box.GetMessage(uids.Last());
                }
                Thread.Sleep(500);
            }
            throw new TimeoutException("no mail \"" + subject + "\" in " + login.Email + " " + folder);
        }

        /// <summary>Delivers a mail from one account (with Cc and an attachment if given) over SMTP.</summary>
        public static void DeliverFrom(UserLogin from, string to, string cc, string subject, string text, string attachmentName = null, byte[] attachment = null)
        {
            var message = new MimeMessage();
            message.From.Add(new MailboxAddress(from.Name, from.Email));
            message.To.Add(MailboxAddress.Parse(to));
            if (cc != null) message.Cc.Add(MailboxAddress.Parse(cc));
            message.Subject = subject;
            var body = new BodyBuilder { TextBody = text };
            if (attachmentName != null) body.Attachments.Add(attachmentName, attachment);
            message.Body = body.ToMessageBody();
            using (var client = new SmtpClient())
            {
                client.Connect("smtp.mailapp.example", 25, MailKit.Security.SecureSocketOptions.StartTls);
                client.Send(message);
                client.Disconnect(true);
            }
        }

        /// <summary>The phone's sent SMS box (the device's data/sms/sent.json).</summary>
        public static JArray SentSms(string dataDir)
        {
            var path = Path.Combine(dataDir, "data", "sms", "sent.json");
            return File.Exists(path) ? JArray.Parse(File.ReadAllText(path)) : new JArray();
        }

        /// <summary>Runs the command, then "screen" with short sleeps until the screen contains the text (up to 15 s).</summary>
        public static string RunUntil(this DeviceSession device, string command, string text)
        {
            var screen = device.Run(command);
            for (int i = 0; i < 50 && !screen.Contains(text); i++)
            {
                Thread.Sleep(300);
                screen = device.Run("screen");
            }
            return screen;
        }
    }
}
