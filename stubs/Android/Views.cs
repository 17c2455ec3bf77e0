// Stand-in for Mono.Android's Android.Views: views hold their state (id, visibility, enabled, tag,
// children, handlers) and PerformClick raises the handlers the app attached. LayoutInflater builds a
// view tree from the app's embedded .axml files.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }
    [Flags] public enum GravityFlags { NoGravity = 0, Top = 48, Bottom = 80, Left = 3, Right = 5, Start = 8388611, End = 8388613, Center = 17, CenterVertical = 16, CenterHorizontal = 1, FillHorizontal = 7, FillVertical = 112, Fill = 119, ClipHorizontal = 8, ClipVertical = 128 }
    public enum Keycode { Back = 4, Enter = 66, Menu = 82, Del = 67, Search = 84 }
    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3, Outside = 4 }
    public enum FocusSearchDirection { Down = 130, Up = 33, Forward = 2 }
    public enum ShowAsAction { Never = 0, IfRoom = 1, Always = 2, WithText = 4, CollapseActionView = 8 }
    public enum LayoutDirection { Ltr = 0, Rtl = 1 }
    public enum SystemUiFlags { Visible = 0, LowProfile = 1, HideNavigation = 2, Fullscreen = 4, LayoutStable = 256, LayoutFullscreen = 1024, LightStatusBar = 8192 }

    public partial class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }
        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }
    }
    public enum KeyEventActions { Down = 0, Up = 1 }

    public partial class MotionEvent : Java.Lang.Object
    {
        public MotionEvent(MotionEventActions action, float x, float y) { Action = action; X = x; RawX = x; Y = y; RawY = y; }
        public MotionEventActions Action { get; }
        public MotionEventActions ActionMasked { get { return Action; } }
        public float X { get; }
        public float Y { get; }
        public float RawX { get; }
        public float RawY { get; }
        public float GetX() { return X; }
        public float GetY() { return Y; }
    }

    public partial interface IOnClickListener { void OnClick(View v); }
    public partial interface IOnLongClickListener { bool OnLongClick(View v); }
    public partial interface IOnTouchListener { bool OnTouch(View v, MotionEvent e); }

    public partial class View : Java.Lang.Object
    {
        public const int NoId = -1;
        public View(Context context) { Context = context; }
        public View(Context context, Android.Util.IAttributeSet attrs) : this(context) { }
        public View(Context context, Android.Util.IAttributeSet attrs, int defStyle) : this(context) { }
        protected View(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }

        public Context Context { get; private set; }
        public virtual int Id { get; set; } = NoId;
        public virtual ViewStates Visibility { get; set; }
        public virtual bool Enabled { get; set; } = true;
        public virtual bool Clickable { get; set; }
        public virtual bool LongClickable { get; set; }
        public virtual bool Focusable { get; set; }
        public virtual bool FocusableInTouchMode { get; set; }
        public bool IsFocused { get; internal set; }
        public bool HasFocus { get { return IsFocused; } }
        public virtual bool Selected { get; set; }
        public virtual bool Activated { get; set; }
        public Java.Lang.Object Tag { get; set; }
        readonly Dictionary<int, Java.Lang.Object> keyedTags = new Dictionary<int, Java.Lang.Object>();
        public float Alpha { get; set; } = 1f;
        public float TranslationX { get; set; }
        public float TranslationY { get; set; }
        public float ScaleX { get; set; } = 1f;
        public float ScaleY { get; set; } = 1f;
        public float Rotation { get; set; }
        public float Elevation { get; set; }
        public virtual int Width { get; set; } = 1080;
        public virtual int Height { get; set; } = 100;
        public int MeasuredWidth { get { return Width; } }
        public int MeasuredHeight { get { return Height; } }
        public int Left { get; set; }
        public int Top { get; set; }
        public int Right { get { return Left + Width; } }
        public int Bottom { get { return Top + Height; } }
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public int ScrollY { get; set; }
        public int ScrollX { get; set; }
        public bool IsShown { get { for (View v = this; v != null; v = v.Parent as View) if (v.Visibility != ViewStates.Visible) return false; return true; } }
        public bool IsAttachedToWindow { get { return true; } }
        public Android.Graphics.Drawables.Drawable Background { get; set; }
        public virtual ViewGroup.LayoutParams LayoutParameters { get; set; }
        public IViewParent Parent { get; internal set; }
        public View RootView { get { View v = this; while (v.Parent is View p) v = p; return v; } }
        public Android.Content.Res.Resources Resources { get { return Context?.Resources ?? Android.Content.Res.Resources.Instance; } }
        public string ContentDescription { get; set; }
        public int SystemUiVisibility { get; set; }
        public Android.Views.Animations.Animation Animation { get; set; }

        public event EventHandler Click;
        public event EventHandler<LongClickEventArgs> LongClick;
        public event EventHandler<TouchEventArgs> Touch;
        public event EventHandler<FocusChangeEventArgs> FocusChange;
        public event EventHandler<KeyEventArgs> KeyPress;
        IOnClickListener clickListener;
        IOnLongClickListener longClickListener;
        IOnTouchListener touchListener;

        public void SetOnClickListener(IOnClickListener l) { clickListener = l; Clickable = true; }
        public void SetOnLongClickListener(IOnLongClickListener l) { longClickListener = l; }
        public void SetOnTouchListener(IOnTouchListener l) { touchListener = l; }
        public bool HasOnClickListeners { get { return Click != null || clickListener != null; } }

        public virtual bool PerformClick()
        {
            if (!Enabled) return false;
            bool handled = false;
            if (clickListener != null) { clickListener.OnClick(this); handled = true; }
            if (Click != null) { Click(this, EventArgs.Empty); handled = true; }
            return handled;
        }

        public virtual bool PerformLongClick()
        {
            if (!Enabled) return false;
            if (longClickListener != null) return longClickListener.OnLongClick(this);
            if (LongClick != null) { var e = new LongClickEventArgs(true); LongClick(this, e); return e.Handled; }
            return false;
        }

        public bool DispatchTouch(MotionEvent e)
        {
            if (touchListener != null && touchListener.OnTouch(this, e)) return true;
            if (Touch != null) { var a = new TouchEventArgs(true, e); Touch(this, a); return a.Handled; }
            return OnTouchEvent(e);
        }
        public virtual bool OnTouchEvent(MotionEvent e) { return false; }

        public bool RaiseKey(Keycode code)
        {
            if (KeyPress == null) return false;
            var a = new KeyEventArgs(false, code, new KeyEvent(KeyEventActions.Down, code));
            KeyPress(this, a);
            return a.Handled;
        }

        public bool RequestFocus()
        {
            foreach (var v in StandIn.ViewTree.All(RootView)) if (v.IsFocused && v != this) { v.IsFocused = false; v.FocusChange?.Invoke(v, new FocusChangeEventArgs(false)); }
            if (!IsFocused) { IsFocused = true; FocusChange?.Invoke(this, new FocusChangeEventArgs(true)); }
            return true;
        }
        public void ClearFocus() { if (IsFocused) { IsFocused = false; FocusChange?.Invoke(this, new FocusChangeEventArgs(false)); } }

        public virtual View FindViewById(int id)
        {
            if (Id == id && id != NoId) return this;
            return null;
        }
        public T FindViewById<T>(int id) where T : View { return FindViewById(id) as T; }
        public View FindViewWithTag(Java.Lang.Object tag) { return StandIn.ViewTree.All(this).FirstOrDefault(v => Equals(v.Tag, tag)); }

        public void SetTag(int key, Java.Lang.Object tag) { keyedTags[key] = tag; }
        public Java.Lang.Object GetTag(int key) { return keyedTags.TryGetValue(key, out var t) ? t : null; }

        public void SetPadding(int left, int top, int right, int bottom) { PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom; }
        public void SetBackgroundColor(Android.Graphics.Color color) { Background = new Android.Graphics.Drawables.ColorDrawable(color); }
        public void SetBackgroundResource(int resId) { Background = new Android.Graphics.Drawables.Drawable(); }
        public void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable d) { Background = d; }
        public void SetBackground(Android.Graphics.Drawables.Drawable d) { Background = d; }
        public void SetMinimumHeight(int h) { }
        public void SetMinimumWidth(int w) { }
        public void SetLayerType(LayerType type, Android.Graphics.Paint paint) { }
        public void Invalidate() { }
        public void RequestLayout() { }
        public void BringToFront() { }
        public void Measure(int w, int h) { }
        public void Layout(int l, int t, int r, int b) { Left = l; Top = t; Width = r - l; Height = b - t; }
        public bool Post(Action action) { Android.OS.Looper.MainLooper.Post(action); return true; }
        public bool Post(Java.Lang.IRunnable r) { return Post(r.Run); }
        public bool PostDelayed(Action action, long ms) { Android.OS.Looper.MainLooper.PostDelayed(action, ms); return true; }
        public bool PostDelayed(Java.Lang.IRunnable r, long ms) { return PostDelayed(r.Run, ms); }
        public void StartAnimation(Android.Views.Animations.Animation a) { Animation = a; a?.RunNow(); }
        public void ClearAnimation() { Animation = null; }
        public ViewPropertyAnimator Animate() { return new ViewPropertyAnimator(this); }
        public void GetLocationOnScreen(int[] loc) { loc[0] = Left; loc[1] = Top; }
        public void GetLocationInWindow(int[] loc) { loc[0] = Left; loc[1] = Top; }
        public void PerformHapticFeedback(FeedbackConstants f) { }
        public void ScrollTo(int x, int y) { ScrollX = x; ScrollY = y; }
        public void SmoothScrollTo(int x, int y) { ScrollTo(x, y); }
        public ViewTreeObserver ViewTreeObserver { get; } = new ViewTreeObserver();
        public void SetOnKeyListener(IOnKeyListener l) { }
        public void SetWillNotDraw(bool b) { }
        public void SetClipToOutline(bool b) { }
        public virtual void OnDraw(Android.Graphics.Canvas canvas) { }
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) { }
        protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh) { }
        protected virtual void OnLayout(bool changed, int l, int t, int r, int b) { }
        protected virtual void OnAttachedToWindow() { }
        protected virtual void OnDetachedFromWindow() { }
        public virtual bool OnInterceptTouchEvent(MotionEvent ev) { return false; }
        public virtual bool DispatchTouchEvent(MotionEvent e) { return DispatchTouch(e); }
        protected void SetMeasuredDimension(int w, int h) { }

        public partial class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled) { Handled = handled; }
            public bool Handled { get; set; }
        }
        public partial class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }
        public partial class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }
            public bool HasFocus { get; }
        }
        public partial class KeyEventArgs : EventArgs
        {
            public KeyEventArgs(bool handled, Keycode keyCode, KeyEvent e) { Handled = handled; KeyCode = keyCode; Event = e; }
            public bool Handled { get; set; }
            public Keycode KeyCode { get; }
            public KeyEvent Event { get; }
        }
        public partial interface IOnKeyListener { bool OnKey(View v, Keycode keyCode, KeyEvent e); }
        public static int Generate() { return ++generated; }
        static int generated = 0x00100000;
        public static int GenerateViewId() { return Generate(); }
        public partial class MeasureSpec
        {
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) { return (size & 0x3FFFFFFF) | (int)mode; }
            public static int GetSize(int spec) { return spec & 0x3FFFFFFF; }
            public static MeasureSpecMode GetMode(int spec) { return (MeasureSpecMode)(spec & unchecked((int)0xC0000000)); }
        }
    }
    public enum MeasureSpecMode { Unspecified = 0, Exactly = 1073741824, AtMost = -2147483648 }
    public enum LayerType { None = 0, Software = 1, Hardware = 2 }
    public enum FeedbackConstants { LongPress = 0, VirtualKey = 1, KeyboardTap = 3 }

    public partial class ViewTreeObserver : Java.Lang.Object
    {
        public event EventHandler GlobalLayout;
        public void AddOnGlobalLayoutListener(IOnGlobalLayoutListener l) { }
        public void RemoveOnGlobalLayoutListener(IOnGlobalLayoutListener l) { }
        public void RemoveGlobalOnLayoutListener(IOnGlobalLayoutListener l) { }
        public partial interface IOnGlobalLayoutListener { void OnGlobalLayout(); }
    }

    public partial class ViewPropertyAnimator : Java.Lang.Object
    {
        readonly View view;
        Action end;
        public ViewPropertyAnimator(View v) { view = v; }
        public ViewPropertyAnimator Alpha(float a) { view.Alpha = a; return this; }
        public ViewPropertyAnimator TranslationY(float y) { view.TranslationY = y; return this; }
        public ViewPropertyAnimator TranslationX(float x) { view.TranslationX = x; return this; }
        public ViewPropertyAnimator ScaleX(float x) { view.ScaleX = x; return this; }
        public ViewPropertyAnimator ScaleY(float y) { view.ScaleY = y; return this; }
        public ViewPropertyAnimator Rotation(float r) { view.Rotation = r; return this; }
        public ViewPropertyAnimator SetDuration(long ms) { return this; }
        public ViewPropertyAnimator SetStartDelay(long ms) { return this; }
        public ViewPropertyAnimator SetInterpolator(Java.Lang.Object i) { return this; }
        public ViewPropertyAnimator WithEndAction(Java.Lang.IRunnable r) { end = r.Run; return this; }
        public ViewPropertyAnimator SetListener(Java.Lang.Object l) { return this; }
        public void Start() { end?.Invoke(); end = null; }
    }

    public partial interface IViewParent { void RequestDisallowInterceptTouchEvent(bool disallowIntercept); }

    public partial class ViewGroup : View, IViewParent
    {
        /// <summary>A child's measure spec from its parent's spec, the padding and the child's wanted size.</summary>
        public static int GetChildMeasureSpec(int spec, int padding, int childDimension)
        {
            int size = Math.Max(0, View.MeasureSpec.GetSize(spec) - padding);
            var mode = View.MeasureSpec.GetMode(spec);
            if (childDimension >= 0) return View.MeasureSpec.MakeMeasureSpec(childDimension, MeasureSpecMode.Exactly);
            if (childDimension == LayoutParams.MatchParent) return View.MeasureSpec.MakeMeasureSpec(size, mode);
            return View.MeasureSpec.MakeMeasureSpec(size, mode == MeasureSpecMode.Unspecified ? MeasureSpecMode.Unspecified : MeasureSpecMode.AtMost);
        }
        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        public ViewGroup(Context context, Android.Util.IAttributeSet attrs, int defStyle) : base(context) { }
        protected ViewGroup(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }
        readonly List<View> children = new List<View>();
        public int ChildCount { get { return children.Count; } }
        public View GetChildAt(int index) { return index >= 0 && index < children.Count ? children[index] : null; }
        public int IndexOfChild(View child) { return children.IndexOf(child); }
        public IReadOnlyList<View> Children { get { return children; } }
        public virtual void AddView(View child) { AddView(child, -1); }
        public virtual void AddView(View child, int index)
        {
            if (child.Parent is ViewGroup old) old.RemoveView(child);
            child.Parent = this;
            if (index < 0 || index > children.Count) children.Add(child); else children.Insert(index, child);
        }
        public virtual void AddView(View child, LayoutParams p) { child.LayoutParameters = p; AddView(child); }
        public virtual void AddView(View child, int index, LayoutParams p) { child.LayoutParameters = p; AddView(child, index); }
        public virtual void AddView(View child, int width, int height) { AddView(child); }
        public virtual void RemoveView(View child) { if (children.Remove(child)) child.Parent = null; }
        public virtual void RemoveViewAt(int index) { RemoveView(children[index]); }
        public virtual void RemoveAllViews() { foreach (var c in children) c.Parent = null; children.Clear(); }
        public void RemoveAllViewsInLayout() { RemoveAllViews(); }
        public override View FindViewById(int id)
        {
            if (Id == id && id != NoId) return this;
            foreach (var c in children.ToArray())
            {
                var f = c.FindViewById(id);
                if (f != null) return f;
            }
            return null;
        }
        public bool ClipChildren { get; set; }
        public bool DisallowIntercept { get; private set; }
        public virtual void RequestDisallowInterceptTouchEvent(bool disallowIntercept) { DisallowIntercept = disallowIntercept; Parent?.RequestDisallowInterceptTouchEvent(disallowIntercept); }
        public void SetClipToPadding(bool b) { }
        public void SetClipChildren(bool b) { }
        public Android.Animation.LayoutTransition LayoutTransition { get; set; }
        public DescendantFocusability DescendantFocusability { get; set; }

        public partial class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int FillParent = -1;
            public const int WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public LayoutParams(LayoutParams source) { Width = source.Width; Height = source.Height; }
            public int Width { get; set; }
            public int Height { get; set; }
        }

        public partial class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public MarginLayoutParams(LayoutParams source) : base(source) { }
            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
            public void SetMargins(int l, int t, int r, int b) { LeftMargin = l; TopMargin = t; RightMargin = r; BottomMargin = b; }
        }
    }
    public enum DescendantFocusability { BeforeDescendants = 131072, AfterDescendants = 262144, BlockDescendants = 393216 }

    /// <summary>Builds views from the app's embedded layout files (see StandIn.Layouts).</summary>
    public partial class LayoutInflater : Java.Lang.Object
    {
        public LayoutInflater(Context context) { Context = context; }
        public Context Context { get; }
        public static LayoutInflater From(Context context) { return new LayoutInflater(context); }
        public View Inflate(int resource, ViewGroup root) { return Inflate(resource, root, root != null); }
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = StandIn.Layouts.Inflate(Context, resource);
            if (root != null && attachToRoot) { root.AddView(view); return root; }
            return view;
        }
    }

    public partial class MenuInflater : Java.Lang.Object
    {
        readonly Context context;
        public MenuInflater(Context context) { this.context = context; }
        public void Inflate(int menuRes, IMenu menu) { StandIn.Layouts.InflateMenu(context, menuRes, menu); }
    }

    public partial interface IMenu
    {
        IMenuItem Add(string title);
        IMenuItem Add(int groupId, int itemId, int order, string title);
        IMenuItem FindItem(int id);
        IMenuItem GetItem(int index);
        int Size();
        void Clear();
        void RemoveItem(int id);
    }

    public partial interface IMenuItem
    {
        int ItemId { get; }
        string TitleFormatted { get; }
        IMenuItem SetTitle(string title);
        IMenuItem SetVisible(bool visible);
        IMenuItem SetEnabled(bool enabled);
        IMenuItem SetIcon(int resId);
        IMenuItem SetIcon(Android.Graphics.Drawables.Drawable d);
        IMenuItem SetShowAsAction(ShowAsAction a);
        IMenuItem SetChecked(bool c);
        IMenuItem SetActionView(View v);
        bool IsVisible { get; }
        bool IsChecked { get; }
        View ActionView { get; }
        Android.Graphics.Drawables.Drawable Icon { get; }
    }

    public partial interface ISubMenu : IMenu { }
}

namespace Android.Util
{
    public partial interface IAttributeSet { }

    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2, Pt = 3, In = 4, Mm = 5 }

    public static partial class TypedValue
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
        {
            switch (unit)
            {
                case ComplexUnitType.Dip: return value * metrics.Density;
                case ComplexUnitType.Sp: return value * metrics.ScaledDensity;
                default: return value;
            }
        }
    }

    public partial class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; } = 3f;
        public float ScaledDensity { get; set; } = 3f;
        public int DensityDpi { get; set; } = 480;
        public int WidthPixels { get; set; } = 1080;
        public int HeightPixels { get; set; } = 1920;
        public float Xdpi { get; set; } = 480f;
        public float Ydpi { get; set; } = 480f;
    }

    public static partial class Log
    {
        public static int Debug(string tag, string msg) { return 0; }
        public static int Info(string tag, string msg) { return 0; }
        public static int Warn(string tag, string msg) { return 0; }
        public static int Error(string tag, string msg) { Console.Error.WriteLine("[" + tag + "] " + msg); return 0; }
        public static int Verbose(string tag, string msg) { return 0; }
        public static int WriteLine(LogPriority p, string tag, string msg) { return 0; }
    }
    public enum LogPriority { Verbose = 2, Debug = 3, Info = 4, Warn = 5, Error = 6, Assert = 7 }

    public static partial class Patterns
    {
        public static readonly Java.Util.Regex.Pattern EmailAddress = new Java.Util.Regex.Pattern(@"[a-zA-Z0-9\+\.\_\%\-\+]{1,256}\@[a-zA-Z0-9][a-zA-Z0-9\-]{0,64}(\.[a-zA-Z0-9][a-zA-Z0-9\-]{0,25})+");
        public static readonly Java.Util.Regex.Pattern Phone = new Java.Util.Regex.Pattern(@"(\+[0-9]+[\- \.]*)?(\([0-9]+\)[\- \.]*)?([0-9][0-9\- \.]+[0-9])");
        public static readonly Java.Util.Regex.Pattern WebUrl = new Java.Util.Regex.Pattern(@"((https?|ftp)://|www\.)[^\s]+");
    }
}

namespace Java.Util.Regex
{
    public partial class Pattern : Java.Lang.Object
    {
        readonly System.Text.RegularExpressions.Regex regex;
        public Pattern(string pattern) { regex = new System.Text.RegularExpressions.Regex(pattern); }
        public static Pattern Compile(string pattern) { return new Pattern(pattern); }
        public Matcher Matcher(string input) { return new Matcher(regex, input); }
        public Matcher Matcher(Java.Lang.ICharSequence input) { return new Matcher(regex, input?.ToString()); }
    }
    public partial class Matcher : Java.Lang.Object
    {
        readonly System.Text.RegularExpressions.Regex regex;
        readonly string input;
        System.Text.RegularExpressions.Match current;
        public Matcher(System.Text.RegularExpressions.Regex regex, string input) { this.regex = regex; this.input = input ?? ""; }
        public bool Matches() { var m = regex.Match(input); return m.Success && m.Index == 0 && m.Length == input.Length; }
        public bool Find() { current = current == null ? regex.Match(input) : current.NextMatch(); return current.Success; }
        public string Group() { return current?.Value; }
        public int Start() { return current?.Index ?? -1; }
        public int End() { return current == null ? -1 : current.Index + current.Length; }
    }
}

namespace Android.Content.Res
{
    public partial class Resources : Java.Lang.Object
    {
        public static readonly Resources Instance = new Resources();
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();
        public Configuration Configuration { get; } = new Configuration();
        public string GetString(int id) { return StandIn.Values.String(id); }
        public string GetString(int id, params Java.Lang.Object[] args) { return string.Format(GetString(id), args); }
        public Java.Lang.ICharSequence GetText(int id) { return new Java.Lang.String(GetString(id)); }
        public string[] GetStringArray(int id) { return StandIn.Values.StringArray(id); }
        public Android.Graphics.Color GetColor(int id) { return StandIn.Values.Color(id); }
        public Android.Graphics.Color GetColor(int id, Theme theme) { return GetColor(id); }
        public float GetDimension(int id) { return StandIn.Values.Dimension(id, DisplayMetrics); }
        public int GetDimensionPixelSize(int id) { return (int)Math.Round(GetDimension(id)); }
        public int GetDimensionPixelOffset(int id) { return (int)GetDimension(id); }
        public int GetInteger(int id) { return StandIn.Values.Integer(id); }
        public bool GetBoolean(int id) { return StandIn.Values.Integer(id) != 0; }
        public Android.Graphics.Drawables.Drawable GetDrawable(int id) { return new Android.Graphics.Drawables.Drawable { ResourceId = id }; }
        public Android.Graphics.Drawables.Drawable GetDrawable(int id, Theme theme) { return GetDrawable(id); }
        public string GetResourceEntryName(int id) { return StandIn.Values.NameOf(id); }
        public int GetIdentifier(string name, string defType, string defPackage) { return StandIn.Values.IdOf(defType, name); }
        public partial class Theme : Java.Lang.Object { }
        public System.IO.Stream OpenRawResource(int id) { return StandIn.Values.OpenRaw(id); }
    }

    public partial class Configuration : Java.Lang.Object
    {
        public Java.Util.Locale Locale { get; set; } = new Java.Util.Locale("en");
        public Orientation Orientation { get; set; } = Orientation.Portrait;
        public void SetLocale(Java.Util.Locale l) { Locale = l; }
    }
    public enum Orientation { Undefined = 0, Portrait = 1, Landscape = 2 }

    public partial class AssetManager : Java.Lang.Object
    {
        public static readonly AssetManager Instance = new AssetManager();
        public System.IO.Stream Open(string name) { return StandIn.Values.OpenAsset(name); }
        public string[] List(string path) { return StandIn.Values.ListAssets(path); }
    }
}

namespace Java.Util
{
    public partial class Locale : Java.Lang.Object
    {
        public Locale(string language) { Language = language; }
        public Locale(string language, string country) { Language = language; Country = country; }
        public string Language { get; }
        public string Country { get; }
        public static Locale Default { get; set; } = new Locale("en");
        public static Locale English { get; } = new Locale("en");
        public static Locale Us { get; } = new Locale("en", "US");
        public override string ToString() { return Country == null ? Language : Language + "_" + Country; }
    }
}

namespace Android.Animation
{
    public partial class LayoutTransition : Java.Lang.Object { }
}

namespace Android.Views
{
    public partial class MotionEvent
    {
        /// <summary>When the event happened, in milliseconds; a gesture's events carry increasing times.</summary>
        public long EventTime { get; set; }
    }

    public partial class View
    {
        public event EventHandler<ScrollChangeEventArgs> ScrollChange;
        /// <summary>Scrolls the view's content as a finger would; ScrollChange handlers see the movement.</summary>
        public void ScrollContent(int dx, int dy)
        {
            int ox = ScrollX, oy = ScrollY;
            ScrollTo(ox + dx, oy + dy);
            ScrollChange?.Invoke(this, new ScrollChangeEventArgs(this, ScrollX, ScrollY, ox, oy));
        }
        public virtual bool CanScrollVertically(int direction) { return direction < 0 ? ScrollY > 0 : false; }
        protected virtual void DispatchDraw(Android.Graphics.Canvas canvas) { }
        public partial interface IOnTouchListener : Android.Views.IOnTouchListener { }
        public partial class ScrollChangeEventArgs : EventArgs
        {
            public ScrollChangeEventArgs(View v, int scrollX, int scrollY, int oldScrollX, int oldScrollY) { V = v; ScrollX = scrollX; ScrollY = scrollY; OldScrollX = oldScrollX; OldScrollY = oldScrollY; }
            public View V { get; } public int ScrollX { get; } public int ScrollY { get; } public int OldScrollX { get; } public int OldScrollY { get; }
        }
    }

    /// <summary>Turns a touch sequence into gestures: down, single tap, long press, scroll and fling
    /// (velocity from the events' distance over their time; an untimed sequence counts as 100 ms).</summary>
    public partial class GestureDetector : Java.Lang.Object
    {
        readonly IOnGestureListener listener;
        MotionEvent down, last;
        const float TouchSlop = 24f;
        public GestureDetector(Context context, IOnGestureListener listener) { this.listener = listener; }
        public GestureDetector(IOnGestureListener listener) { this.listener = listener; }
        public bool IsLongpressEnabled { get; set; } = true;
        public virtual bool OnTouchEvent(MotionEvent e)
        {
            switch (e.Action)
            {
                case MotionEventActions.Down: down = last = e; return listener.OnDown(e);
                case MotionEventActions.Move:
                    if (down == null) return false;
                    var r = listener.OnScroll(down, e, last.GetX() - e.GetX(), last.GetY() - e.GetY());
                    last = e; return r;
                case MotionEventActions.Up:
                    if (down == null) return false;
                    var start = down; down = null;
                    float dx = e.GetX() - start.GetX(), dy = e.GetY() - start.GetY();
                    if (Math.Abs(dx) < TouchSlop && Math.Abs(dy) < TouchSlop)
                    {
                        var tapped = listener.OnSingleTapUp(e);
                        if (listener is IOnDoubleTapListener d) tapped |= d.OnSingleTapConfirmed(e);
                        return tapped;
                    }
                    float seconds = e.EventTime > start.EventTime ? (e.EventTime - start.EventTime) / 1000f : 0.1f;
                    return listener.OnFling(start, e, dx / seconds, dy / seconds);
                default: down = null; return false;
            }
        }
        public partial interface IOnGestureListener
        {
            bool OnDown(MotionEvent e);
            bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);
            void OnLongPress(MotionEvent e);
            bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);
            void OnShowPress(MotionEvent e);
            bool OnSingleTapUp(MotionEvent e);
        }
        public partial interface IOnDoubleTapListener
        {
            bool OnDoubleTap(MotionEvent e);
            bool OnDoubleTapEvent(MotionEvent e);
            bool OnSingleTapConfirmed(MotionEvent e);
        }
        public partial class SimpleOnGestureListener : Java.Lang.Object, IOnGestureListener, IOnDoubleTapListener
        {
            public virtual bool OnDown(MotionEvent e) { return false; }
            public virtual bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY) { return false; }
            public virtual void OnLongPress(MotionEvent e) { }
            public virtual bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY) { return false; }
            public virtual void OnShowPress(MotionEvent e) { }
            public virtual bool OnSingleTapUp(MotionEvent e) { return false; }
            public virtual bool OnDoubleTap(MotionEvent e) { return false; }
            public virtual bool OnDoubleTapEvent(MotionEvent e) { return false; }
            public virtual bool OnSingleTapConfirmed(MotionEvent e) { return false; }
        }
    }
}

namespace Android.Views
{
    public partial class View
    {
        public float GetY() { return Top + TranslationY; }
        public float GetX() { return Left + TranslationX; }
        public bool SaveFromParentEnabled { get; set; } = true;
    }

    public partial class ContextThemeWrapper : Android.Content.ContextWrapper
    {
        public ContextThemeWrapper(Context baseContext, int themeResId) : base(baseContext) { ThemeResId = themeResId; }
        public int ThemeResId { get; }
    }
}

namespace Android.App
{
    public partial class ActionBar : Java.Lang.Object
    {
        public new partial class LayoutParams : Android.Views.ViewGroup.MarginLayoutParams { public LayoutParams(int w, int h) : base(w, h) { } }
    }
}
