// Stand-in for Android's content providers: ContentResolver.Query and ICursor, with the SMS provider (content://sms/...) reading the device's data folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace Android.Content
{
    public partial class ContentResolver
    {
        /// <summary>
        /// The rows of the provider that serves the URI's authority, with the projection's columns
        /// (all when null), filtered by a selection of "column op ?|literal" terms joined by AND
        /// and ordered by "column [ASC|DESC], ...". Null for an authority no provider serves.
        /// </summary>
        public Android.Database.ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            var rows = StandIn.ContentProviders.Rows(uri);
            if (rows == null) return null;
            var list = rows.Where(r => StandIn.ContentProviders.Matches(r, selection, selectionArgs)).ToList();
            list = StandIn.ContentProviders.Sort(list, sortOrder);
            var columns = projection ?? list.SelectMany(r => r.Keys).Distinct().ToArray();
            return new StandIn.RowCursor(columns, list);
        }
    }
}

namespace Android
{
    public static partial class Manifest
    {
        public static partial class Permission
        {
            public const string ReadSms = "android.permission.READ_SMS";
        }
    }
}

namespace Android
{
    /// <summary>The framework's own ids (android.R.id).</summary>
    public static partial class Resource
    {
        public static partial class Id
        {
            public const int Home = 0x0102002c;
        }
    }
}

namespace Android.Views
{
    /// <summary>The constants of android.view.Menu: the group and order of an item added with none.</summary>
    public static partial class Menu
    {
        public const int None = 0;
        public const int First = 1;
    }
}

namespace Android.Database
{
    public partial interface ICursor : IDisposable
    {
        int Count { get; }
        int Position { get; }
        int ColumnCount { get; }
        string[] GetColumnNames();
        bool IsAfterLast { get; }
        bool IsClosed { get; }
        bool MoveToFirst();
        bool MoveToNext();
        bool MoveToPosition(int position);
        int GetColumnIndex(string columnName);
        int GetColumnIndexOrThrow(string columnName);
        string GetColumnName(int columnIndex);
        string GetString(int columnIndex);
        int GetInt(int columnIndex);
        long GetLong(int columnIndex);
        bool IsNull(int columnIndex);
        void Close();
    }
}

namespace StandIn
{
    /// <summary>
    /// Content providers by authority; each gives the rows of a content URI as column/value maps.
    /// Another stand-in file adds a provider with a static field initialised by Register.
    /// </summary>
    public static partial class ContentProviders
    {
        static Dictionary<string, Func<Android.Net.Uri, IList<IDictionary<string, object>>>> providers;
        static readonly bool sms = Register("sms", SmsStore.Rows);

        public static bool Register(string authority, Func<Android.Net.Uri, IList<IDictionary<string, object>>> rows)
        {
            lock (typeof(ContentProviders))
            {
                if (providers == null) providers = new Dictionary<string, Func<Android.Net.Uri, IList<IDictionary<string, object>>>>();
                providers[authority] = rows;
            }
            return true;
        }

        public static IList<IDictionary<string, object>> Rows(Android.Net.Uri uri)
        {
            Func<Android.Net.Uri, IList<IDictionary<string, object>>> rows = null;
            lock (typeof(ContentProviders))
                if (uri == null || uri.Scheme != "content" || providers == null || !providers.TryGetValue(uri.Host ?? "", out rows)) return null;
            return rows(uri);
        }

        static readonly Regex Term = new Regex(@"^\s*(\w+)\s*(=|==|!=|<>|<=|>=|<|>)\s*(\?|'[^']*'|-?\d+(?:\.\d+)?)\s*$");

        public static bool Matches(IDictionary<string, object> row, string selection, string[] args)
        {
            if (string.IsNullOrWhiteSpace(selection)) return true;
            int arg = 0;
            foreach (var part in Regex.Split(selection, @"\s+AND\s+", RegexOptions.IgnoreCase))
            {
                var m = Term.Match(part);
                if (!m.Success) throw new ArgumentException("Selection not understood: " + selection);
                var right = m.Groups[3].Value == "?" ? args[arg++] : m.Groups[3].Value.Trim('\'');
                row.TryGetValue(m.Groups[1].Value, out var left);
                int c = Compare(left, right);
                bool ok;
                switch (m.Groups[2].Value)
                {
                    case "=": case "==": ok = c == 0; break;
                    case "!=": case "<>": ok = c != 0; break;
                    case "<": ok = c < 0; break;
                    case ">": ok = c > 0; break;
                    case "<=": ok = c <= 0; break;
                    default: ok = c >= 0; break;
                }
                if (!ok) return false;
            }
            return true;
        }

        static int Compare(object left, object right)
        {
            var l = Convert.ToString(left, CultureInfo.InvariantCulture);
            var r = Convert.ToString(right, CultureInfo.InvariantCulture);
            if (double.TryParse(l, NumberStyles.Float, CultureInfo.InvariantCulture, out var a) && double.TryParse(r, NumberStyles.Float, CultureInfo.InvariantCulture, out var b))
                return a.CompareTo(b);
            return string.CompareOrdinal(l, r);
        }

        public static List<IDictionary<string, object>> Sort(List<IDictionary<string, object>> rows, string sortOrder)
        {
            if (string.IsNullOrWhiteSpace(sortOrder)) return rows;
            IOrderedEnumerable<IDictionary<string, object>> sorted = null;
            foreach (var key in sortOrder.Split(','))
            {
                var words = key.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                var column = words[0];
                bool desc = words.Length > 1 && words[1].Equals("DESC", StringComparison.OrdinalIgnoreCase);
                Comparison<IDictionary<string, object>> cmp = (x, y) => { x.TryGetValue(column, out var a); y.TryGetValue(column, out var b); return Compare(a, b); };
                var comparer = Comparer<IDictionary<string, object>>.Create(cmp);
                if (sorted == null) sorted = desc ? rows.OrderByDescending(x => x, comparer) : rows.OrderBy(x => x, comparer);
                else sorted = desc ? sorted.ThenByDescending(x => x, comparer) : sorted.ThenBy(x => x, comparer);
            }
            return sorted.ToList();
        }
    }

    /// <summary>
    /// The device's SMS provider: data/sms/inbox.json (type 1) and data/sms/sent.json (type 2)
    /// under the data folder, each a JSON array of rows with the provider's columns (_id, address,
    /// body, date in milliseconds, type, read). content://sms gives both boxes,
    /// content://sms/inbox or /sent one of them, and a trailing number one row by _id.
    /// </summary>
    public static class SmsStore
    {
        public static readonly object Gate = new object();
        static readonly string[] Boxes = { "inbox", "sent" };

        public static string BoxPath(string box) { return Path.Combine(DeviceState.DataDir, "data", "sms", box + ".json"); }

        public static IList<IDictionary<string, object>> Rows(Android.Net.Uri uri)
        {
            var segments = uri.PathSegments;
            var boxes = segments.Count > 0 && Boxes.Contains(segments[0]) ? new[] { segments[0] } : Boxes;
            var id = segments.Count > 0 && long.TryParse(segments[segments.Count - 1], out var n) ? (long?)n : null;
            var rows = new List<IDictionary<string, object>>();
            lock (Gate)
                foreach (var box in boxes)
                {
                    var path = BoxPath(box);
                    if (!File.Exists(path)) continue;
                    foreach (var row in JsonConvert.DeserializeObject<List<Dictionary<string, object>>>(File.ReadAllText(path)) ?? new List<Dictionary<string, object>>())
                    {
                        if (!row.ContainsKey("type")) row["type"] = box == "inbox" ? 1L : 2L;
                        rows.Add(row);
                    }
                }
            return id == null ? rows : rows.Where(r => r.TryGetValue("_id", out var v) && Convert.ToString(v, CultureInfo.InvariantCulture) == id.ToString()).ToList();
        }

        /// <summary>
        /// Stores a received message in the inbox with the next _id over both boxes and the current
        /// time; returns its _id.
        /// </summary>
        public static long Receive(string address, string body)
        {
            lock (Gate)
            {
                long id = 1;
                foreach (var box in Boxes)
                    if (File.Exists(BoxPath(box)))
                        foreach (var row in JsonConvert.DeserializeObject<List<Dictionary<string, object>>>(File.ReadAllText(BoxPath(box))) ?? new List<Dictionary<string, object>>())
                            if (row.TryGetValue("_id", out var v)) id = Math.Max(id, Convert.ToInt64(v, CultureInfo.InvariantCulture) + 1);
                var path = BoxPath("inbox");
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                var rows = File.Exists(path) ? JsonConvert.DeserializeObject<List<Dictionary<string, object>>>(File.ReadAllText(path)) : new List<Dictionary<string, object>>();
                rows.Add(new Dictionary<string, object> { ["_id"] = id, ["address"] = address, ["body"] = body, ["date"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), ["type"] = 1, ["read"] = 0 });
                File.WriteAllText(path, JsonConvert.SerializeObject(rows, Formatting.Indented));
                return id;
            }
        }
    }

    /// <summary>A cursor over rows already read; it starts before the first row.</summary>
    public sealed class RowCursor : Java.Lang.Object, Android.Database.ICursor
    {
        readonly string[] columns;
        readonly List<IDictionary<string, object>> rows;
        int position = -1;

        public RowCursor(string[] columns, List<IDictionary<string, object>> rows) { this.columns = columns; this.rows = rows; }

        public int Count { get { return rows.Count; } }
        public int Position { get { return position; } }
        public int ColumnCount { get { return columns.Length; } }
        public string[] GetColumnNames() { return (string[])columns.Clone(); }
        public bool IsAfterLast { get { return position >= rows.Count; } }
        public bool IsClosed { get; private set; }
        public bool MoveToFirst() { return MoveToPosition(0); }
        public bool MoveToNext() { return MoveToPosition(position + 1); }
        public bool MoveToPosition(int p) { position = Math.Max(-1, Math.Min(p, rows.Count)); return position >= 0 && position < rows.Count; }
        public int GetColumnIndex(string columnName) { return Array.IndexOf(columns, columnName); }
        public int GetColumnIndexOrThrow(string columnName)
        {
            var i = GetColumnIndex(columnName);
            if (i < 0) throw new ArgumentException("column '" + columnName + "' does not exist");
            return i;
        }
        public string GetColumnName(int columnIndex) { return columns[columnIndex]; }
        object Value(int columnIndex)
        {
            if (IsClosed) throw new InvalidOperationException("Cursor is closed");
            if (position < 0 || position >= rows.Count) throw new IndexOutOfRangeException("Cursor is not on a row");
            rows[position].TryGetValue(columns[columnIndex], out var v);
            return v;
        }
        public string GetString(int columnIndex) { var v = Value(columnIndex); return v == null ? null : Convert.ToString(v, CultureInfo.InvariantCulture); }
        public long GetLong(int columnIndex) { var v = Value(columnIndex); return v == null ? 0 : Convert.ToInt64(v, CultureInfo.InvariantCulture); }
        public int GetInt(int columnIndex) { return (int)GetLong(columnIndex); }
        public bool IsNull(int columnIndex) { return Value(columnIndex) == null; }
        public void Close() { IsClosed = true; }
        public override void Dispose() { Close(); }
    }
}
