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
