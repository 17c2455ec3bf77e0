// Stand-in for Android's SmsManager (sent messages go to the device's sent box) and the auto-complete text fields of Android.Widget.
using System;
using System.Collections.Generic;
using System.IO;
using Android.Content;
using Newtonsoft.Json.Linq;

namespace Android.Telephony
{
    /// <summary>
    /// Sends by adding the message to the device's sent box, data/sms/sent.json under the device's
    /// data folder (read back through content://sms/sent).
    /// </summary>
    public partial class SmsManager : Java.Lang.Object
    {
        public static SmsManager Default { get; } = new SmsManager();

        public IList<string> DivideMessage(string text)
        {
            var parts = new List<string>();
            text = text ?? "";
            for (int i = 0; i < text.Length; i += 153) parts.Add(text.Substring(i, Math.Min(153, text.Length - i)));
            if (parts.Count == 0) parts.Add("");
            return parts;
        }

        public void SendTextMessage(string destinationAddress, string scAddress, string text, Android.App.PendingIntent sentIntent, Android.App.PendingIntent deliveryIntent)
        {
            if (string.IsNullOrEmpty(destinationAddress)) throw new ArgumentException("Invalid destinationAddress");
            if (string.IsNullOrEmpty(text)) throw new ArgumentException("Invalid message body");
            AddToSentBox(destinationAddress, text);
            sentIntent?.Send();
            deliveryIntent?.Send();
        }

        public void SendMultipartTextMessage(string destinationAddress, string scAddress, IList<string> parts, IList<Android.App.PendingIntent> sentIntents, IList<Android.App.PendingIntent> deliveryIntents)
        {
            if (string.IsNullOrEmpty(destinationAddress)) throw new ArgumentException("Invalid destinationAddress");
            if (parts == null || parts.Count == 0) throw new ArgumentException("Invalid message body");
            AddToSentBox(destinationAddress, string.Concat(parts));
            if (sentIntents != null) foreach (var p in sentIntents) p?.Send();
            if (deliveryIntents != null) foreach (var p in deliveryIntents) p?.Send();
        }

        /// <summary>
        /// Adds the message to the sent box with the next _id over both boxes (the SMS provider's
        /// store, StandIn.SmsStore) and the current time.
        /// </summary>
        static void AddToSentBox(string address, string body)
        {
            lock (StandIn.SmsStore.Gate)
            {
                long id = 1;
                foreach (var box in new[] { "inbox", "sent" })
                {
                    var boxpath = StandIn.SmsStore.BoxPath(box);
                    if (!File.Exists(boxpath)) continue;
                    foreach (var r in JArray.Parse(File.ReadAllText(boxpath))) id = Math.Max(id, ((long?)r["_id"] ?? 0) + 1);
                }
                var path = StandIn.SmsStore.BoxPath("sent");
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                var rows = File.Exists(path) ? JArray.Parse(File.ReadAllText(path)) : new JArray();
                long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                rows.Add(new JObject
                {
                    ["_id"] = id,
                    ["address"] = address,
                    ["body"] = body,
                    ["date"] = now,
                    ["date_sent"] = now,
                    ["type"] = 2,
                    ["read"] = 1,
                    ["seen"] = 1
                });
                File.WriteAllText(path, rows.ToString());
            }
        }
    }
}

namespace Android.Widget
{
    /// <summary>An editable text field that offers completions from its adapter while the user types.</summary>
    public partial class AutoCompleteTextView : EditText
    {
        public AutoCompleteTextView(Context context) : base(context) { }
        public AutoCompleteTextView(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
        public AutoCompleteTextView(Context context, Android.Util.IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        public int Threshold { get; set; } = 2;
    }

    /// <summary>An auto-complete field whose text holds several entries split by its tokenizer.</summary>
    public partial class MultiAutoCompleteTextView : AutoCompleteTextView
    {
        public MultiAutoCompleteTextView(Context context) : base(context) { }
        public MultiAutoCompleteTextView(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
        public MultiAutoCompleteTextView(Context context, Android.Util.IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        public ITokenizer Tokenizer { get; private set; }
        public void SetTokenizer(ITokenizer t) { Tokenizer = t; }

        public partial interface ITokenizer
        {
            int FindTokenStart(Java.Lang.ICharSequence text, int cursor);
            int FindTokenEnd(Java.Lang.ICharSequence text, int cursor);
            Java.Lang.ICharSequence TerminateTokenFormatted(Java.Lang.ICharSequence text);
        }

        /// <summary>Entries separated by commas, as Android's CommaTokenizer.</summary>
        public partial class CommaTokenizer : Java.Lang.Object, ITokenizer
        {
            public int FindTokenStart(Java.Lang.ICharSequence text, int cursor)
            {
                var s = text?.ToString() ?? "";
                int i = Math.Min(cursor, s.Length);
                while (i > 0 && s[i - 1] != ',') i--;
                while (i < cursor && i < s.Length && s[i] == ' ') i++;
                return i;
            }
            public int FindTokenEnd(Java.Lang.ICharSequence text, int cursor)
            {
                var s = text?.ToString() ?? "";
                int i = cursor;
                while (i < s.Length && s[i] != ',') i++;
                return i;
            }
            public Java.Lang.ICharSequence TerminateTokenFormatted(Java.Lang.ICharSequence text)
            {
                var s = (text?.ToString() ?? "").TrimEnd();
                return new Java.Lang.String(s.EndsWith(",") ? s + " " : s + ", ");
            }
        }
    }
}
