using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Shared.Sydero
{
    /// <summary>
    /// Dates in mail and SMS text. SMS dates are day first ("dd/MM/yyyy HH:mm:ss"); mail dates
    /// are MimeKit's DateTimeOffset text in the current culture.
    /// </summary>
    public static class SpecialFormatDate
    {
        /// <summary>
        /// Day-first forms, tried before the culture's own parsing so "05/01/2024" is 5 January.
        /// </summary>
        static readonly string[] DayFirstFormats =
        {
            "dd/MM/yyyy HH:mm:ss", "dd/MM/yyyy HH:mm", "dd/MM/yyyy", "d/M/yyyy", "dd/MM/yy", "d/M/yy",
            "dd-MM-yyyy HH:mm:ss", "dd-MM-yyyy HH:mm", "dd-MM-yyyy", "d-M-yyyy", "dd-MM-yy", "d-M-yy",
            "dd.MM.yyyy", "dd.MM.yy",
        };

        /// <summary>
        /// Forms with a month name or a year first; tried after the culture's parsing.
        /// </summary>
        static readonly string[] OtherFormats =
        {
            "dd-MMM-yyyy", "d-MMM-yyyy", "dd-MMM-yy", "d-MMM-yy", "dd MMM yyyy", "d MMM yyyy", "dd MMM yy", "d MMM yy",
            "ddMMMyyyy", "ddMMMyy", "dd MMMM yyyy", "d MMMM yyyy", "MMM dd, yyyy", "MMM d, yyyy", "MMMM d, yyyy",
            "dd-MMM", "d-MMM", "dd MMM", "d MMM", "dd MMMM", "d MMMM", "yyyy-MM-dd", "yyyy-MM-dd HH:mm:ss", "yyyy/MM/dd",
        };

        /// <summary>
        /// Date texts found in SMS, most specific first.
        /// </summary>
        static readonly string[] DateRegexes =
        {
            @"\b\d{4}-\d{2}-\d{2}\b",
            @"\b\d{1,2}[/\-.]\d{1,2}[/\-.]\d{2,4}\b",
            @"\b\d{1,2}(?:st|nd|rd|th)?[\s\-]?(?:jan|feb|mar|apr|may|jun|jul|aug|sep|sept|oct|nov|dec)[a-z]*[\s\-,]*\d{2,4}\b",
            @"\b(?:jan|feb|mar|apr|may|jun|jul|aug|sep|sept|oct|nov|dec)[a-z]*\s\d{1,2}(?:st|nd|rd|th)?,?\s\d{4}\b",
            @"\b\d{1,2}(?:st|nd|rd|th)?[\s\-]?(?:jan|feb|mar|apr|may|jun|jul|aug|sep|sept|oct|nov|dec)[a-z]*\b",
        };

        /// <summary>
        /// The date in a mail or SMS date text, or null when it cannot be read.
        /// </summary>
        public static DateTime? GetDate(this string input)
        {
            if (string.IsNullOrWhiteSpace(input))
                return null;
            var text = input.Trim();
            DateTime result;
            if (DateTime.TryParseExact(text, DayFirstFormats, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out result))
                return result;
            DateTimeOffset offset;
            if (DateTimeOffset.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out offset)
                || DateTimeOffset.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out offset))
                return HasOffset(text) ? offset.LocalDateTime : offset.DateTime;
            var cleaned = Regex.Replace(text, @"(?<=\d)(st|nd|rd|th)\b", string.Empty, RegexOptions.IgnoreCase);
            cleaned = Regex.Replace(cleaned, @"\bSept\b", "Sep", RegexOptions.IgnoreCase);
            if (DateTime.TryParseExact(cleaned, OtherFormats, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out result))
                return result;
            return null;
        }

        static bool HasOffset(string text)
        {
            return Regex.IsMatch(text, @"([+-]\d{2}:?\d{2}|Z|GMT|UTC)\s*$", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// The date and time in a text. Without a readable date, Date holds the text itself and
        /// DateTime is null.
        /// </summary>
        public static CustomeDateTime GetDateTime(this string input)
        {
            if (string.IsNullOrWhiteSpace(input))
                return new CustomeDateTime();
            var date = GetDate(input);
            if (date != null)
            {
                return new CustomeDateTime
                {
                    DateTime = date,
                    Date = date.Value.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture),
                    Time = date.Value.TimeOfDay != TimeSpan.Zero ? date.Value.ToString("HH:mm", CultureInfo.InvariantCulture) : null
                };
            }
            return new CustomeDateTime { Date = input.Trim() };
        }

        /// <summary>
        /// Finds the date in an SMS text and writes it as "dd-MM-yyyy" ("due on 5th Jan 2024"
        /// gives "05-01-2024"). A date found but not readable comes back as found; text with no
        /// date comes back unchanged.
        /// </summary>
        public static string CheckDateWithRegex(this string str)
        {
            if (string.IsNullOrEmpty(str))
                return str;
            foreach (var pattern in DateRegexes)
            {
                var match = Regex.Match(str, pattern, RegexOptions.IgnoreCase);
                if (match.Success)
                {
                    var date = GetDate(match.Value);
                    return date != null ? date.Value.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture) : match.Value;
                }
            }
            return str;
        }

        /// <summary>
        /// A date text for display: "Today", or the day and date ("Monday, 05 January", with the
        /// year when a year or more away). Mode 0 shows the date only; mode 1 adds the time when
        /// the text has one. Text with no readable date comes back unchanged.
        /// </summary>
        public static string GetDateTimeRaw(this string input, int mode = 1)
        {
            var date = GetDate(input);
            if (date == null)
                return input;
            var text = date.Value.GetTimeFormattedRaw();
            if (mode == 1 && date.Value.TimeOfDay != TimeSpan.Zero)
                text += ", " + date.Value.ToString("HH:mm", CultureInfo.InvariantCulture);
            return text;
        }

        /// <summary>
        /// The file time of the date in a validity or due-date text, compared in SQL with today's
        /// file time; 0 when no date can be read.
        /// </summary>
        public static long GetDateValidity(this string input)
        {
            var date = GetDate(CheckDateWithRegex(input));
            return date != null ? date.Value.ToFileTime() : 0;
        }
    }
}
