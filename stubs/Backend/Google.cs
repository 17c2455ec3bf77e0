// Stand-in for Google sign-in (GmailConfig) and the userinfo check Dovecot's oauth2 passdb makes for Gmail XOAUTH2 logins.
// Consent, since no one is there to click: open the auth URL (GmailConfig.GetAuthUrl)
//   GET https://accounts.google.com/o/oauth2/v2/auth?client_id=..&redirect_uri=..&response_type=code&scope=..[&access_type=offline][&state=..][&login_hint=EMAIL]
//   - with login_hint a Gmail address (@gmail.com, @googlemail.com): 302 straight to redirect_uri?code=CODE[&state=..];
//   - without: 200, an HTML page with a link "Continue as EMAIL" per known Gmail account (Gmail lines of the
//     passwd-file, Gmail mail homes, accounts that signed in before) and a form for any other address; both go to
//     GET /o/oauth2/v2/auth/approve?<the same query>&email=EMAIL[&name=NAME] -> 302 to redirect_uri?code=CODE.
//   The code is good once, for 10 minutes, for that client_id and redirect_uri. 400 (HTML) for a bad request.
// POST https://oauth2.googleapis.com/token (form):
//   grant_type=authorization_code&code&client_id&redirect_uri -> {"access_token","expires_in":3599,"token_type":"Bearer","scope",
//     "refresh_token" (only with access_type=offline)}; grant_type=refresh_token&refresh_token&client_id -> the same without
//   refresh_token. 400 {"error":"invalid_grant"|"invalid_request"|"unsupported_grant_type"}.
// POST https://oauth2.googleapis.com/revoke (form or query token=ACCESS_OR_REFRESH_TOKEN) -> 200 {} and the whole grant
//   (refresh token and its access tokens) is gone; 400 {"error":"invalid_token"}.
// GET https://www.googleapis.com/oauth2/v2/userinfo with Authorization: Bearer ACCESS_TOKEN (or ?access_token=, as
//   Dovecot's tokeninfo lookup sends it) -> 200 {"id","email",
//   "verified_email","name","given_name","family_name"}; 401 for an unknown, expired or revoked token.
// Routed by path on every host name (the backend serves them all). Grants and tokens are kept in the data file (Google).
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace Wondermail.Backend;

public static class Google
{
    static readonly string[] Domains = ["gmail.com", "googlemail.com"];
    static readonly TimeSpan CodeLife = TimeSpan.FromMinutes(10), TokenLife = TimeSpan.FromSeconds(3599);

    static bool IsGmail(string? email) => email is { } e && e.IndexOf('@') is > 0 and var at && Domains.Contains(e[(at + 1)..].ToLowerInvariant());
    static string NewToken(string prefix) => prefix + Convert.ToBase64String(RandomNumberGenerator.GetBytes(32)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
    static IResult Error(string error, int status = 400) => Results.Json(new { error }, statusCode: status);
    static string H(string? s) => WebUtility.HtmlEncode(s ?? "");
    static IResult Page(string body, int status = 200) =>
        Results.Content($"<!DOCTYPE html><html><head><meta name=\"viewport\" content=\"width=device-width\"><title>Sign in - Google Accounts</title></head><body>{body}</body></html>", "text/html", Encoding.UTF8, status);

    /// <summary>"asha.rao" gives "Asha Rao".</summary>
    static string NameOf(string email) => string.Join(' ', email[..email.IndexOf('@')].Split('.', '_', '-', '+').Where(p => p.Length > 0)
        .Select(p => char.ToUpperInvariant(p[0]) + p[1..]));

    static IEnumerable<string> KnownAccounts(Settings s, Data d)
    {
        var lines = File.Exists(s.PasswdFile) ? File.ReadLines(s.PasswdFile).Select(l => l.Split(':')[0]) : [];
        var homes = Domains.SelectMany(dom => Directory.Exists(Path.Combine(s.MailboxesDir, dom))
            ? Directory.GetDirectories(Path.Combine(s.MailboxesDir, dom)).Select(p => Path.GetFileName(p) + "@" + dom) : []);
        return lines.Concat(homes).Concat(d.Google.Accounts.Keys).Where(IsGmail).Select(e => e.ToLowerInvariant()).Distinct().Order();
    }

    /// <summary>Issues a consent code for email and answers the redirect to redirect_uri with it.</summary>
    static IResult Approve(HttpRequest r, Store store, string email, string? name)
    {
        var q = r.Query;
        if (!IsGmail(email)) return Page($"<p>{H(email)} is not a Google account.</p>", 400);
        var code = NewToken("4/");
        store.Change(d =>
        {
            d.Google.Accounts[email.ToLowerInvariant()] = string.IsNullOrWhiteSpace(name) ? d.Google.Accounts.GetValueOrDefault(email.ToLowerInvariant()) ?? NameOf(email) : name.Trim();
            foreach (var old in d.Google.Codes.Where(c => c.Value.ExpiresUtc < DateTime.UtcNow).Select(c => c.Key).ToList()) d.Google.Codes.Remove(old);
            d.Google.Codes[code] = new GoogleGrant
            {
                Email = email.ToLowerInvariant(), ClientId = q["client_id"]!, RedirectUri = q["redirect_uri"], Scope = q["scope"],
                RefreshToken = q["access_type"] == "offline" ? "offline" : null, IssuedUtc = DateTime.UtcNow, ExpiresUtc = DateTime.UtcNow + CodeLife
            };
            return 0;
        });
        var to = q["redirect_uri"].ToString();
        to += (to.Contains('?') ? "&" : "?") + "code=" + Uri.EscapeDataString(code) + (q.ContainsKey("state") ? "&state=" + Uri.EscapeDataString(q["state"]!) : "")
              + "&scope=" + Uri.EscapeDataString(q["scope"]!);
        return Results.Redirect(to);
    }

    static string? BadConsentRequest(IQueryCollection q) =>
        string.IsNullOrEmpty(q["client_id"]) ? "client_id is missing"
        : !Uri.TryCreate(q["redirect_uri"], UriKind.Absolute, out _) ? "redirect_uri is missing or not an absolute URI"
        : q["response_type"] != "code" ? "response_type must be code"
        : string.IsNullOrWhiteSpace(q["scope"]) ? "scope is missing" : null;

    static IResult IssueTokens(Store store, string email, string clientId, string? scope, string? refresh, bool withRefresh = false) => store.Change(d =>
    {
        foreach (var old in d.Google.AccessTokens.Where(t => t.Value.ExpiresUtc < DateTime.UtcNow).Select(t => t.Key).ToList()) d.Google.AccessTokens.Remove(old);
        var access = NewToken("ya29.");
        d.Google.AccessTokens[access] = new GoogleGrant { Email = email, ClientId = clientId, Scope = scope, RefreshToken = refresh, IssuedUtc = DateTime.UtcNow, ExpiresUtc = DateTime.UtcNow + TokenLife };
        var reply = new Dictionary<string, object?> { ["access_token"] = access, ["expires_in"] = (int)TokenLife.TotalSeconds, ["token_type"] = "Bearer", ["scope"] = scope };
        if (withRefresh) reply["refresh_token"] = refresh;
        return Results.Json(reply);
    });

    public static void Map(IEndpointRouteBuilder root)
    {
        root.MapGet("/o/oauth2/v2/auth", (HttpRequest r, Store store, Settings settings) =>
        {
            if (BadConsentRequest(r.Query) is { } bad) return Page($"<h1>400. That's an error.</h1><p>{H(bad)}</p>", 400);
            var hint = r.Query["login_hint"].ToString();
            if (IsGmail(hint)) return Approve(r, store, hint, null);
            var query = r.QueryString.Value!.TrimStart('?');
            var accounts = store.Read(d => KnownAccounts(settings, d).Select(e => (e, d.Google.Accounts.GetValueOrDefault(e) ?? NameOf(e))).ToList());
            var links = string.Concat(accounts.Select(a => $"<li><a href=\"/o/oauth2/v2/auth/approve?{H(query)}&amp;email={Uri.EscapeDataString(a.e)}\">Continue as {H(a.e)}</a> ({H(a.Item2)})</li>"));
            var hidden = string.Concat(r.Query.Where(p => p.Key is not ("email" or "name" or "login_hint")).Select(p => $"<input type=\"hidden\" name=\"{H(p.Key)}\" value=\"{H(p.Value)}\">"));
            return Page($"<h1>Choose an account</h1><p>to continue to {H(r.Query["client_id"])}, which will see your e-mail address and name and read your mail ({H(r.Query["scope"])}).</p>" +
                        $"<ul>{links}</ul><form action=\"/o/oauth2/v2/auth/approve\" method=\"get\">{hidden}<p>Use another account: <input name=\"email\" type=\"email\" placeholder=\"someone@gmail.com\"> " +
                        "<input name=\"name\" placeholder=\"Your name (optional)\"> <button type=\"submit\">Continue</button></p></form>");
        });
        root.MapGet("/o/oauth2/v2/auth/approve", (HttpRequest r, Store store) =>
            BadConsentRequest(r.Query) is { } bad ? Page($"<h1>400. That's an error.</h1><p>{H(bad)}</p>", 400) : Approve(r, store, r.Query["email"].ToString(), r.Query["name"]));

        root.MapPost("/token", async (HttpRequest r, Store store) =>
        {
            if (!r.HasFormContentType) return Error("invalid_request");
            var f = await r.ReadFormAsync();
            string clientId = f["client_id"].ToString();
            if (string.IsNullOrEmpty(clientId)) return Error("invalid_client", 401);
            switch (f["grant_type"].ToString())
            {
                case "authorization_code":
                    var code = store.Change(d => d.Google.Codes.Remove(f["code"].ToString(), out var c) ? c : null); // good once
                    if (code == null || code.ExpiresUtc < DateTime.UtcNow || code.ClientId != clientId || code.RedirectUri != f["redirect_uri"]) return Error("invalid_grant");
                    if (code.RefreshToken == null) return IssueTokens(store, code.Email, clientId, code.Scope, null);
                    var refresh = NewToken("1//");
                    store.Change(d => d.Google.RefreshTokens[refresh] = new GoogleGrant { Email = code.Email, ClientId = clientId, Scope = code.Scope, IssuedUtc = DateTime.UtcNow });
                    return IssueTokens(store, code.Email, clientId, code.Scope, refresh, withRefresh: true);
                case "refresh_token":
                    var rt = f["refresh_token"].ToString();
                    var grant = store.Read(d => d.Google.RefreshTokens.GetValueOrDefault(rt));
                    if (grant == null || grant.ClientId != clientId) return Error("invalid_grant");
                    return IssueTokens(store, grant.Email, clientId, grant.Scope, rt);
                default:
                    return Error("unsupported_grant_type");
            }
        });

        root.MapPost("/revoke", async (HttpRequest r, Store store) =>
        {
            var token = r.Query["token"].ToString();
            if (string.IsNullOrEmpty(token) && r.HasFormContentType) token = (await r.ReadFormAsync())["token"].ToString();
            var done = store.Change(d =>
            {
                var refresh = d.Google.RefreshTokens.ContainsKey(token) ? token : d.Google.AccessTokens.GetValueOrDefault(token)?.RefreshToken;
                if (refresh == null && !d.Google.AccessTokens.ContainsKey(token)) return false;
                d.Google.AccessTokens.Remove(token);
                if (refresh != null)
                {
                    d.Google.RefreshTokens.Remove(refresh);
                    foreach (var t in d.Google.AccessTokens.Where(t => t.Value.RefreshToken == refresh).Select(t => t.Key).ToList()) d.Google.AccessTokens.Remove(t);
                }
                return true;
            });
            return done ? Results.Json(new { }) : Error("invalid_token");
        });

        root.MapGet("/oauth2/v2/userinfo", (HttpRequest r, Store store) =>
        {
            var auth = r.Headers.Authorization.ToString();
            var token = auth.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? auth[7..].Trim() : r.Query["access_token"].ToString();
            var (grant, name) = store.Read(d => d.Google.AccessTokens.GetValueOrDefault(token) is { } g ? (g, d.Google.Accounts.GetValueOrDefault(g.Email)) : (null, null));
            if (grant == null || grant.ExpiresUtc < DateTime.UtcNow)
                return Results.Json(new { error = new { code = 401, message = "Request had invalid authentication credentials.", status = "UNAUTHENTICATED" } }, statusCode: 401);
            name ??= NameOf(grant.Email);
            var parts = name.Split(' ', 2);
            var id = new System.Numerics.BigInteger(SHA256.HashData(Encoding.UTF8.GetBytes(grant.Email))[..9], isUnsigned: true).ToString();
            return Results.Json(new
            {
                id, email = grant.Email, verified_email = true, name, given_name = parts[0], family_name = parts.Length > 1 ? parts[1] : ""
            });
        });
    }
}
