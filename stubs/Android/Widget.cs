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
        readonly string text;
        public SpannableString(string text) { this.text = text ?? ""; }
        public SpannableString(Java.Lang.ICharSequence text) { this.text = text?.ToString() ?? ""; }
        public int Length() { return text.Length; }
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) { }
        public override string ToString() { return text; }
    }
    public partial class SpannableStringBuilder : SpannableString
    {
        public SpannableStringBuilder(string text) : base(text) { }
        public SpannableStringBuilder() : base("") { }
    }
    [Flags] public enum SpanTypes { ExclusiveExclusive = 33, InclusiveInclusive = 18, ExclusiveInclusive = 34, InclusiveExclusive = 17 }
    [Flags] public enum FromHtmlOptions { ModeLegacy = 0, ModeCompact = 63 }

    public static partial class Html
    {
        public static ISpanned FromHtml(string source) { return new SpannableString(ToPlain(source)); }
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
        public virtual string Text { get { return text; } set { SetTextInternal(value); } }
        public Java.Lang.ICharSequence TextFormatted { get { return new Java.Lang.String(text); } set { SetTextInternal(value?.ToString()); } }
        public string Hint { get; set; }
        public Java.Lang.ICharSequence HintFormatted { get { return Hint == null ? null : new Java.Lang.String(Hint); } set { Hint = value?.ToString(); } }
        public string Error { get; set; }
        public int InputType_ { get; set; }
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
