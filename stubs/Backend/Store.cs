// Stand-in for the app's backend: its data, kept in one JSON file (read at start, written after every change).
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Wondermail.Backend;

public sealed class Data
{
    /// <summary>The last code sent to each phone number.</summary>
    public Dictionary<string, OtpEntry> Otps { get; set; } = new();

    /// <summary>Registered users by phone number.</summary>
    public Dictionary<string, UserRecord> Users { get; set; } = new();

    /// <summary>Mail sent to phone numbers without an account, by the Key their SMS carries (MailSend.cs).</summary>
    public Dictionary<string, SmsMail> SmsMails { get; set; } = new();

    /// <summary>Push registrations by registration id (Push.cs).</summary>
    public Dictionary<string, PushRegistration> Push { get; set; } = new();

    /// <summary>The Google sign-in stand-in's grants and tokens (Google.cs).</summary>
    public GoogleData Google { get; set; } = new();
}

public sealed class SmsMail
{
    public string Key { get; set; } = "";
    public string Number { get; set; } = "";
    public string From { get; set; } = "";
    public string? FromName { get; set; }
    public string? Subject { get; set; }
    public string? MessageId { get; set; }
    public DateTime SentUtc { get; set; }
}

public sealed class PushRegistration
{
    public string RegistrationId { get; set; } = "";
    public string User { get; set; } = "";
    public string Handle { get; set; } = "";
    public string? Platform { get; set; }
    public List<string> Tags { get; set; } = new();
    public DateTime CreatedUtc { get; set; }
    public DateTime UpdatedUtc { get; set; }
}

public sealed class GoogleData
{
    /// <summary>Display names of the Google accounts that signed in, by address.</summary>
    public Dictionary<string, string> Accounts { get; set; } = new();
    public Dictionary<string, GoogleGrant> Codes { get; set; } = new();
    public Dictionary<string, GoogleGrant> RefreshTokens { get; set; } = new();
    public Dictionary<string, GoogleGrant> AccessTokens { get; set; } = new();
}

/// <summary>A consent code, refresh token or access token: whose, for which client, until when.</summary>
public sealed class GoogleGrant
{
    public string Email { get; set; } = "";
    public string ClientId { get; set; } = "";
    public string? RedirectUri { get; set; }
    public string? Scope { get; set; }
    /// <summary>For an access token, the refresh token it came with.</summary>
    public string? RefreshToken { get; set; }
    public DateTime IssuedUtc { get; set; }
    public DateTime? ExpiresUtc { get; set; }
}

public sealed class OtpEntry
{
    public string Code { get; set; } = "";
    public DateTime IssuedUtc { get; set; }
}

public sealed class UserRecord
{
    public string Number { get; set; } = "";
    public string Email { get; set; } = "";
    public string? Name { get; set; }
    public string? Language { get; set; }
    public string? CountryCode { get; set; }
    public string? ActiveDate { get; set; }
    /// <summary>The mailbox password (also in Dovecot's passwd-file, hashed); answered again at each sign-in.</summary>
    public string MailboxPassword { get; set; } = "";
    /// <summary>The web PIN set with POST users/{email}/pin.</summary>
    public string? Pin { get; set; }
    public DateTime RegisteredUtc { get; set; }
    public DateTime UpdatedUtc { get; set; }
}

public sealed class Store
{
    static readonly JsonSerializerOptions Options = new() { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
    readonly string path;
    readonly object gate = new();
    readonly Data data;

    public Store(string path)
    {
        this.path = path;
        data = File.Exists(path) ? JsonSerializer.Deserialize<Data>(File.ReadAllText(path), Options) ?? new Data() : new Data();
    }

    public T Read<T>(Func<Data, T> read)
    {
        lock (gate) return read(data);
    }

    /// <summary>Changes the data and saves it, under one lock (so side effects in change stay in step with the file).</summary>
    public T Change<T>(Func<Data, T> change)
    {
        lock (gate)
        {
            var result = change(data);
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path))!);
            File.WriteAllText(path + ".tmp", JsonSerializer.Serialize(data, Options));
            File.Move(path + ".tmp", path, overwrite: true);
            return result;
        }
    }
}
