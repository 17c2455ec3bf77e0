// Stand-in for Mono.Android's Android.Widget and Android.Text: text views keep their text and hint,
// raise text-changed handlers; compound buttons keep their checked state; list views bind every item.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;

namespace Android.Text
{
    public partial interface IEditable : Java.Lang.ICharSequence { }
    public partial interface ISpanned : Java.Lang.ICharSequence { }
    public partial interface ITextWatcher
    {
        void AfterTextChanged(IEditable s);
        void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after);
        void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count);
    }

    /// <summary>Text with markup: Html.FromHtml keeps the plain text a reader would see.</summary>
    public partial class SpannableString : Java.Lang.Object, ISpanned, IEditable
    {
        protected string text;
        public SpannableString(string text) { this.text = text ?? ""; }
        public SpannableString(Java.Lang.ICharSequence text) { this.text = text?.ToString() ?? ""; }
        public int Length() { return text.Length; }
        public override string ToString() { return text; }
    }
    public partial class SpannableStringBuilder : SpannableString
    {
        public SpannableStringBuilder(string text) : base(text) { }
        public SpannableStringBuilder() : base("") { }
        public SpannableStringBuilder Append(string s) { text += s ?? ""; return this; }
        public SpannableStringBuilder Append(Java.Lang.ICharSequence s) { return Append(s?.ToString()); }
    }
    [Flags] public enum SpanTypes { ExclusiveExclusive = 33, InclusiveInclusive = 18, ExclusiveInclusive = 34, InclusiveExclusive = 17 }
    [Flags] public enum FromHtmlOptions { ModeLegacy = 0, ModeCompact = 63 }

    public static partial class Html
    {
        public static ISpanned FromHtml(string source)
        {
            // Plain text a reader would see, with a URLSpan over each link's text.
            var plain = new System.Text.StringBuilder();
            var links = new List<(string url, int start, int end)>();
            int at = 0;
            foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(source ?? "", "<a\\s[^>]*?href\\s*=\\s*[\"']([^\"']*)[\"'][^>]*>(.*?)</a\\s*>", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline))
            {
                plain.Append(ToPlain(source.Substring(at, m.Index - at)));
                int start = plain.Length;
                plain.Append(ToPlain(m.Groups[2].Value));
                links.Add((System.Net.WebUtility.HtmlDecode(m.Groups[1].Value), start, plain.Length));
                at = m.Index + m.Length;
            }
            plain.Append(ToPlain(source == null ? null : source.Substring(at)));
            var result = new SpannableString(plain.ToString());
            foreach (var l in links) result.SetSpan(new Android.Text.Style.URLSpan(l.url), l.start, l.end, SpanTypes.ExclusiveExclusive);
            return result;
        }
        public static ISpanned FromHtml(string source, FromHtmlOptions flags) { return FromHtml(source); }
        public static string ToPlain(string html)
        {
            if (html == null) return "";
            var s = System.Text.RegularExpressions.Regex.Replace(html, @"<br\s*/?>", "\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            s = System.Text.RegularExpressions.Regex.Replace(s, "<[^>]+>", "");
            return System.Net.WebUtility.HtmlDecode(s);
        }
        public static string ToHtml(ISpanned text) { return System.Net.WebUtility.HtmlEncode(text?.ToString() ?? ""); }
    }

    public static partial class TextUtils
    {
        public static bool IsEmpty(string s) { return string.IsNullOrEmpty(s); }
        public static bool IsEmpty(Java.Lang.ICharSequence s) { return s == null || s.ToString().Length == 0; }
        public static string Join(string delimiter, IEnumerable<object> tokens) { return string.Join(delimiter, tokens); }
        public enum TruncateAt { End = 3, Marquee = 4, Middle = 2, Start = 1 }
    }

    [Flags]
    public enum InputTypes
    {
        Null = 0, ClassText = 1, ClassNumber = 2, ClassPhone = 3, ClassDatetime = 4, TextVariationEmailAddress = 32,
        TextVariationPassword = 128, TextFlagMultiLine = 131072, TextFlagNoSuggestions = 524288, NumberVariationPassword = 16,
        TextFlagCapSentences = 16384, TextFlagCapWords = 8192, TextVariationPersonName = 96, TextVariationVisiblePassword = 144
    }

    public partial class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(Java.Lang.ICharSequence text, int start, int before, int after) { Text = text?.ToString() ?? ""; Start = start; BeforeCount = before; AfterCount = after; }
        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }
    public partial class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }
        public IEditable Editable { get; }
    }
    public partial class InputFilterLengthFilter : Java.Lang.Object, IInputFilter { public InputFilterLengthFilter(int max) { Max = max; } public int Max { get; } }
    public partial interface IInputFilter { }
}

namespace Android.Text.Method
{
    public partial interface IMovementMethod { }
    public partial class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
        public static IMovementMethod Instance { get; } = new LinkMovementMethod();
        /// <summary>A tap (finger up) on a link runs the link's OnClick.</summary>
        public virtual bool OnTouchEvent(Android.Widget.TextView widget, Android.Text.ISpannable buffer, MotionEvent e)
        {
            if (e.Action != MotionEventActions.Up) return false;
            int x = (int)e.GetX() - widget.TotalPaddingLeft + widget.ScrollX, y = (int)e.GetY() - widget.TotalPaddingTop + widget.ScrollY;
            var layout = widget.Layout;
            int off = layout.GetOffsetForHorizontal(layout.GetLineForVertical(y), x);
            var links = buffer.GetSpans(off, off, Java.Lang.Class.FromType(typeof(Android.Text.Style.ClickableSpan)));
            if (links.Length == 0) return false;
            ((Android.Text.Style.ClickableSpan)links[0]).OnClick(widget);
            return true;
        }
    }
    public partial class ScrollingMovementMethod : Java.Lang.Object, IMovementMethod { }
    public partial class PasswordTransformationMethod : Java.Lang.Object { public static PasswordTransformationMethod Instance { get; } = new PasswordTransformationMethod(); }
}

namespace Android.Widget
{
    public partial class TextView : View
    {
        public TextView(Context context) : base(context) { }
        public TextView(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        public TextView(Context context, Android.Util.IAttributeSet attrs, int defStyle) : base(context) { }
        protected TextView(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }

        string text = "";
        Java.Lang.ICharSequence formatted;
        public virtual string Text { get { return text; } set { SetTextInternal(value); formatted = null; } }
        public Java.Lang.ICharSequence TextFormatted { get { return formatted ?? new Java.Lang.String(text); } set { SetTextInternal(value?.ToString()); formatted = value; } }
        public int TotalPaddingLeft { get { return PaddingLeft; } }
        public int TotalPaddingTop { get { return PaddingTop; } }
        public Android.Text.Layout Layout { get { return new Android.Text.Layout(text, Paint, TextSize * Resources.DisplayMetrics.ScaledDensity * 1.2f); } }
        /// <summary>A touch on text with links goes to the link movement method, as on Android.</summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            if (MovementMethod is Android.Text.Method.LinkMovementMethod m && formatted is Android.Text.ISpannable sp) return m.OnTouchEvent(this, sp, e);
            return base.OnTouchEvent(e);
        }
        public string Hint { get; set; }
        public Java.Lang.ICharSequence HintFormatted { get { return Hint == null ? null : new Java.Lang.String(Hint); } set { Hint = value?.ToString(); } }
        public string Error { get; set; }
        public Android.Text.InputTypes InputType { get; set; }
        public GravityFlags Gravity { get; set; }
        public float TextSize { get; set; } = 14f;
        public Android.Graphics.Typeface Typeface { get; set; }
        public Android.Graphics.Paint Paint { get; } = new Android.Graphics.Paint();
        public Android.Graphics.Paint.PaintFlags PaintFlags { get; set; }
        public Android.Text.Method.IMovementMethod MovementMethod { get; set; }
        public Android.Text.TextUtils.TruncateAt Ellipsize { get; set; }
        public Android.Graphics.Color CurrentTextColor { get; private set; } = Android.Graphics.Color.Black;
        public int LineCount { get { return text.Split('\n').Length; } }
        public int MaxLines { get; set; }
        public int SelectionStart { get { return text.Length; } }
        public int SelectionEnd { get { return text.Length; } }
        public bool LinksClickable { get; set; }
        public bool TextIsSelectable { get; set; }
        public event EventHandler<Android.Text.TextChangedEventArgs> TextChanged;
        public event EventHandler<Android.Text.TextChangedEventArgs> BeforeTextChanged;
        public event EventHandler<Android.Text.AfterTextChangedEventArgs> AfterTextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;
        readonly List<Android.Text.ITextWatcher> watchers = new List<Android.Text.ITextWatcher>();

        protected void SetTextInternal(string value)
        {
            value = value ?? "";
            var old = text;
            var cs = new Android.Text.SpannableString(value);
            foreach (var w in watchers.ToArray()) w.BeforeTextChanged(new Java.Lang.String(old), 0, old.Length, value.Length);
            BeforeTextChanged?.Invoke(this, new Android.Text.TextChangedEventArgs(new Java.Lang.String(old), 0, old.Length, value.Length));
            text = value;
            if (old == value) return;
            foreach (var w in watchers.ToArray()) w.OnTextChanged(cs, 0, old.Length, value.Length);
            TextChanged?.Invoke(this, new Android.Text.TextChangedEventArgs(cs, 0, old.Length, value.Length));
            foreach (var w in watchers.ToArray()) w.AfterTextChanged(cs);
            AfterTextChanged?.Invoke(this, new Android.Text.AfterTextChangedEventArgs(cs));
        }

        public void SetText(string value, BufferType type) { Text = value; }
        public void SetText(Java.Lang.ICharSequence value, BufferType type) { TextFormatted = value; }
        public void SetText(int resId) { Text = Resources.GetString(resId); }
        public void SetTextColor(Android.Graphics.Color color) { CurrentTextColor = color; }
        public void SetTextColor(Android.Content.Res.ColorStateList colors) { }
        public void SetTextSize(Android.Util.ComplexUnitType unit, float size) { TextSize = size; }
        public void SetTypeface(Android.Graphics.Typeface tf, Android.Graphics.TypefaceStyle style) { Typeface = tf; }
        public void SetTypeface(Android.Graphics.Typeface tf) { Typeface = tf; }
        public void SetHintTextColor(Android.Graphics.Color color) { }
        public void SetLinkTextColor(Android.Graphics.Color color) { }
        public void SetMaxLines(int n) { MaxLines = n; }
        public void SetLines(int n) { }
        public void SetSingleLine(bool b) { }
        public void SetSingleLine() { }
        public void SetTextIsSelectable(bool b) { TextIsSelectable = b; }
        public void SetCompoundDrawablesWithIntrinsicBounds(int l, int t, int r, int b) { }
        public void SetCompoundDrawablesWithIntrinsicBounds(Android.Graphics.Drawables.Drawable l, Android.Graphics.Drawables.Drawable t, Android.Graphics.Drawables.Drawable r, Android.Graphics.Drawables.Drawable b) { }
        public void SetCompoundDrawables(Android.Graphics.Drawables.Drawable l, Android.Graphics.Drawables.Drawable t, Android.Graphics.Drawables.Drawable r, Android.Graphics.Drawables.Drawable b) { }
        public void SetTextAppearance(int resId) { }
        public void SetTextAppearance(Context c, int resId) { }
        public void SetLineSpacing(float add, float mult) { }
        public void SetFilters(Android.Text.IInputFilter[] filters) { }
        public void SetHorizontallyScrolling(bool b) { }
        public void SetAllCaps(bool b) { }
        public void SetShadowLayer(float r, float dx, float dy, Android.Graphics.Color c) { }
        public void SetHint(int resId) { Hint = Resources.GetString(resId); }
        public void Append(string s) { Text = text + s; }
        public void AddTextChangedListener(Android.Text.ITextWatcher w) { watchers.Add(w); }
        public void RemoveTextChangedListener(Android.Text.ITextWatcher w) { watchers.Remove(w); }
        public bool OnEditorAction(Android.Views.InputMethods.ImeAction action)
        {
            if (EditorAction == null) return false;
            var a = new EditorActionEventArgs(false, action, null); EditorAction(this, a); return a.Handled;
        }
        public Android.Views.InputMethods.ImeAction ImeOptions { get; set; }
        public Android.Content.Res.ColorStateList TextColors { get { return null; } }

        public partial class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, Android.Views.InputMethods.ImeAction actionId, KeyEvent e) { Handled = handled; ActionId = actionId; Event = e; }
            public bool Handled { get; set; }
            public Android.Views.InputMethods.ImeAction ActionId { get; }
            public KeyEvent Event { get; }
        }
        public enum BufferType { Normal = 0, Spannable = 1, Editable = 2 }
    }

    public partial class EditText : TextView
    {
        public EditText(Context context) : base(context) { Focusable = true; }
        public EditText(Context context, Android.Util.IAttributeSet attrs) : base(context) { Focusable = true; }
        public EditText(Context context, Android.Util.IAttributeSet attrs, int defStyle) : base(context) { Focusable = true; }
        public void SetSelection(int index) { }
        public void SetSelection(int start, int stop) { }
        public void SelectAll() { }
    }

    public partial class Button : TextView
    {
        public Button(Context context) : base(context) { Clickable = true; }
        public Button(Context context, Android.Util.IAttributeSet attrs) : base(context) { Clickable = true; }
    }

    public partial class CompoundButton : Button
    {
        public CompoundButton(Context context) : base(context) { }
        public CompoundButton(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        bool isChecked;
        public virtual bool Checked
        {
            get { return isChecked; }
            set { if (isChecked == value) return; isChecked = value; CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value)); (Parent as RadioGroup)?.ChildChecked(this, value); }
        }
        public void Toggle() { Checked = !Checked; }
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        public override bool PerformClick()
        {
            if (!Enabled) return false;
            if (this is RadioButton) { if (!Checked) Checked = true; } else Toggle();
            base.PerformClick();
            return true;
        }
        public partial class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }
    }
    public partial class CheckBox : CompoundButton { public CheckBox(Context c) : base(c) { } public CheckBox(Context c, Android.Util.IAttributeSet a) : base(c) { } }
    public partial class RadioButton : CompoundButton { public RadioButton(Context c) : base(c) { } public RadioButton(Context c, Android.Util.IAttributeSet a) : base(c) { } }
    public partial class Switch : CompoundButton { public Switch(Context c) : base(c) { } public Switch(Context c, Android.Util.IAttributeSet a) : base(c) { } }
    public partial class ToggleButton : CompoundButton { public ToggleButton(Context c) : base(c) { } public ToggleButton(Context c, Android.Util.IAttributeSet a) : base(c) { } }

    public partial class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        public ImageView(Context context, Android.Util.IAttributeSet attrs, int defStyle) : base(context) { }
        protected ImageView(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }
        public int ImageResource { get; private set; }
        public Android.Graphics.Drawables.Drawable Drawable { get; private set; }
        public void SetImageResource(int resId) { ImageResource = resId; Drawable = new Android.Graphics.Drawables.Drawable { ResourceId = resId }; }
        public void SetImageDrawable(Android.Graphics.Drawables.Drawable d) { Drawable = d; }
        public void SetImageBitmap(Android.Graphics.Bitmap b) { Drawable = new Android.Graphics.Drawables.BitmapDrawable(b); }
        public void SetImageURI(Android.Net.Uri uri) { Drawable = new Android.Graphics.Drawables.Drawable(); }
        public void SetColorFilter(Android.Graphics.Color c) { }
        public void SetColorFilter(Android.Graphics.Color c, Android.Graphics.PorterDuff.Mode mode) { }
        public void ClearColorFilter() { }
        public void SetScaleType(ScaleType t) { }
        public void SetAdjustViewBounds(bool b) { }
        public partial class ScaleType : Java.Lang.Object
        {
            public static readonly ScaleType CenterCrop = new ScaleType(), FitXy = new ScaleType(), CenterInside = new ScaleType(), FitCenter = new ScaleType(), Center = new ScaleType(), Matrix = new ScaleType();
        }
    }
    public partial class ImageButton : ImageView { public ImageButton(Context c) : base(c) { Clickable = true; } public ImageButton(Context c, Android.Util.IAttributeSet a) : base(c) { Clickable = true; } }

    public partial class ProgressBar : View
    {
        public ProgressBar(Context c) : base(c) { } public ProgressBar(Context c, Android.Util.IAttributeSet a) : base(c) { } public ProgressBar(Context c, Android.Util.IAttributeSet a, int s) : base(c) { }
        public int Progress { get; set; }
        public int Max { get; set; } = 100;
        public bool Indeterminate { get; set; }
        public Android.Graphics.Drawables.Drawable IndeterminateDrawable { get; set; }
        public Android.Graphics.Drawables.Drawable ProgressDrawable { get; set; }
    }

    public partial class FrameLayout : ViewGroup
    {
        public FrameLayout(Context c) : base(c) { } public FrameLayout(Context c, Android.Util.IAttributeSet a) : base(c) { } public FrameLayout(Context c, Android.Util.IAttributeSet a, int s) : base(c) { }
        protected FrameLayout(IntPtr h, Android.Runtime.JniHandleOwnership t) : base(h, t) { }
        public new partial class LayoutParams : ViewGroup.MarginLayoutParams { public LayoutParams(int w, int h) : base(w, h) { } public LayoutParams(int w, int h, GravityFlags g) : base(w, h) { Gravity = g; } public GravityFlags Gravity { get; set; } }
    }
    public partial class LinearLayout : ViewGroup
    {
        public LinearLayout(Context c) : base(c) { } public LinearLayout(Context c, Android.Util.IAttributeSet a) : base(c) { } public LinearLayout(Context c, Android.Util.IAttributeSet a, int s) : base(c) { }
        protected LinearLayout(IntPtr h, Android.Runtime.JniHandleOwnership t) : base(h, t) { }
        public Orientation Orientation { get; set; }
        public GravityFlags Gravity { get; set; }
        public void SetGravity(GravityFlags g) { Gravity = g; }
        public float WeightSum { get; set; }
        public new partial class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int w, int h) : base(w, h) { } public LayoutParams(int w, int h, float weight) : base(w, h) { Weight = weight; } public LayoutParams(ViewGroup.LayoutParams p) : base(p) { }
            public float Weight { get; set; } public GravityFlags Gravity { get; set; }
        }
    }
    public enum Orientation { Horizontal = 0, Vertical = 1 }
    public partial class LinearLayout { public const int Horizontal = 0, Vertical = 1; }
    public partial class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context c) : base(c) { } public RelativeLayout(Context c, Android.Util.IAttributeSet a) : base(c) { } public RelativeLayout(Context c, Android.Util.IAttributeSet a, int s) : base(c) { }
        public new partial class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int w, int h) : base(w, h) { } public LayoutParams(ViewGroup.LayoutParams p) : base(p) { }
            public void AddRule(LayoutRules verb) { } public void AddRule(LayoutRules verb, int anchor) { } public void RemoveRule(LayoutRules verb) { }
        }
    }
    public enum LayoutRules { AlignParentBottom = 12, AlignParentTop = 10, CenterInParent = 13, Below = 3, Above = 2, AlignParentRight = 11, AlignParentLeft = 9, CenterHorizontal = 14, CenterVertical = 15, RightOf = 1, LeftOf = 0 }
    public partial class ScrollView : FrameLayout
    {
        public ScrollView(Context c) : base(c) { } public ScrollView(Context c, Android.Util.IAttributeSet a) : base(c) { } public ScrollView(Context c, Android.Util.IAttributeSet a, int s) : base(c) { }
        public bool FullScroll(FocusSearchDirection d) { return true; }
        public event EventHandler<ScrollChangeEventArgs> ScrollChange;
    }
    public partial class ScrollChangeEventArgs : EventArgs { }
    public partial class HorizontalScrollView : FrameLayout { public HorizontalScrollView(Context c) : base(c) { } public HorizontalScrollView(Context c, Android.Util.IAttributeSet a) : base(c) { } }
    public partial class TableLayout : LinearLayout { public TableLayout(Context c) : base(c) { } public TableLayout(Context c, Android.Util.IAttributeSet a) : base(c) { } }
    public partial class RadioGroup : LinearLayout
    {
        public RadioGroup(Context c) : base(c) { } public RadioGroup(Context c, Android.Util.IAttributeSet a) : base(c) { }
        public int CheckedRadioButtonId { get; private set; } = -1;
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        public void Check(int id) { (FindViewById(id) as RadioButton).Checked = true; }
        public void ClearCheck() { foreach (var r in StandIn.ViewTree.All(this).OfType<RadioButton>()) r.Checked = false; CheckedRadioButtonId = -1; }
        internal void ChildChecked(CompoundButton button, bool isChecked)
        {
            if (!isChecked) return;
            foreach (var r in StandIn.ViewTree.All(this).OfType<RadioButton>()) if (r != button) r.Checked = false;
            CheckedRadioButtonId = button.Id;
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(button.Id));
        }
        public partial class CheckedChangeEventArgs : EventArgs { public CheckedChangeEventArgs(int id) { CheckedId = id; } public int CheckedId { get; } }
    }

    public enum ToastLength { Short = 0, Long = 1 }

    /// <summary>Shown toasts are recorded so the device prints them.</summary>
    public partial class Toast : Java.Lang.Object
    {
        public string Text { get; private set; }
        public View View { get; set; }
        public ToastLength Duration { get; set; }
        public static Toast MakeText(Context context, string text, ToastLength duration) { return new Toast { Text = text, Duration = duration }; }
        public static Toast MakeText(Context context, int resId, ToastLength duration) { return MakeText(context, context.Resources.GetString(resId), duration); }
        public static Toast MakeText(Context context, Java.Lang.ICharSequence text, ToastLength duration) { return MakeText(context, text?.ToString(), duration); }
        public void SetText(string text) { Text = text; }
        public void SetGravity(GravityFlags g, int x, int y) { }
        public void Show() { StandIn.DeviceState.AddToast(Text ?? StandIn.ViewTree.AllText(View)); }
        public void Cancel() { }
    }
}

namespace Android.Text
{
    public partial interface ISpannable : ISpanned
    {
        void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags);
        void RemoveSpan(Java.Lang.Object what);
    }
    public partial interface ISpanned
    {
        Java.Lang.Object[] GetSpans(int start, int end, Java.Lang.Class type);
        int GetSpanStart(Java.Lang.Object tag);
        int GetSpanEnd(Java.Lang.Object tag);
    }

    /// <summary>Spans are kept with their ranges; GetSpans returns those of the type that touch the range.</summary>
    public partial class SpannableString : ISpannable
    {
        readonly List<(Java.Lang.Object what, int start, int end)> spans = new List<(Java.Lang.Object, int, int)>();
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) { RemoveSpan(what); spans.Add((what, start, end)); }
        public void RemoveSpan(Java.Lang.Object what) { spans.RemoveAll(x => x.what == what); }
        public Java.Lang.Object[] GetSpans(int start, int end, Java.Lang.Class type)
        {
            return spans.Where(x => (type == null || type.Type.IsInstanceOfType(x.what)) && x.start <= end && x.end >= start).Select(x => x.what).ToArray();
        }
        public int GetSpanStart(Java.Lang.Object tag) { foreach (var x in spans) if (x.what == tag) return x.start; return -1; }
        public int GetSpanEnd(Java.Lang.Object tag) { foreach (var x in spans) if (x.what == tag) return x.end; return -1; }
    }

    /// <summary>The lines of a text view: a line per '\n', each character as wide as the paint measures it.</summary>
    public partial class Layout : Java.Lang.Object
    {
        readonly string text;
        readonly float charWidth, lineHeight;
        public Layout(string text, Android.Graphics.Paint paint, float lineHeight)
        {
            this.text = text ?? ""; charWidth = Math.Max(1f, paint.MeasureText("m")); this.lineHeight = Math.Max(1f, lineHeight);
        }
        string[] Lines { get { return text.Split('\n'); } }
        public int LineCount { get { return Lines.Length; } }
        public int GetLineForVertical(int vertical) { return Math.Max(0, Math.Min(LineCount - 1, (int)(vertical / lineHeight))); }
        public int GetLineStart(int line) { var l = Lines; int off = 0; for (int i = 0; i < line && i < l.Length; i++) off += l[i].Length + 1; return off; }
        public int GetLineEnd(int line) { return GetLineStart(line) + Lines[line].Length; }
        public int GetOffsetForHorizontal(int line, float horiz) { return GetLineStart(line) + Math.Max(0, Math.Min(Lines[line].Length, (int)(horiz / charWidth))); }
        public int GetLineTop(int line) { return (int)(line * lineHeight); }
    }
}

namespace Android.Text.Style
{
    public partial class StyleSpan : CharacterStyle { public StyleSpan(Android.Graphics.TypefaceStyle style) { Style = style; } public Android.Graphics.TypefaceStyle Style { get; } }
    public partial class BackgroundColorSpan : CharacterStyle { public BackgroundColorSpan(Android.Graphics.Color color) { BackgroundColor = color; } public Android.Graphics.Color BackgroundColor { get; } }
    public abstract partial class CharacterStyle : Java.Lang.Object { }
    public abstract partial class ClickableSpan : CharacterStyle { public abstract void OnClick(View widget); }
    /// <summary>A link: a tap opens its URL with a VIEW intent.</summary>
    public partial class URLSpan : ClickableSpan
    {
        public URLSpan(string url) { URL = url; }
        public string URL { get; }
        public override void OnClick(View widget) { widget.Context.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(URL))); }
    }
}

namespace Android.Widget
{
    /// <summary>A list of item views: item taps and long taps raise ItemClick/ItemLongClick.</summary>
    public partial class AdapterView : ViewGroup
    {
        public AdapterView(Context c) : base(c) { } public AdapterView(Context c, Android.Util.IAttributeSet a) : base(c) { } public AdapterView(Context c, Android.Util.IAttributeSet a, int s) : base(c) { }
        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;
        public bool PerformItemClick(View view, int position, long id)
        {
            if (ItemClick == null) return false;
            ItemClick(this, new ItemClickEventArgs(this, view, position, id)); return true;
        }
        internal bool PerformItemLongClick(View view, int position, long id)
        {
            if (ItemLongClick == null) return false;
            var a = new ItemLongClickEventArgs(true, this, view, position, id); ItemLongClick(this, a); return a.Handled;
        }
        public partial class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; } public View View { get; } public int Position { get; } public long Id { get; }
        }
        public partial class ItemLongClickEventArgs : EventArgs
        {
            public ItemLongClickEventArgs(bool handled, AdapterView parent, View view, int position, long id) { Handled = handled; Parent = parent; View = view; Position = position; Id = id; }
            public bool Handled { get; set; } public AdapterView Parent { get; } public View View { get; } public int Position { get; } public long Id { get; }
        }
    }

    public partial interface IAdapter
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
        void RegisterDataSetObserver(Android.Database.DataSetObserver observer);
        void UnregisterDataSetObserver(Android.Database.DataSetObserver observer);
    }
    public partial interface IListAdapter : IAdapter { }

    public abstract partial class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        readonly List<Android.Database.DataSetObserver> observers = new List<Android.Database.DataSetObserver>();
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual int ViewTypeCount { get { return 1; } }
        public virtual int GetItemViewType(int position) { return 0; }
        public virtual bool HasStableIds { get { return false; } }
        public virtual bool IsEmpty { get { return Count == 0; } }
        public virtual bool IsEnabled(int position) { return true; }
        public void RegisterDataSetObserver(Android.Database.DataSetObserver o) { observers.Add(o); }
        public void UnregisterDataSetObserver(Android.Database.DataSetObserver o) { observers.Remove(o); }
        public virtual void NotifyDataSetChanged() { foreach (var o in observers.ToArray()) o.OnChanged(); }
        public virtual void NotifyDataSetInvalidated() { foreach (var o in observers.ToArray()) o.OnInvalidated(); }
    }
    public abstract partial class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) { return Java.Lang.Object.FromManaged(this[position]); }
    }

    /// <summary>Each item is shown by the given row layout, its text view holding the item's text.</summary>
    public partial class ArrayAdapter : BaseAdapter
    {
        internal readonly List<object> Items;
        readonly int resource, textViewId;
        public ArrayAdapter(Context context, int resource) : this(context, resource, 0, new object[0]) { }
        public ArrayAdapter(Context context, int resource, IList<Java.Lang.Object> objects) : this(context, resource, 0, objects) { }
        internal ArrayAdapter(Context context, int resource, int textViewResourceId, System.Collections.IEnumerable objects) { Context = context; this.resource = resource; textViewId = textViewResourceId; Items = objects.Cast<object>().ToList(); }
        public Context Context { get; }
        public override int Count { get { return Items.Count; } }
        public override Java.Lang.Object GetItem(int position) { return Java.Lang.Object.FromManaged(Items[position]); }
        public override long GetItemId(int position) { return position; }
        public void Clear() { Items.Clear(); NotifyDataSetChanged(); }
        public void SetDropDownViewResource(int resource) { }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? LayoutInflater.From(Context).Inflate(resource, parent, false);
            var text = textViewId == 0 ? view as TextView ?? StandIn.ViewTree.All(view).OfType<TextView>().FirstOrDefault() : view.FindViewById<TextView>(textViewId);
            if (text != null) text.Text = Items[position]?.ToString();
            return view;
        }
    }
    public partial class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int resource) : base(context, resource, 0, new T[0]) { }
        public ArrayAdapter(Context context, int resource, IList<T> objects) : base(context, resource, 0, objects) { }
        public ArrayAdapter(Context context, int resource, T[] objects) : base(context, resource, 0, objects) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList<T> objects) : base(context, resource, textViewResourceId, objects) { }
        public new virtual T GetItem(int position) { return (T)Items[position]; }
        public int GetPosition(T item) { return Items.IndexOf(item); }
        public void Add(T item) { Items.Add(item); NotifyDataSetChanged(); }
        public void AddAll(ICollection<T> c) { foreach (var x in c) Items.Add(x); NotifyDataSetChanged(); }
        public void Insert(T item, int index) { Items.Insert(index, item); NotifyDataSetChanged(); }
        public void Remove(T item) { Items.Remove(item); NotifyDataSetChanged(); }
    }

    public enum ScrollState { Idle = 0, TouchScroll = 1, Fling = 2 }
    public enum ChoiceMode { None = 0, Single = 1, Multiple = 2 }

    /// <summary>Binding asks the adapter for every item's view, as RecyclerView does here.</summary>
    public partial class AbsListView : AdapterView
    {
        public AbsListView(Context c) : base(c) { } public AbsListView(Context c, Android.Util.IAttributeSet a) : base(c) { } public AbsListView(Context c, Android.Util.IAttributeSet a, int s) : base(c) { }
        IListAdapter adapter;
        Observer observerField;
        Observer observer { get { return observerField ?? (observerField = new Observer(this)); } }
        IOnScrollListener scrollListener;
        public event EventHandler<ScrollEventArgs> Scroll;
        public event EventHandler<ScrollStateChangedEventArgs> ScrollStateChanged;
        public int FirstVisiblePosition { get; private set; }
        public int LastVisiblePosition { get { return Math.Min(Count - 1, FirstVisiblePosition + 9); } }
        public int Count { get { return adapter?.Count ?? 0; } }
        public ChoiceMode ChoiceMode { get; set; }
        public bool FastScrollEnabled { get; set; }
        public bool SmoothScrollbarEnabled { get; set; }
        public View EmptyView { get; set; }
        public virtual IListAdapter Adapter
        {
            get { return adapter; }
            set { adapter?.UnregisterDataSetObserver(observer); adapter = value; adapter?.RegisterDataSetObserver(observer); Rebind(); }
        }
        public void SetOnScrollListener(IOnScrollListener l) { scrollListener = l; }
        public void SetSelection(int position) { FirstVisiblePosition = Math.Max(0, Math.Min(position, Count - 1)); }
        public void SmoothScrollToPosition(int position) { SetSelection(position); }
        /// <summary>Scrolls as a finger would: the app's scroll listener sees the movement.</summary>
        public void ScrollBy(int items)
        {
            RaiseScrollState(ScrollState.TouchScroll);
            SetSelection(FirstVisiblePosition + items);
            scrollListener?.OnScroll(this, FirstVisiblePosition, LastVisiblePosition - FirstVisiblePosition + 1, Count);
            Scroll?.Invoke(this, new ScrollEventArgs(this, FirstVisiblePosition, LastVisiblePosition - FirstVisiblePosition + 1, Count));
            RaiseScrollState(ScrollState.Idle);
        }
        void RaiseScrollState(ScrollState s) { scrollListener?.OnScrollStateChanged(this, s); ScrollStateChanged?.Invoke(this, new ScrollStateChangedEventArgs(this, s)); }

        internal virtual void Rebind()
        {
            RemoveAllViews();
            if (EmptyView != null) EmptyView.Visibility = Count == 0 ? ViewStates.Visible : ViewStates.Gone;
            for (int i = 0; i < Count; i++)
            {
                int position = i;
                var v = adapter.GetView(i, null, this);
                if (v == null) continue;
                if (!v.HasOnClickListeners) v.Click += (s, e) => PerformItemClick(v, position, adapter.GetItemId(position));
                v.LongClick += (s, e) => e.Handled = PerformItemLongClick(v, position, adapter.GetItemId(position));
                AddView(v);
            }
        }

        sealed class Observer : Android.Database.DataSetObserver
        {
            readonly AbsListView list;
            public Observer(AbsListView list) { this.list = list; }
            public override void OnChanged() { list.Rebind(); }
            public override void OnInvalidated() { list.Rebind(); }
        }

        public partial interface IOnScrollListener
        {
            void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount);
            void OnScrollStateChanged(AbsListView view, ScrollState scrollState);
        }
        public partial class ScrollEventArgs : EventArgs
        {
            public ScrollEventArgs(AbsListView view, int first, int visible, int total) { View = view; FirstVisibleItem = first; VisibleItemCount = visible; TotalItemCount = total; }
            public AbsListView View { get; } public int FirstVisibleItem { get; } public int VisibleItemCount { get; } public int TotalItemCount { get; }
        }
        public partial class ScrollStateChangedEventArgs : EventArgs
        {
            public ScrollStateChangedEventArgs(AbsListView view, ScrollState s) { View = view; ScrollState = s; }
            public AbsListView View { get; } public ScrollState ScrollState { get; }
        }
    }

    public partial class ListView : AbsListView
    {
        public ListView(Context c) : base(c) { } public ListView(Context c, Android.Util.IAttributeSet a) : base(c) { } public ListView(Context c, Android.Util.IAttributeSet a, int s) : base(c) { }
        readonly List<View> headers = new List<View>(), footers = new List<View>();
        public Android.Graphics.Drawables.Drawable Divider { get; set; }
        public int DividerHeight { get; set; }
        public int HeaderViewsCount { get { return headers.Count; } }
        public int FooterViewsCount { get { return footers.Count; } }
        public void AddHeaderView(View v) { headers.Add(v); Rebind(); }
        public void AddFooterView(View v) { footers.Add(v); Rebind(); }
        public bool RemoveHeaderView(View v) { var r = headers.Remove(v); Rebind(); return r; }
        public bool RemoveFooterView(View v) { var r = footers.Remove(v); Rebind(); return r; }
        internal override void Rebind()
        {
            base.Rebind();
            for (int i = 0; i < headers.Count; i++) AddView(headers[i], i);
            foreach (var f in footers) AddView(f);
        }
    }
    public partial class GridView : AbsListView
    {
        public GridView(Context c) : base(c) { } public GridView(Context c, Android.Util.IAttributeSet a) : base(c) { }
        public int NumColumns { get; set; }
    }

    /// <summary>Shows one child at a time: the displayed child is visible, the others gone.</summary>
    public partial class ViewAnimator : FrameLayout
    {
        public ViewAnimator(Context c) : base(c) { } public ViewAnimator(Context c, Android.Util.IAttributeSet a) : base(c) { }
        int displayed;
        public Android.Views.Animations.Animation InAnimation { get; set; }
        public Android.Views.Animations.Animation OutAnimation { get; set; }
        public View CurrentView { get { return GetChildAt(displayed); } }
        public int DisplayedChild
        {
            get { return displayed; }
            set
            {
                displayed = ChildCount == 0 ? 0 : value >= ChildCount ? 0 : value < 0 ? ChildCount - 1 : value;
                for (int i = 0; i < ChildCount; i++) GetChildAt(i).Visibility = i == displayed ? ViewStates.Visible : ViewStates.Gone;
            }
        }
        public virtual void ShowNext() { DisplayedChild = displayed + 1; }
        public virtual void ShowPrevious() { DisplayedChild = displayed - 1; }
        public override void AddView(View child, int index) { base.AddView(child, index); DisplayedChild = displayed; }
        public override void RemoveView(View child) { base.RemoveView(child); DisplayedChild = displayed; }
        public override void RemoveAllViews() { base.RemoveAllViews(); displayed = 0; }
        public void SetInAnimation(Context c, int resId) { InAnimation = Android.Views.Animations.AnimationUtils.LoadAnimation(c, resId); }
        public void SetOutAnimation(Context c, int resId) { OutAnimation = Android.Views.Animations.AnimationUtils.LoadAnimation(c, resId); }
    }
    public partial class ViewFlipper : ViewAnimator
    {
        public ViewFlipper(Context c) : base(c) { } public ViewFlipper(Context c, Android.Util.IAttributeSet a) : base(c) { }
        public bool IsFlipping { get; private set; }
        public int FlipInterval { get; set; } = 3000;
        public bool AutoStart { get; set; }
        public void SetFlipInterval(int ms) { FlipInterval = ms; }
        public void StartFlipping() { IsFlipping = true; }
        public void StopFlipping() { IsFlipping = false; }
    }

    /// <summary>The views of a notification or home-screen widget: text and images set by view id.</summary>
    public partial class RemoteViews : Java.Lang.Object
    {
        public RemoteViews(string packageName, int layoutId) { PackageName = packageName; LayoutId = layoutId; }
        public string PackageName { get; }
        public int LayoutId { get; }
        public readonly Dictionary<int, string> Texts = new Dictionary<int, string>();
        public readonly Dictionary<int, ViewStates> Visibilities = new Dictionary<int, ViewStates>();
        public void SetTextViewText(int viewId, string text) { Texts[viewId] = text; }
        public void SetTextViewText(int viewId, Java.Lang.ICharSequence text) { Texts[viewId] = text?.ToString(); }
        public void SetViewVisibility(int viewId, ViewStates v) { Visibilities[viewId] = v; }
        public void SetImageViewResource(int viewId, int srcId) { }
        public void SetImageViewBitmap(int viewId, Android.Graphics.Bitmap bitmap) { }
        public void SetOnClickPendingIntent(int viewId, Android.App.PendingIntent pendingIntent) { }
        public void SetTextColor(int viewId, Android.Graphics.Color color) { }
    }
}

namespace Android.Database
{
    public abstract partial class DataSetObserver : Java.Lang.Object
    {
        public virtual void OnChanged() { }
        public virtual void OnInvalidated() { }
    }
}

namespace Android.Support.V4.Widget
{
    public static partial class TextViewCompat
    {
        public static void SetTextAppearance(Android.Widget.TextView textView, int resId) { textView.SetTextAppearance(resId); }
    }
}
