// Stand-in for the app's web backend (https://s.mailhost.example/w-app-backend/api/...): setup and the areas it serves.
// Settings (environment): WONDERMAIL_STUBS_STATE (default /var/lib/wondermail-stubs), WONDERMAIL_BACKEND_DATA
// (data file, default <state>/backend.json; or --data PATH), WONDERMAIL_PASSWD_FILE (Dovecot passwd-file,
// default <state>/mail/passwd), WONDERMAIL_TLS_CERT/KEY (PEM, default <state>/tls/server.crt/.key),
// WONDERMAIL_CA_CRL (the local CA's revocation list, DER, default <state>/tls/ca.crl, served at
// http://s.mailhost.example/w-app-backend/ca.crl as the server certificate says), WONDERMAIL_HTTPS_PORT (443),
// WONDERMAIL_HTTP_PORT (80; 0 = none), WONDERMAIL_MAILBOXES (Dovecot's mail homes, default <state>/mailboxes),
// WONDERMAIL_BUSINESSES / WONDERMAIL_LINKS (directory and links feed, default businesses.json / links.json next to
// the program, copied there from this folder). Listens on 127.0.0.1 only, for every host name of stubs/hosts (one
// certificate), and routes by path: the app's backend under /w-app-backend/api, the push backend under
// /push-backend/api, Google sign-in at its own paths (Google.cs), the SMS mail links at /inbox/{key}; Gmail's IMAP
// server in front of Dovecot (GmailImap.cs).
// Each area is one file with a static Map method: Otp.cs, Users.cs, MailSend.cs, Businesses.cs, Links.cs, Push.cs, Google.cs.
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text.Encodings.Web;
using Wondermail.Backend;

string Env(string name, string fallback) => Environment.GetEnvironmentVariable(name) is { Length: > 0 } v ? v : fallback;
var state = Env("WONDERMAIL_STUBS_STATE", "/var/lib/wondermail-stubs");
var dataArg = Array.IndexOf(args, "--data") is var i && i >= 0 && i + 1 < args.Length ? args[i + 1] : null;
var settings = new Settings(
    DataFile: dataArg ?? Env("WONDERMAIL_BACKEND_DATA", Path.Combine(state, "backend.json")),
    PasswdFile: Env("WONDERMAIL_PASSWD_FILE", Path.Combine(state, "mail", "passwd")),
    MailDomain: "mailapp.example",
    MailboxesDir: Env("WONDERMAIL_MAILBOXES", Path.Combine(state, "mailboxes")));
var cert = X509Certificate2.CreateFromPemFile(Env("WONDERMAIL_TLS_CERT", Path.Combine(state, "tls", "server.crt")),
                                              Env("WONDERMAIL_TLS_KEY", Path.Combine(state, "tls", "server.key")));
var crlFile = Env("WONDERMAIL_CA_CRL", Path.Combine(state, "tls", "ca.crl"));
int httpsPort = int.Parse(Env("WONDERMAIL_HTTPS_PORT", "443")), httpPort = int.Parse(Env("WONDERMAIL_HTTP_PORT", "80"));

var gmailImap = Env("WONDERMAIL_GMAIL_IMAP", "127.0.0.2:993");
if (gmailImap != "off")
    GmailImap.Start(cert, IPEndPoint.Parse(gmailImap), IPEndPoint.Parse(Env("WONDERMAIL_GMAIL_IMAP_UPSTREAM", "127.0.0.1:143")));

var builder = WebApplication.CreateBuilder(args);
builder.Logging.SetMinimumLevel(LogLevel.Warning);
builder.WebHost.ConfigureKestrel(k =>
{
    k.Listen(IPAddress.Loopback, httpsPort, l => l.UseHttps(cert));
    if (httpPort > 0) k.Listen(IPAddress.Loopback, httpPort);
});
// The app reads replies with Newtonsoft.Json into PascalCase properties: keep names as they are.
builder.Services.ConfigureHttpJsonOptions(o =>
{
    o.SerializerOptions.PropertyNamingPolicy = null;
    o.SerializerOptions.Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping;
});
builder.Services.AddSingleton(settings);
builder.Services.AddSingleton(new Store(settings.DataFile));
builder.Services.AddSingleton(new Mailboxes(settings.PasswdFile));

var app = builder.Build();
app.Use(async (ctx, next) =>
{
    await next();
    Console.WriteLine($"{DateTime.UtcNow:O} {ctx.Request.Method} {ctx.Request.Host}{ctx.Request.Path} -> {ctx.Response.StatusCode}");
});
app.MapGet("/w-app-backend/", () => "Wondermail backend stand-in");
app.MapGet("/w-app-backend/ca.crl", () => Results.File(File.ReadAllBytes(crlFile), "application/pkix-crl"));
var api = app.MapGroup("/w-app-backend/api");
Otp.Map(api);
Users.Map(api);
MailSend.Map(api, app);
Businesses.Map(api, app);
Links.Map(api);
Push.Map(app);
Google.Map(app);
app.Run();

namespace Wondermail.Backend
{
    public record Settings(string DataFile, string PasswdFile, string MailDomain, string MailboxesDir);

    static class Reply
    {
        /// <summary>An error the app's WebClient sees as a failed request; the body says why.</summary>
        public static IResult Fail(int status, string message) => Results.Json(new { Error = message }, statusCode: status);

        public static bool IsNumber(string? s) => s is { Length: >= 4 and <= 15 } && s.All(char.IsAsciiDigit);
    }
}
