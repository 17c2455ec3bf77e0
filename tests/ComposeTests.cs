using System;
using System.IO;
using System.Linq;
using System.Threading;
using MimeKit;
using Newtonsoft.Json;
using Shared.Sydero;
using Shared.Sydero.Android;
using Shared.Sydero.Android.Utilities;
using Xunit;

namespace Tests
{
    public class ComposeTests
    {
        static DeviceSession SignedIn(UserLogin login)
        {
            var device = new DeviceSession(Accounts.DataDirWith(login));
            Assert.Contains("Fragment_Home", device.RunUntil("screen", "Fragment_Home"));
            return device;
        }

        /// <summary>Opens the outbox from home, again until its first row shows the text (the send task may still run).</summary>
        static string OpenOutbox(DeviceSession device, string text)
        {
            var screen = device.Run("tap home_outbox");
            for (int i = 0; i < 30 && !screen.Contains(text); i++)
            {
                device.Run("back");
                Thread.Sleep(300);
                screen = device.Run("tap home_outbox");
            }
            return screen;
        }

        /// <summary>Opens the newest mail of the inbox once the refresh brought it in.</summary>
        static string OpenInboxMail(DeviceSession device, string subject)
        {
            Assert.Contains(subject, device.RunUntil("tap home_inbox", subject));
            return device.RunUntil("tap item_layout", "maildetailforward");
        }

        /// <summary>A new mail to an address and a number, with a file: outbox, delivery, Sent Items, SMS copy.</summary>
        [Fact]
        public void NewMailWithAttachmentGoesToAddressAndNumber()
        {
            var a = Accounts.Register("Asha Rao");
            var b = Accounts.Register("Bala Iyer");
            var number = Accounts.NewNumber();
            using var device = SignedIn(a);
            Directory.CreateDirectory(Path.Combine(device.DataDir, "Download"));
            File.WriteAllText(Path.Combine(device.DataDir, "Download", "plan.txt"), "the plan");
            var subject = "Plan " + number;

            device.Run("tap home_compose");
            device.Run("type to " + b.Email + ", " + number);
            device.Run("type subject " + subject);
            device.Run("type body Here is the plan.");
            Assert.Contains("[file chooser]", device.Run("menu menu_compose_attach"));
            Assert.Contains("#name \"plan.txt (8 B)\"", device.Run("pick Download/plan.txt"));
            Assert.Contains("S.M.S recipients are : " + b.Phone + ", " + number, device.Run("tap button_send"));
            Assert.Contains("[toast] \"Mail is being Sent !!\"", device.Run("tap textview_action"));

            var got = Accounts.WaitForMail(b, subject);
            Assert.Contains("Here is the plan.", got.HtmlBody);
            Assert.Equal("the plan", new StreamReader(((MimePart)got.Attachments.Single(x => x.ContentDisposition.FileName == "plan.txt")).Content.Open()).ReadToEnd());
            for (int i = 0; i < 20 && !Accounts.SentSms(device.DataDir).Any(x => (string)x["address"] == number); i++) Thread.Sleep(300);
            var sms = Accounts.SentSms(device.DataDir).Single(x => (string)x["address"] == number);
            Assert.Contains("https://inboxapp.example/inbox/", (string)sms["body"]);
            Assert.DoesNotContain(Accounts.SentSms(device.DataDir), x => (string)x["address"] == b.Phone);

            Assert.Contains("\"Mail Sent Sucessfully\"", OpenOutbox(device, "Sucessfully"));
            var detail = device.RunUntil("tap item_layout", "status_tv");
            Assert.Contains("Email sent. Sms sent.", detail);
            Assert.Contains("Here is the plan.", detail);
            Assert.Contains("#s_name \"plan.txt\"", detail);
            device.Run("back");
            device.Run("back");
            Assert.Contains(subject, device.RunUntil("tap home_sent", subject));
        }

        /// <summary>Typing a ten-digit number suggests its mailbox; tapping the suggestion makes it an entry.</summary>
        [Fact]
        public void NumberTypedAsRecipientIsSuggestedAsItsMailbox()
        {
            using var device = SignedIn(Accounts.Register("Chitra Das"));
            var number = Accounts.NewNumber();
            device.Run("tap home_compose");
            Assert.DoesNotContain("list_suggestions", device.Run("type to " + number.Substring(0, 5)));
            var screen = device.RunUntil("type to " + number, "list_suggestions");
            Assert.Contains("#title \"" + number + " <" + number + "@mailapp.example>\"", screen);
            Assert.Contains("<" + number + "@mailapp.example>, \"", device.Run("tap title"));
        }

        /// <summary>Reply goes to the sender, reply-all also to the Cc; both quote the original and arrive.</summary>
        [Fact]
        public void ReplyAndReplyAllQuoteTheOriginal()
        {
            var a = Accounts.Register("Asha Rao");
            var b = Accounts.Register("Bala Iyer");
            var c = Accounts.Register("Chitra Das");
            var subject = "Budget " + a.Phone;
            Accounts.DeliverFrom(b, a.Email, c.Email, subject, "Original words");
            using var device = SignedIn(a);
            OpenInboxMail(device, subject);

            var reply = device.RunUntil("tap maildetailreply", "text_quoted");
            Assert.Contains("#to \"\"Bala Iyer\" <" + b.Email + ">, \"", reply);
            Assert.Contains("#subject \"Re: " + subject + "\"", reply);
            Assert.Contains("wrote:\\nOriginal words", reply);
            device.Run("type body Reply one");
            device.Run("tap button_send");
            device.RunUntil("tap textview_action_cancel", "maildetailreplayall");
            var got = Accounts.WaitForMail(b, "Re: " + subject);
            Assert.Contains("Reply one", got.HtmlBody);
            Assert.Contains("Original words", got.HtmlBody);

            var all = device.RunUntil("tap maildetailreplayall", "text_quoted");
            Assert.Contains("#to \"\"Bala Iyer\" <" + b.Email + ">, \"", all);
            Assert.Contains("#cc \"" + c.Email + ", \"", all);
            device.Run("type body Reply to all");
            device.Run("tap button_send");
            device.RunUntil("tap textview_action_cancel", "maildetailreplayall");
            got = Accounts.WaitForMail(c, "Re: " + subject);
            Assert.Contains("Reply to all", got.HtmlBody);
            Assert.Contains("wrote:", got.HtmlBody);
            Assert.Contains("Original words", got.HtmlBody);
        }

        /// <summary>A forward carries the original's attachment (not downloaded on the phone) and its text.</summary>
        [Fact]
        public void ForwardCarriesTheOriginalsAttachments()
        {
            var a = Accounts.Register("Asha Rao");
            var b = Accounts.Register("Bala Iyer");
            var subject = "Notes " + a.Phone;
            Accounts.DeliverFrom(b, a.Email, null, subject, "Notes inside", "notes.txt", System.Text.Encoding.UTF8.GetBytes("note one"));
            using var device = SignedIn(a);
            OpenInboxMail(device, subject);

            var forward = device.RunUntil("tap maildetailforward", "text_quoted");
            Assert.Contains("#subject \"Fwd: " + subject + "\"", forward);
            Assert.Contains("-----Original Message-----", forward);
            Assert.Contains("notes.txt", forward);
            device.Run("type to " + b.Email);
            device.Run("type body Please keep these.");
            device.Run("tap button_send");
            device.RunUntil("tap textview_action_cancel", "maildetailforward");

            var got = Accounts.WaitForMail(b, "Fwd: " + subject);
            Assert.Contains("Please keep these.", got.HtmlBody);
            Assert.Contains("Notes inside", got.HtmlBody);
            Assert.Equal("note one", new StreamReader(((MimePart)got.Attachments.Single(x => x.ContentDisposition.FileName == "notes.txt")).Content.Open()).ReadToEnd());
        }

        /// <summary>Sharing the location opens compose; the sent mail holds the map link of the device's fix.</summary>
        [Fact]
        public void SharedLocationIsMailedAsAMapLink()
        {
            var a = Accounts.Register("Asha Rao");
            var b = Accounts.Register("Bala Iyer");
            using var device = SignedIn(a);
            device.Run("location off");
            Assert.Contains("Couldn't get the location", device.RunUntil("tap home_location", "[toast]"));

            device.Run("location 12.9716 77.5946");
            Assert.Contains("#subject \"My Location\"", device.RunUntil("tap home_location", "[SendMail]"));
            device.Run("type to " + b.Email);
            device.Run("type body I am here");
            device.Run("tap button_send");
            device.RunUntil("tap textview_action_cancel", "Fragment_Home");
            var got = Accounts.WaitForMail(b, "My Location");
            Assert.Contains("I am here", got.HtmlBody);
            Assert.Contains("https://www.google.com/maps/search/?api=1&query=12.9716,77.5946", got.HtmlBody);
        }

        /// <summary>Cancel on compose's SMS question sends no copy; the SmsConfirm push: Confirm texts the number, Cancel does not.</summary>
        [Fact]
        public void SmsCopyOnlyWhenConfirmed()
        {
            using var device = SignedIn(Accounts.Register("Asha Rao"));
            var skipped = Accounts.NewNumber();
            device.Run("tap home_compose");
            device.Run("type to " + skipped);
            device.Run("type subject No SMS " + skipped);
            device.Run("type body Just the mail.");
            device.Run("tap button_send");
            device.Run("tap textview_action_cancel");
            OpenOutbox(device, "Sucessfully");
            Assert.Contains("Email sent. Sms not sent.", device.RunUntil("tap item_layout", "status_tv"));
            Assert.Empty(Accounts.SentSms(device.DataDir));
            device.Run("back");
            device.Run("back");

            string Push(string number) => device.Run("push {\"payload\":\"{\\\"type\\\":\\\"SmsConfirm\\\",\\\"title\\\":\\\"Send SMS?\\\",\\\"message\\\":\\\"Mail sent to "
                + number + "@mailapp.example\\\",\\\"link\\\":\\\"https://inboxapp.example/inbox/k" + number + "\\\"}\"}");
            var first = Accounts.NewNumber();
            var note = Push(first);
            Assert.Contains("[notification 1] \"Send SMS?\" \"Mail sent to " + first + "@mailapp.example\"", note);
            Assert.Contains("actions: Confirm, Cancel", note);
            device.Run("notification 1 Confirm");
            var sms = Accounts.SentSms(device.DataDir).Single();
            Assert.Equal(first, (string)sms["address"]);
            Assert.Equal("I have sent you an email message, please click https://inboxapp.example/inbox/k" + first, (string)sms["body"]);

            var second = Accounts.NewNumber();
            Assert.Contains("[notification 1]", Push(second));
            device.Run("notification 1 Cancel");
            Assert.Single(Accounts.SentSms(device.DataDir));
            Assert.Contains("no notification 1", device.Run("notification 1"));
        }

        /// <summary>No recipient, a bad entry, or no subject and body: the code's message, and nothing is queued.</summary>
        [Fact]
        public void IncompleteMailIsRefusedAndNothingQueued()
        {
            using var device = SignedIn(Accounts.Register("Asha Rao"));
            device.Run("tap home_compose");
            device.Run("type body Hello");
            Assert.Contains("[toast] \"Please Enter atleast one recipient's name, number or email\"", device.Run("tap button_send"));
            device.Run("type to not-an-address");
            Assert.Contains("recipient's name, number or email: not-an-address\"", device.Run("tap button_send"));
            device.Run("type to friend@gmail.com");
            device.Run("type body ");
            Assert.Contains("Please enter atleast a short title or short description for the email.", device.Run("tap button_send"));
            device.Run("type subject Only a title");
            Assert.Contains("without a description ?", device.Run("tap button_send"));
            Assert.Contains("[SendMail]", device.Run("tap negative"));
            device.Run("back");
            Assert.DoesNotContain("sent_status", device.RunUntil("tap home_outbox", "Fragment_SentLocal"));
        }

        /// <summary>The MIME built from a queued row: reference header, threading, recipients, files by type.</summary>
        [Fact]
        public void QueuedRowBuildsMimeWithReferenceHeaderAndAttachments()
        {
            var login = new UserLogin { Email = "9000000001@mailapp.example", Name = "Asha Rao", Phone = "9000000001", Password = "x", Is_Current = true };
            var dir = Accounts.DataDirWith(login);
            var pdf = Path.Combine(dir, "report.pdf");
            File.WriteAllBytes(pdf, new byte[] { 37, 80, 68, 70 });
            var tasks = new SmtpTasks(new HockeyIHelper());
            var row = new OfflineSend
            {
                MessageType = "Forward", To = "Bala <bala@gmail.com>,9811100009 <9811100009@mailapp.example>", CC = "chitra@outlook.com",
                Subject = "Fwd: Budget", Body = "<p>see</p>", Attachments = pdf + "," + Path.Combine(dir, "gone.txt"),
                MailReference = tasks.SetHeader("forward", "7", "Inbox"), MessageId = "<m1@x>", References = "<r0@x>"
            };
            var message = tasks.GetMessage(row, Folder.DataBasePath_Accounts_User());

            var refe = JsonConvert.DeserializeObject<MailReference>(message.Headers["MailReference"]);
            Assert.Equal(("Inbox", "7", "forward"), (refe.folder, refe.uid, refe.type));
            Assert.Equal(login.Email, message.From.Mailboxes.Single().Address);
            Assert.Equal(new[] { "bala@gmail.com", "9811100009@mailapp.example" }, message.To.Mailboxes.Select(x => x.Address));
            Assert.Equal("chitra@outlook.com", message.Cc.Mailboxes.Single().Address);
            Assert.Equal(new[] { "m1@x", "r0@x" }, message.References);
            var file = (MimePart)message.Attachments.Single();
            Assert.Equal(("report.pdf", "application/pdf"), (file.FileName, file.ContentType.MimeType));
            Assert.Equal("<p>see</p>", message.HtmlBody);

            row.MessageType = "Draft";
            Assert.Empty(tasks.GetMessage(row, Folder.DataBasePath_Accounts_User()).To);
        }

        /// <summary>FUNCTION unless a To is on the app's domain; the send function takes only the account's own token.</summary>
        [Fact]
        public void SendFunctionChoiceAndToken()
        {
            var tasks = new SmtpTasks(new HockeyIHelper());
            MimeMessage Msg(string to, string cc = null)
            {
                var m = new MimeMessage { Subject = "Choice " + to };
                m.To.Add(MailboxAddress.Parse(to));
                if (cc != null) m.Cc.Add(MailboxAddress.Parse(cc));
                m.Body = new TextPart("html") { Text = "<p>hi</p>" };
                return m;
            }
            Assert.Equal(EmailType.FUNCTION, tasks.GetType(Msg("friend@gmail.com", "9811100009@mailapp.example")));
            Assert.Equal(EmailType.TS, tasks.GetType(Msg("9811100009@MailApp.example")));
            Assert.EndsWith("/mail/send/ts", AppConfig.GetSendFunctionUrl(EmailType.TS));
            Assert.EndsWith("/mail/send/function", AppConfig.GetSendFunctionUrl(EmailType.FUNCTION));

            var a = Accounts.Register("Asha Rao");
            var number = Accounts.NewNumber();
            var message = Msg(number + "@mailapp.example");
            message.From.Add(new MailboxAddress(a.Name, a.Email));
            var wrong = new UserLogin { Email = a.Email, Password = "not-the-password" };
            Assert.ThrowsAny<Exception>(() => tasks.SendMailFunction(message, wrong, EmailType.TS));
            var answer = tasks.SendMailFunction(message, a, EmailType.TS);
            var map = answer.SmsObj.Numbers.Single();
            Assert.Equal(number, map.Number);
            Assert.False(string.IsNullOrEmpty(map.Key));
            Assert.Contains("{0}", answer.SmsObj.Temp);
        }

        /// <summary>Reply and forward rows quote the stored mail; prefixes do not stack.</summary>
        [Fact]
        public void ReplyAndForwardRowsQuoteTheStoredMail()
        {
            var login = new UserLogin { Email = "9000000002@mailapp.example", Name = "Asha Rao", Phone = "9000000002", Password = "x", Is_Current = true };
            Accounts.DataDirWith(login);
            var path = Folder.DataBasePath_Current_User(login.Email);
            var sql = new MailSqlite();
            var when = new DateTime(2026, 3, 4, 10, 30, 0).ToString();
            sql.InsertUpdateSingle_Mail(new MailTable { Uuid = "Inbox_7", Uid = "7", FolderName = "Inbox", Subject = "Budget", From = "Ravi <ravi@gmail.com>", To = login.Email, DateTime = when, Body = "line one\nline two" }, path);
            sql.InsertUpdateSingle_Mail(new MailTable { Uuid = "Inbox_8", Uid = "8", FolderName = "Inbox", Subject = "RE: Budget", From = "ravi@gmail.com", To = login.Email, DateTime = when, Body = "again" }, path);
            sql.InsertUpdateSingle_Mail(new MailTable { Uuid = "Inbox_9", Uid = "9", FolderName = "Inbox", Subject = "FW: Budget", From = "ravi@gmail.com", To = login.Email, DateTime = when, Body = "fwd" }, path);
            sql.InsertUpdateSingle_Attachment(new MailAttachments { Uuid = "Inbox_7_sheet.xlsx", Uid = "Inbox_7", FileName = "sheet", FileExtension = ".xlsx", FileSize = "2 KB", FolderName = "Inbox" }, path);
            var tasks = new SmtpTasks(new HockeyIHelper());

            var reply = tasks.ReplyOffline("Inbox_7", path, false);
            Assert.Equal("Re: Budget", reply.Subject);
            Assert.StartsWith("On " + DateTime.Parse(when).ToString("f") + ", ", reply.Body);
            Assert.Contains("ravi@gmail.com", reply.Body);
            Assert.Contains("wrote:" + Environment.NewLine + "line one" + Environment.NewLine + "line two", reply.Body);
            Assert.Equal("reply", JsonConvert.DeserializeObject<MailReference>(reply.MailReference).type);
            Assert.Equal("replyall", JsonConvert.DeserializeObject<MailReference>(tasks.ReplyOffline("Inbox_7", path, true).MailReference).type);
            Assert.Equal("RE: Budget", tasks.ReplyOffline("Inbox_8", path, false).Subject);

            var forward = tasks.ForwardOffline("Inbox_7", path);
            Assert.Equal("Fwd: Budget", forward.Subject);
            Assert.Contains("-----Original Message-----", forward.Body);
            Assert.Contains("Subject: Budget", forward.Body);
            Assert.Contains("<b>sheet.xlsx</b>", forward.Body);
            Assert.Contains("2 KB", forward.Body);
            Assert.Equal(("forward", "7", "Inbox"), (JsonConvert.DeserializeObject<MailReference>(forward.MailReference).type, JsonConvert.DeserializeObject<MailReference>(forward.MailReference).uid, JsonConvert.DeserializeObject<MailReference>(forward.MailReference).folder));
            Assert.Equal("FW: Budget", tasks.ForwardOffline("Inbox_9", path).Subject);
        }
    }
}
