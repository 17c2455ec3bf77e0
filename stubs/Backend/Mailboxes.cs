// Stand-in for the app's backend: the mailboxes it creates, as lines of Dovecot's passwd-file
// ("<address>:{SSHA512}<base64(sha512(password + salt) + salt)>"; Dovecot reads the file again when it changes).
using System.Security.Cryptography;
using System.Text;

namespace Wondermail.Backend;

public sealed class Mailboxes(string passwdFile)
{
    static readonly object Gate = new();

    public static string NewPassword() =>
        RandomNumberGenerator.GetString("abcdefghijkmnpqrstuvwxyzABCDEFGHJKLMNPQRSTUVWXYZ23456789", 16);

    /// <summary>Creates the mailbox or sets its password.</summary>
    public void SetPassword(string address, string password)
    {
        var user = address.ToLowerInvariant();
        lock (Gate)
        {
            var lines = File.Exists(passwdFile) ? File.ReadAllLines(passwdFile).ToList() : new List<string>();
            lines.RemoveAll(l => l.StartsWith(user + ":", StringComparison.Ordinal));
            lines.Add(user + ":" + Hash(password));
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(passwdFile))!);
            var tmp = passwdFile + ".tmp";
            File.WriteAllLines(tmp, lines);
            if (!OperatingSystem.IsWindows())
                File.SetUnixFileMode(tmp, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.GroupRead);
            File.Move(tmp, passwdFile, overwrite: true);
        }
    }

    public static string Hash(string password)
    {
        var salt = RandomNumberGenerator.GetBytes(8);
        var hash = SHA512.HashData([.. Encoding.UTF8.GetBytes(password), .. salt]);
        return "{SSHA512}" + Convert.ToBase64String([.. hash, .. salt]);
    }
}
