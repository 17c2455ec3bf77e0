using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Sydero
{
    public static class ObjectTypeHelper
    {
        /// <summary>
        /// Keeps the first item for each key, in the original order.
        /// </summary>
        public static IEnumerable<T> DistinctBy<T, K>(this IEnumerable<T> source, Func<T, K> keySelector)
        {
            var seen = new HashSet<K>();
            foreach (var item in source)
            {
                if (seen.Add(keySelector(item)))
                    yield return item;
            }
        }

        /// <summary>
        /// Cuts text longer than max so that, with the marker appended, it is max characters
        /// long. Null stays null.
        /// </summary>
        public static string Ellipsize(string text, int max, string marker)
        {
            if (text == null || text.Length <= max)
                return text;
            marker = marker ?? string.Empty;
            int keep = Math.Max(0, max - marker.Length);
            return text.Substring(0, keep) + marker;
        }

        /// <summary>
        /// Trim that lets null pass through.
        /// </summary>
        public static string TrimIfNotNull(this string input)
        {
            return input?.Trim();
        }

        /// <summary>
        /// Consecutive chunks of at most size items.
        /// </summary>
        public static IEnumerable<List<T>> SplitList<T>(this List<T> items, int size)
        {
            for (int i = 0; i < items.Count; i += size)
            {
                yield return items.GetRange(i, Math.Min(size, items.Count - i));
            }
        }

        /// <summary>
        /// The short list columns of a mail (MailSqlite.GetShortInboxColumns).
        /// </summary>
        public static SMailTable ConvertToSMailTable(MailTable mail)
        {
            if (mail == null)
                return null;
            return new SMailTable
            {
                Uuid = mail.Uuid,
                Uid = mail.Uid,
                Subject = mail.Subject,
                From = mail.From,
                To = mail.To,
                DateTime = mail.DateTime,
                IsLast = mail.IsLast,
                IsRead = mail.IsRead,
                Attachment_Count = mail.Attachment_Count,
                Inline_Count = mail.Inline_Count
            };
        }
    }
}
