using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Net.Smtp;
using MimeKit;
using Shared.Sydero;
using Shared.Sydero.Android.Utilities;

namespace Tests
{
    /// <summary>
    /// Mail for the read-mail tests: mails from named senders (with an inline image or an
    /// attachment), the mailbox as the IMAP server holds it, and the mail rows a screen lists.
    /// </summary>
    public static partial class Accounts
    {
        /// <summary>A 1×1 PNG.</summary>
        public static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8DwHwAFBQIAX8jx0gAAAABJRU5ErkJggg==");

        /// <summary>Delivers a mail from the sender; an inline image is referred to as cid:pic1.</summary>
        public static void DeliverFrom(string from, string to, string subject, string text, string html = null, byte[] inlinePng = null, string attachmentName = null, byte[] attachment = null)
        {
            var message = new MimeMessage();
            message.From.Add(MailboxAddress.Parse(from));
            message.To.Add(MailboxAddress.Parse(to));
            message.Subject = subject;
            var body = new BodyBuilder { TextBody = text, HtmlBody = html };
            if (inlinePng != null)
                body.LinkedResources.Add("pic.png", inlinePng, new ContentType("image", "png")).ContentId = "pic1";
            if (attachmentName != null)
                body.Attachments.Add(attachmentName, attachment);
            message.Body = body.ToMessageBody();
            using (var client = new SmtpClient())
            {
                client.Connect("smtp.mailapp.example", 25, MailKit.Security.SecureSocketOptions.StartTls);
                client.Send(message);
                client.Disconnect(true);
            }
        }

        /// <summary>Runs the action on the account's folder, logged in as the app logs in.</summary>
        public static T OnFolder<T>(UserLogin login, string folder, Func<IMailFolder, T> action)
        {
            using (var client = new ImapClient())
            {
                var imap = new ImapTasks(new HockeyIHelper());
                imap.ConnectAndAuthenticate(client, login, false);
                var f = imap.GetFolderbyName(client, folder);
                f.Open(FolderAccess.ReadWrite);
                var result = action(f);
                client.Disconnect(true);
                return result;
            }
        }

        /// <summary>The folder's subjects, newest (highest uid) first.</summary>
        public static List<string> Subjects(UserLogin login, string folder = "Inbox")
        {
            return OnFolder(login, folder, f => f.Count == 0 ? new List<string>() : f.Fetch(0, -1, MessageSummaryItems.Envelope | MessageSummaryItems.UniqueId).OrderByDescending(m => m.UniqueId.Id).Select(m => m.Envelope.Subject).ToList());
        }

        /// <summary>Waits (up to 20 s) until the folder holds the subject.</summary>
        public static void WaitFor(UserLogin login, string subject, string folder = "Inbox")
        {
            for (int i = 0; i < 100 && !Subjects(login, folder).Contains(subject); i++) Thread.Sleep(200);
        }

        /// <summary>Puts a mail into the account's Sent Items, as a sent copy.</summary>
        public static void AppendSent(UserLogin login, string to, string subject, DateTimeOffset? date = null)
        {
            var message = new MimeMessage();
            if (date != null) message.Date = date.Value;
            message.From.Add(MailboxAddress.Parse(login.Email));
            message.To.Add(MailboxAddress.Parse(to));
            message.Subject = subject;
            message.Body = new TextPart("plain") { Text = "A sent mail" };
            OnFolder(login, "Sent Items", f => f.Append(message, MessageFlags.Seen));
        }

        /// <summary>The subjects of the mail rows on a screen, top to bottom.</summary>
        public static List<string> Rows(string screen)
        {
            return Regex.Matches(screen, "#subject \"([^\"]*)\"").Select(m => m.Groups[1].Value).ToList();
        }

        /// <summary>The 1-based row of the subject on the screen, as `tap item_layout N` counts.</summary>
        public static int Row(string screen, string subject)
        {
            return Rows(screen).IndexOf(subject) + 1;
        }
    }
}
