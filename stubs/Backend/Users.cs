// Stand-in for the app's backend: users and their mailboxes (LoginTask -> UserTasks.AddUser).
//   POST /w-app-backend/api/users/register   (AppConfig.Get_User_Urls(email).Register)
//   body: UserReg as JSON (Content-Type not checked):
//     {"Domain":"mailapp.example","Language":"English","PostOffice":"mailapp.example",
//      "User":{"id":"<n>@mailapp.example","Email":"<n>@mailapp.example","Name":"...","Number":"<n>","Password":"<n>",
//              "Token":"<the OTP from GET otp/<n>>","ActiveDate":"dd-MM-yyyy HH:mm:ss","CountryCode":"+91",
//              "Domain":"mailapp.example","IsActive":true,"Random":"","Status":2}}
//   -> 200 UserData as a JSON object {"Password":"<mailbox password>","IsNew":<bool>}. A new number gets a
//      mailbox <n>@mailapp.example with a fresh password (IsNew true); a registered one keeps its password and
//      gets name, language, country code and active date updated (IsNew false). Either way the mailbox line
//      in Dovecot's passwd-file is (re)written, so IMAP login with "<n>@mailapp.example" + Password works.
//   -> 400 {"Error":...} for a body that is not a UserReg, a bad number, or a domain/post office/e-mail other
//      than <n>@mailapp.example; 403 when Token is not the number's current OTP.
//   POST /w-app-backend/api/users/{email}/pin    body {"Pin":"<at least 8 characters>"}   (UserTasks.UpdatePin)
//   POST /w-app-backend/api/users/{email}/name   body {"Name":"<text>"}                    (UserTasks.UpdateName)
//   header Authorization: Basic base64("<email>:<mailbox password>") (HeaderHelper.GenerateToken)
//   -> 200 {"Email":...,"Name":...,"HasPin":<bool>} once stored; 401 when the credentials are not a registered
//      user's, 403 when they are another user's than {email}, 400 for a bad body (PIN under 8, empty name).
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace Wondermail.Backend;

public sealed class UserReg
{
    public string? Domain { get; set; }
    public string? Language { get; set; }
    public string? PostOffice { get; set; }
    public RegisterUser? User { get; set; }
}

public sealed class RegisterUser
{
    public string? id { get; set; }
    public string? Email { get; set; }
    public string? Name { get; set; }
    public string? Number { get; set; }
    public string? Password { get; set; }
    public string? Token { get; set; }
    public string? ActiveDate { get; set; }
    public string? CountryCode { get; set; }
    public string? Domain { get; set; }
    public string? Random { get; set; }
    public bool IsActive { get; set; }
    public int Status { get; set; }
}

public sealed record PinChange(string? Pin);
public sealed record NameChange(string? Name);

public static class Users
{
    static readonly JsonSerializerOptions Read = new() { PropertyNameCaseInsensitive = true };

    /// <summary>The registered user whose address and mailbox password the Basic Authorization header holds, or null.</summary>
    public static UserRecord? Authenticate(HttpRequest request, Data data)
    {
        var header = request.Headers.Authorization.ToString();
        if (!header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase)) return null;
        string text;
        try { text = Encoding.UTF8.GetString(Convert.FromBase64String(header[6..].Trim())); }
        catch (FormatException) { return null; }
        var colon = text.IndexOf(':');
        if (colon < 0) return null;
        var (email, password) = (text[..colon], text[(colon + 1)..]);
        var user = data.Users.Values.FirstOrDefault(u => string.Equals(u.Email, email, StringComparison.OrdinalIgnoreCase));
        return user != null && CryptographicOperations.FixedTimeEquals(Encoding.UTF8.GetBytes(user.MailboxPassword), Encoding.UTF8.GetBytes(password)) ? user : null;
    }

    /// <summary>Checks the caller is {email} and applies change (which answers an error message or null) to the user.</summary>
    static async Task<IResult> ChangeUser<T>(string email, HttpRequest request, Store store, Func<T, UserRecord, string?> change)
    {
        T? body;
        try { body = await JsonSerializer.DeserializeAsync<T>(request.Body, Read); }
        catch (JsonException e) { return Reply.Fail(400, "bad JSON body: " + e.Message); }
        return store.Change(d =>
        {
            var user = Authenticate(request, d);
            if (user == null) return Reply.Fail(401, "Basic credentials are not a registered user's address and mailbox password");
            if (!string.Equals(user.Email, email, StringComparison.OrdinalIgnoreCase)) return Reply.Fail(403, "signed in as " + user.Email + ", not " + email);
            if (body == null) return Reply.Fail(400, "empty body");
            if (change(body, user) is { } error) return Reply.Fail(400, error);
            user.UpdatedUtc = DateTime.UtcNow;
            return Results.Json(new { user.Email, user.Name, HasPin = user.Pin != null });
        });
    }

    public static void Map(RouteGroupBuilder api)
    {
        api.MapPost("/users/register", async (HttpRequest request, Store store, Mailboxes mailboxes, Settings settings) =>
        {
            UserReg? reg;
            try { reg = await JsonSerializer.DeserializeAsync<UserReg>(request.Body, Read); }
            catch (JsonException e) { return Reply.Fail(400, "body is not a UserReg: " + e.Message); }
            var u = reg?.User;
            if (u == null || !Reply.IsNumber(u.Number))
                return Reply.Fail(400, "User.Number must be 4-15 digits");
            var number = u.Number!;
            var email = number + "@" + settings.MailDomain;
            bool Same(string? value, string expected) => string.IsNullOrEmpty(value) || string.Equals(value, expected, StringComparison.OrdinalIgnoreCase);
            if (!Same(reg!.Domain, settings.MailDomain) || !Same(reg.PostOffice, settings.MailDomain) || !Same(u.Domain, settings.MailDomain) || !Same(u.Email, email))
                return Reply.Fail(400, "only " + email + " can be registered for this number");

            return store.Change(d =>
            {
                if (!Otp.Matches(d, number, u.Token))
                    return Reply.Fail(403, "Token is not the current code for " + number);
                var isNew = !d.Users.TryGetValue(number, out var user);
                user ??= new UserRecord { Number = number, Email = email, MailboxPassword = Mailboxes.NewPassword(), RegisteredUtc = DateTime.UtcNow };
                user.Name = string.IsNullOrEmpty(u.Name) ? user.Name : u.Name;
                user.Language = reg.Language ?? user.Language;
                user.CountryCode = u.CountryCode ?? user.CountryCode;
                user.ActiveDate = u.ActiveDate ?? user.ActiveDate;
                user.UpdatedUtc = DateTime.UtcNow;
                mailboxes.SetPassword(email, user.MailboxPassword);
                d.Users[number] = user;
                return Results.Json(new { Password = user.MailboxPassword, IsNew = isNew });
            });
        });

        api.MapPost("/users/{email}/pin", (string email, HttpRequest request, Store store) =>
            ChangeUser<PinChange>(email, request, store, (b, u) =>
            {
                if (b.Pin is not { Length: >= 8 and <= 64 }) return "Pin must be 8 to 64 characters";
                u.Pin = b.Pin;
                return null;
            }));
        api.MapPost("/users/{email}/name", (string email, HttpRequest request, Store store) =>
            ChangeUser<NameChange>(email, request, store, (b, u) =>
            {
                if (string.IsNullOrWhiteSpace(b.Name) || b.Name.Length > 100) return "Name must be 1 to 100 characters";
                u.Name = b.Name.Trim();
                return null;
            }));
    }
}
