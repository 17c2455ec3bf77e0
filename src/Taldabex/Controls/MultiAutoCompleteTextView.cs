using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;

namespace Taldabex.Controls
{
    /// <summary>
    /// A token field built on the platform MultiAutoCompleteTextView: the text is a comma-separated
    /// list, every entry before the last comma is a finished token and the text after it is the
    /// entry still being typed. The token listener hears every token that appears or goes away.
    /// </summary>
    public class MultiAutoCompleteTextView : global::Android.Widget.MultiAutoCompleteTextView
    {
        ITokenListener<string> listener;
        List<string> tokens = new List<string>();

        public MultiAutoCompleteTextView(Context context) : base(context)
        {
            Init();
        }

        public MultiAutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        void Init()
        {
            SetTokenizer(new CommaTokenizer());
            TextChanged += (sender, e) => UpdateTokens();
        }

        public void SetTokenListener(ITokenListener<string> listener)
        {
            this.listener = listener;
        }

        /// <summary>
        /// The finished tokens followed by the entry still being typed, when there is one.
        /// </summary>
        public List<string> Objects
        {
            get
            {
                var list = new List<string>(tokens);
                var current = CurrentCompletionText();
                if (!string.IsNullOrWhiteSpace(current))
                {
                    list.Add(current.Trim());
                }
                return list;
            }
        }

        /// <summary>
        /// The text after the last comma, that is the entry being typed.
        /// </summary>
        public string CurrentCompletionText()
        {
            var text = Text ?? string.Empty;
            var start = Tokenizer.FindTokenStart(new Java.Lang.String(text), text.Length);
            return text.Substring(start);
        }

        /// <summary>
        /// Replaces the entry being typed with the given token.
        /// </summary>
        public void AddObject(string token)
        {
            if (string.IsNullOrWhiteSpace(token))
            {
                return;
            }
            var text = Text ?? string.Empty;
            var start = Tokenizer.FindTokenStart(new Java.Lang.String(text), text.Length);
            Text = text.Substring(0, start) + Tokenizer.TerminateTokenFormatted(new Java.Lang.String(token.Trim()));
        }

        public void RemoveObject(string token)
        {
            var list = tokens.ToList();
            if (list.Remove(token))
            {
                Text = string.Join("", list.Select(x => Tokenizer.TerminateTokenFormatted(new Java.Lang.String(x)).ToString())) + CurrentCompletionText();
            }
        }

        public void Clear()
        {
            Text = string.Empty;
        }

        void UpdateTokens()
        {
            var text = Text ?? string.Empty;
            var start = Tokenizer.FindTokenStart(new Java.Lang.String(text), text.Length);
            var now = text.Substring(0, start).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(x => x.Trim()).Where(x => x.Length > 0).ToList();
            var old = tokens;
            tokens = now;
            if (listener == null)
            {
                return;
            }
            foreach (var gone in old.Where(x => !now.Contains(x)).ToList())
            {
                listener.OnTokenRemoved(gone);
            }
            foreach (var added in now.Where(x => !old.Contains(x)).ToList())
            {
                listener.OnTokenAdded(added);
            }
        }
    }
}
