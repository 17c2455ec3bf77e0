using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using MimeKit;

namespace Shared.Sydero
{
    /// <summary>
    /// Text helpers for addresses, folder names and the HTML of mail headers.
    /// </summary>
    public static class HtmlUtilities
    {
        /// <summary>
        /// Removes every whitespace character: "Sent Items" gives "SentItems". Null stays null.
        /// </summary>
        public static string RemoveWhitespace(this string input)
        {
            if (input == null)
                return null;
            return new string(input.Where(c => !char.IsWhiteSpace(c)).ToArray());
        }

        /// <summary>
        /// Lower case without culture rules; null gives an empty string.
        /// </summary>
        public static string ToLower(string input)
        {
            return input == null ? string.Empty : input.ToLowerInvariant();
        }

        /// <summary>
        /// The local part of an address, the mobile number for the app's own accounts:
        /// "9876543210@mailapp.example" gives "9876543210". Text without '@' comes back as it is.
        /// </summary>
        public static string GetNumber(this string email)
        {
            if (string.IsNullOrEmpty(email))
                return email;
            int at = email.IndexOf('@');
            return at >= 0 ? email.Substring(0, at) : email;
        }

        /// <summary>
        /// A display name for an address without one: its local part.
        /// </summary>
        public static string GetNameFromEmail(string address)
        {
            return GetNumber(address);
        }

        public static string AddAtTheRate(string domain)
        {
            return "@" + domain;
        }

        /// <summary>
        /// The addresses of a From/To/CC value as HTML: each one a mailto: link, after its
        /// encoded display name, for the quoted headers of replies and forwards.
        /// </summary>
        public static string LinkfyTos(string addresses)
        {
            if (string.IsNullOrWhiteSpace(addresses))
                return string.Empty;
            InternetAddressList list;
            if (!InternetAddressList.TryParse(addresses, out list) || list.Mailboxes.Count() == 0)
                return WebUtility.HtmlEncode(addresses);
            return string.Join(", ", list.Mailboxes.Select(m =>
            {
                var link = string.Format("<a href=\"mailto:{0}\">{1}</a>", WebUtility.HtmlEncode(m.Address), WebUtility.HtmlEncode(m.Address));
                return string.IsNullOrEmpty(m.Name) ? link : string.Format("{0} &lt;{1}&gt;", WebUtility.HtmlEncode(m.Name), link);
            }));
        }

        /// <summary>
        /// The sender of the read-mail page as one chip: a mailto: link showing the name, or the
        /// address when there is no name.
        /// </summary>
        public static string LinkfyFromFull(string from)
        {
            return LinkfyTosFull(from);
        }

        /// <summary>
        /// The recipients of the read-mail page, one chip (a mailto: link) each.
        /// </summary>
        public static string LinkfyTosFull(string addresses)
        {
            if (string.IsNullOrWhiteSpace(addresses))
                return string.Empty;
            InternetAddressList list;
            if (!InternetAddressList.TryParse(addresses, out list) || list.Mailboxes.Count() == 0)
                return WebUtility.HtmlEncode(addresses);
            return string.Join(" ", list.Mailboxes.Select(m => string.Format("<a class='chip' href='mailto:{0}'>{1}</a>",
                WebUtility.HtmlEncode(m.Address),
                WebUtility.HtmlEncode(!string.IsNullOrEmpty(m.Name) ? m.Name : m.Address))));
        }

        /// <summary>
        /// The first character in upper case: "ravi" gives "Ravi". Null and "" come back as they are.
        /// </summary>
        public static string UppercaseFirst(string input)
        {
            if (string.IsNullOrEmpty(input))
                return input;
            return char.ToUpper(input[0]) + input.Substring(1);
        }

        /// <summary>
        /// The sender's display name from a From value: "Ravi &lt;ravi@x.example&gt;" gives "Ravi";
        /// without a name, the address; text that is no address comes back as it is.
        /// </summary>
        public static string ExtractNameFromEmailFrom(string from)
        {
            if (string.IsNullOrWhiteSpace(from))
                return string.Empty;
            InternetAddressList list;
            if (!InternetAddressList.TryParse(from, out list) || list.Mailboxes.Count() == 0)
                return from.Trim();
            var mailbox = list.Mailboxes.First();
            return !string.IsNullOrWhiteSpace(mailbox.Name) ? mailbox.Name.Trim() : mailbox.Address;
        }

        /// <summary>
        /// The recipients of a To value by name (the address where there is none), comma-separated.
        /// </summary>
        public static string NamifyTosFull(string tos)
        {
            if (string.IsNullOrWhiteSpace(tos))
                return string.Empty;
            InternetAddressList list;
            if (!InternetAddressList.TryParse(tos, out list) || list.Mailboxes.Count() == 0)
                return tos.Trim();
            return string.Join(", ", list.Mailboxes.Select(m => !string.IsNullOrWhiteSpace(m.Name) ? m.Name.Trim() : m.Address));
        }

        /// <summary>
        /// The first count letters or digits in upper case, for an avatar: "ravi kumar" with 1 gives
        /// "R". Null or text without any gives "".
        /// </summary>
        public static string GetFirstLetters(string input, int count)
        {
            if (string.IsNullOrEmpty(input))
                return string.Empty;
            return new string(input.Where(char.IsLetterOrDigit).Take(count).ToArray()).ToUpper();
        }

        /// <summary>
        /// Every e-mail address in the text, in order, each once.
        /// </summary>
        public static List<string> FindEmails(string text)
        {
            if (string.IsNullOrEmpty(text))
                return new List<string>();
            return Regex.Matches(text, @"[A-Za-z0-9._%+\-]+@[A-Za-z0-9.\-]+\.[A-Za-z]{2,}")
                .Cast<Match>()
                .Select(m => m.Value)
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// The text a reader sees in the HTML: scripts and styles dropped, line and paragraph breaks
        /// kept as new lines, entities decoded.
        /// </summary>
        public static string HtmlToPlainText(string html)
        {
            if (string.IsNullOrEmpty(html))
                return string.Empty;
            var text = Regex.Replace(html, @"<(script|style)[^>]*>.*?</\1\s*>", string.Empty, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            text = Regex.Replace(text, @"<br\s*/?>|</p\s*>|</div\s*>|</tr\s*>|</li\s*>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]+>", string.Empty);
            text = WebUtility.HtmlDecode(text);
            text = Regex.Replace(text, @"[ \t]+", " ");
            text = Regex.Replace(text, @"\s*\n\s*", "\n");
            return text.Trim();
        }

        /// <summary>
        /// A readable size: 512 gives "512 B", 2048 gives "2 KB", 1572864 gives "1.5 MB".
        /// </summary>
        public static string filesize(this double bytes)
        {
            string[] units = { "B", "KB", "MB", "GB", "TB" };
            int unit = 0;
            while (bytes >= 1024 && unit < units.Length - 1)
            {
                bytes /= 1024;
                unit++;
            }
            return string.Format("{0} {1}", Math.Round(bytes, 1), units[unit]);
        }

        public static string filesize(this uint bytes)
        {
            return filesize((double)bytes);
        }

        /// <summary>
        /// A file-name stem from a Content-ID: "&lt;img001@host&gt;" gives "img001". A missing id
        /// gives "attachment".
        /// </summary>
        public static string GetFileNameWithoutSign(this string contentId)
        {
            if (string.IsNullOrWhiteSpace(contentId))
                return "attachment";
            var name = contentId.Trim().Trim('<', '>');
            int at = name.IndexOf('@');
            if (at > 0)
                name = name.Substring(0, at);
            foreach (var c in System.IO.Path.GetInvalidFileNameChars())
                name = name.Replace(c.ToString(), string.Empty);
            return string.IsNullOrEmpty(name) ? "attachment" : name;
        }
    }
}
