// Stand-in for Gmail's IMAP server (imap.gmail.com, which stubs/hosts maps to 127.0.0.2): IMAPS on 993 in front of
// Dovecot (plain IMAP on 127.0.0.1:143, which checks the XOAUTH2 logins), adding what Gmail has and Dovecot lacks:
// the X-GM-EXT-1 capability, and the label search key X-GM-LABELS answered as an IMAP keyword search (KEYWORD), so a
// mail with the keyword Social or Promotions (e.g. `doveadm flags add -u ADDRESS Social mailbox INBOX uid 3`) is in
// that Gmail category. Everything else passes through unchanged. Settings (environment): WONDERMAIL_GMAIL_IMAP
// (listen address, default 127.0.0.2:993; "off" = none), WONDERMAIL_GMAIL_IMAP_UPSTREAM (default 127.0.0.1:143).
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;

namespace Wondermail.Backend;

public static class GmailImap
{
    public static void Start(X509Certificate2 cert, IPEndPoint listen, IPEndPoint upstream)
    {
        var listener = new TcpListener(listen);
        listener.Start();
        _ = Task.Run(async () =>
        {
            while (true)
            {
                var client = await listener.AcceptTcpClientAsync();
                _ = Serve(client, cert, upstream);
            }
        });
    }

    static async Task Serve(TcpClient client, X509Certificate2 cert, IPEndPoint upstream)
    {
        using (client)
        using (var server = new TcpClient())
        {
            try
            {
                using var tls = new SslStream(client.GetStream());
                await tls.AuthenticateAsServerAsync(cert);
                await server.ConnectAsync(upstream);
                var dovecot = server.GetStream();
                await Task.WhenAny(Pump(tls, dovecot, FromClient), Pump(dovecot, tls, FromServer));
            }
            catch (Exception) { } // a dropped connection ends both directions
        }
    }

    static string FromClient(string line) => Regex.Replace(line, @"\bX-GM-LABELS\b", "KEYWORD", RegexOptions.IgnoreCase);

    static string FromServer(string line) => Regex.Replace(line, @"^(\* CAPABILITY |.*\[CAPABILITY )(IMAP4rev1)", "$1$2 X-GM-EXT-1");

    /// <summary>
    /// Copies one direction line by line, rewriting each line's text; a literal ({n} or {n+} at the end of a line) is
    /// copied as it is.
    /// </summary>
    static async Task Pump(Stream from, Stream to, Func<string, string> rewrite)
    {
        var buffer = new byte[65536];
        int start = 0, end = 0;
        var line = new MemoryStream();
        while (true)
        {
            if (start == end)
            {
                start = 0;
                end = await from.ReadAsync(buffer);
                if (end == 0) return;
            }
            int lf = Array.IndexOf(buffer, (byte)'\n', start, end - start);
            if (lf < 0) { line.Write(buffer, start, end - start); start = end; continue; }
            line.Write(buffer, start, lf + 1 - start);
            start = lf + 1;
            var text = rewrite(Encoding.Latin1.GetString(line.GetBuffer(), 0, (int)line.Length));
            line.SetLength(0);
            await to.WriteAsync(Encoding.Latin1.GetBytes(text));
            var literal = Regex.Match(text, @"\{(\d+)\+?\}\r?\n$");
            for (long left = literal.Success ? long.Parse(literal.Groups[1].Value) : 0; left > 0;)
            {
                if (start == end)
                {
                    start = 0;
                    end = await from.ReadAsync(buffer);
                    if (end == 0) return;
                }
                int n = (int)Math.Min(left, end - start);
                await to.WriteAsync(buffer.AsMemory(start, n));
                start += n;
                left -= n;
            }
            await to.FlushAsync();
        }
    }
}
