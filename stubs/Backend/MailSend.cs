// Stand-in for the app's backend: sending mail (SmtpTasks.SendMailFunction, from Send_TaskBackground).
//   POST /w-app-backend/api/mail/send/function  and  POST .../mail/send/ts   (AppConfig.GetSendFunctionUrl; both alike)
//   header Authorization: Basic base64("<email>:<mailbox password>"); body: the raw MIME message.
//   A reply or forward carries only the typed text and a MailReference header {"folder","uid","type"} naming the
//   original in the sender's mailbox (SmtpTasks.SetHeader): the original is read over IMAP and its text quoted
//   below the typed text ("reply"/"replyall": "On <date>, <from> wrote:"; "forward": the "-----Original
//   Message-----" block), and a forward also gets the original's attachments not already attached (by file name).
//   The message is delivered over SMTP (127.0.0.1:25, Bcc header removed) to every To/Cc/Bcc mailbox (a bare
//   number becomes <number>@mailapp.example), and the message as posted is stored in the sender's
//   "Sent Items" over IMAP (imap.mailapp.example:993, the sender's mailbox password).
//   -> 200, a JSON string whose text is EmailObj {"Status":s,"SmsObj":{"Numbers":[{"Number","Key"}],"Temp"}}
//      (the app does EmailObj.Parse(JsonConvert.DeserializeObject<string>(body))). Numbers: the recipients that
//      are phone numbers (10+ digits, bare or @mailapp.example) with no registered user; each gets a fresh Key
//      kept in the data file (SmsMails), and Temp is the SMS text where the app puts the Key for {0}: a link to
//      https://inboxapp.example/inbox/<Key>. Status (the app does not read it): 1 every recipient accepted,
//      2 some refused by the SMTP server, 0 none accepted. SmsObj is null when there are no such numbers.
//   -> 400 not a MIME message / no recipients; 401 bad credentials; 403 From is not the signed-in address;
//      502 the SMTP or IMAP server failed.
//   GET /inbox/{key} (https://inboxapp.example/inbox/<Key>, where the SMS points; a device with the app opens
//   it as a deep link) -> an HTML page: who sent what to the number, and how to get the app; 404 unknown Key.
using System.Net;
using System.Security.Cryptography;
using System.Text.Json;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Net.Smtp;
using MailKit.Security;
using MimeKit;

namespace Wondermail.Backend;

public static class MailSend
{
    sealed class Smtp : SmtpClient
    {
        public List<string> Refused { get; } = new();
        protected override void OnRecipientNotAccepted(MimeMessage message, MailboxAddress mailbox, SmtpResponse response) =>
            Refused.Add(mailbox.Address + ": " + response.Response);
    }

    static bool IsPhone(string s) => s.Length >= 10 && s.All(char.IsAsciiDigit);

    public static void Map(RouteGroupBuilder api, IEndpointRouteBuilder root)
    {
        api.MapPost("/mail/send/{type:regex(^(function|ts)$)}", Send);
        root.MapGet("/inbox/{key}", (string key, Store store) =>
        {
            var m = store.Read(d => d.SmsMails.GetValueOrDefault(key));
            if (m == null) return Results.Content("<html><body><p>This link is not known.</p></body></html>", "text/html", statusCode: 404);
            string H(string? s) => WebUtility.HtmlEncode(s ?? "");
            return Results.Content($"<html><head><meta name=\"viewport\" content=\"width=device-width\"><title>Mail for {H(m.Number)}</title></head><body>" +
                $"<p><b>{H(m.FromName ?? m.From)}</b> &lt;{H(m.From)}&gt; sent you a mail on {m.SentUtc:d MMM yyyy HH:mm} UTC:</p>" +
                $"<p><i>{H(m.Subject)}</i></p><p>Get the app at <a href=\"https://link.example/mailapp\">link.example/mailapp</a> and sign in " +
                $"with {H(m.Number)} to read it: it is waiting in the mailbox {H(m.Number)}@mailapp.example.</p></body></html>", "text/html");
        });
    }

    /// <summary>Quotes the original a MailReference header names (and, for a forward, adds its attachments).</summary>
    static async Task AddReferenced(MimeMessage message, ImapClient imap)
    {
        string? folderName = null, uid = null, type = null;
        try
        {
            using var doc = JsonDocument.Parse(message.Headers["MailReference"] ?? "");
            string? Get(string name) => doc.RootElement.TryGetProperty(name, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : null;
            (folderName, uid, type) = (Get("folder"), Get("uid"), Get("type"));
        }
        catch (JsonException) { return; }
        if (folderName == null || !uint.TryParse(uid, out var id) || type is not ("reply" or "replyall" or "forward")) return;
        MimeMessage original;
        try
        {
            var folder = await imap.GetFolderAsync(folderName);
            await folder.OpenAsync(FolderAccess.ReadOnly);
            original = await folder.GetMessageAsync(new UniqueId(id));
            await folder.CloseAsync();
        }
        catch (Exception e) when (e is FolderNotFoundException or MessageNotFoundException or ImapCommandException) { return; }
        string H(string? s) => WebUtility.HtmlEncode(s ?? "");
        var text = original.HtmlBody ?? H(original.TextBody).Replace("\n", "<br>");
        var quote = type == "forward"
            ? $"<p><br>-----Original Message-----<br>From: {H(original.From.ToString())}<br>Sent: {original.Date:f}<br>To: {H(original.To.ToString())}<br>Subject: {H(original.Subject)}<br></p>{text}"
            : $"<p>On {original.Date:f}, {H(original.From.ToString())} wrote:</p><blockquote>{text}</blockquote>";
        var builder = new BodyBuilder { HtmlBody = (message.HtmlBody ?? H(message.TextBody).Replace("\n", "<br>")) + quote };
        foreach (var a in message.Attachments) builder.Attachments.Add(a);
        if (type == "forward")
            foreach (var a in original.Attachments.OfType<MimePart>().Where(a => !message.Attachments.OfType<MimePart>().Any(m => m.FileName == a.FileName)))
                builder.Attachments.Add(a);
        message.Body = builder.ToMessageBody();
    }

    static async Task<IResult> Send(HttpRequest request, Store store, Settings settings, ILoggerFactory logs)
    {
        var log = logs.CreateLogger("MailSend");
        var user = store.Read(d => Users.Authenticate(request, d));
        if (user == null) return Reply.Fail(401, "Basic credentials are not a registered user's address and mailbox password");
        var raw = new MemoryStream();
        await request.Body.CopyToAsync(raw);
        MimeMessage message;
        try { raw.Position = 0; message = await MimeMessage.LoadAsync(raw); }
        catch (FormatException e) { return Reply.Fail(400, "body is not a MIME message: " + e.Message); }
        if (!message.From.Mailboxes.Any(m => string.Equals(m.Address, user.Email, StringComparison.OrdinalIgnoreCase)))
            return Reply.Fail(403, "From must be " + user.Email);

        var domain = "@" + settings.MailDomain;
        var recipients = message.To.Mailboxes.Concat(message.Cc.Mailboxes).Concat(message.Bcc.Mailboxes)
            .Select(m => new MailboxAddress(m.Name, m.Address.Contains('@') ? m.Address : m.Address.TrimStart('+') + domain))
            .DistinctBy(m => m.Address.ToLowerInvariant()).ToList();
        if (recipients.Count == 0) return Reply.Fail(400, "no recipients in To, Cc or Bcc");

        var refused = new List<string>();
        var none = false;
        try
        {
            var outgoing = await MimeMessage.LoadAsync(new MemoryStream(raw.ToArray()));
            outgoing.Headers.RemoveAll(HeaderId.Bcc);
            using var smtp = new Smtp();
            using var imap = new ImapClient();
            await imap.ConnectAsync("imap.mailapp.example", 993, SecureSocketOptions.SslOnConnect);
            await imap.AuthenticateAsync(user.Email, user.MailboxPassword);
            await AddReferenced(message, imap);
            outgoing.Body = message.Body;
            await smtp.ConnectAsync("127.0.0.1", 25, SecureSocketOptions.None);
            try { await smtp.SendAsync(outgoing, new MailboxAddress(user.Name, user.Email), recipients); }
            catch (SmtpCommandException) when (smtp.Refused.Count == recipients.Count) { none = true; } // "No recipients were accepted"
            await smtp.DisconnectAsync(true);
            refused = smtp.Refused;
            var sent = (imap.Capabilities & ImapCapabilities.SpecialUse) != 0 ? imap.GetFolder(SpecialFolder.Sent) : null;
            sent ??= await imap.GetFolderAsync("Sent Items");
            await sent.AppendAsync(new AppendRequest(message, MessageFlags.Seen));
            await imap.DisconnectAsync(true);
        }
        catch (Exception e) when (e is IOException or ProtocolException or CommandException or AuthenticationException or System.Net.Sockets.SocketException)
        {
            log.LogError(e, "sending for {User}", user.Email);
            return Reply.Fail(502, "mail server: " + e.Message);
        }
        foreach (var r in refused) Console.WriteLine($"{DateTime.UtcNow:O} mail/send {user.Email}: refused {r}");
        var status = refused.Count == 0 ? 1 : none ? 0 : 2;

        // Recipients that are phone numbers without an account get an SMS with a link (Key) to this mail.
        var from = message.From.Mailboxes.First();
        var numbers = recipients.Where(m => m.Domain.Equals(settings.MailDomain, StringComparison.OrdinalIgnoreCase) && IsPhone(m.LocalPart))
            .Select(m => m.LocalPart).Distinct().ToList();
        var map = store.Change(d => numbers.Where(n => !d.Users.ContainsKey(n)).Select(n =>
        {
            string key;
            do key = RandomNumberGenerator.GetString("abcdefghijkmnpqrstuvwxyz23456789", 7); while (d.SmsMails.ContainsKey(key));
            d.SmsMails[key] = new SmsMail { Key = key, Number = n, From = user.Email, FromName = string.IsNullOrEmpty(from.Name) ? user.Name : from.Name,
                                            Subject = message.Subject, MessageId = message.MessageId, SentUtc = DateTime.UtcNow };
            return new { Number = n, Key = key };
        }).ToList());
        var who = string.IsNullOrEmpty(from.Name) ? user.Name ?? user.Number : from.Name;
        var subject = (message.Subject ?? "").Replace("{", "(").Replace("}", ")");
        if (subject.Length > 40) subject = subject[..37] + "...";
        var temp = $"{who} has sent you a mail" + (subject.Length > 0 ? $" \"{subject}\"" : "") + ". Read it: https://inboxapp.example/inbox/{0}";
        var obj = new { Status = status, SmsObj = map.Count == 0 ? null : new { Numbers = map, Temp = temp } };
        return Results.Json(JsonSerializer.Serialize(obj, new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
    }
}
