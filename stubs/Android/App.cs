// Stand-in for Mono.Android's Android.App: Application, Activity with Android's lifecycle order,
// dialogs and notifications recorded for the device, the manifest attributes.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public string Name { get; set; }
        public bool Exported { get; set; }
        public bool NoHistory { get; set; }
        public bool ExcludeFromRecents { get; set; }
        public string TaskAffinity { get; set; }
        public string ParentActivity { get; set; }
        public Android.Content.PM.LaunchMode LaunchMode { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
        public Android.Views.SoftInput WindowSoftInputMode { get; set; }
        public bool AlwaysRetainTaskState { get; set; }
        public bool HardwareAccelerated { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly)]
    public sealed class ApplicationAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool AllowBackup { get; set; }
        public bool Debuggable { get; set; }
        public bool LargeHeap { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public string Name { get; set; }
        public bool Exported { get; set; }
        public string Permission { get; set; }
        public bool Enabled { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class MetaDataAttribute : Attribute
    {
        public MetaDataAttribute(string name) { Name = name; }
        public string Name { get; }
        public string Resource { get; set; }
        public string Value { get; set; }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class UsesPermissionAttribute : Attribute
    {
        public UsesPermissionAttribute(string name) { Name = name; }
        public string Name { get; }
    }

    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

    public partial class Application : ContextWrapper
    {
        public Application() { }
        public Application(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public static Context Context { get { return StandIn.DeviceState.Application; } }
        public virtual void OnCreate() { }
        public virtual void OnTerminate() { }
        readonly List<IActivityLifecycleCallbacks> callbacks = new List<IActivityLifecycleCallbacks>();
        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks c) { callbacks.Add(c); }
        public void UnregisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks c) { callbacks.Remove(c); }

        public partial interface IActivityLifecycleCallbacks
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);
            void OnActivityDestroyed(Activity activity);
            void OnActivityPaused(Activity activity);
            void OnActivityResumed(Activity activity);
            void OnActivitySaveInstanceState(Activity activity, Bundle outState);
            void OnActivityStarted(Activity activity);
            void OnActivityStopped(Activity activity);
        }
    }

    public partial class Activity : ContextWrapper
    {
        public Activity() { }
        protected Activity(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }

        public Intent Intent { get; set; }
        public bool IsFinishing { get; internal set; }
        public bool IsDestroyed { get; internal set; }
        public bool IsResumed { get; internal set; }
        public Window Window { get; } = new Window();
        public View ContentView { get; private set; }
        public Activity Parent { get { return null; } }
        public string Title { get; set; }
        public virtual LayoutInflater LayoutInflater { get { return new LayoutInflater(this); } }
        public virtual View CurrentFocus { get { return StandIn.ViewTree.FindFocused(ContentView); } }
        public virtual Application Application { get { return StandIn.DeviceState.Application; } }
        public override Context ApplicationContext { get { return StandIn.DeviceState.Application ?? (Context)this; } }
        internal int RequestCode = -1;
        internal Activity Caller;
        internal Result ResultCode = Result.Canceled;
        internal Intent ResultData;

        public virtual void SetContentView(int layoutResId) { SetContentView(LayoutInflater.Inflate(layoutResId, null)); }
        public virtual void SetContentView(View view) { ContentView = view; }
        public virtual void SetContentView(View view, ViewGroup.LayoutParams p) { ContentView = view; }
        public View FindViewById(int id) { return ContentView?.FindViewById(id); }
        public T FindViewById<T>(int id) where T : View { return ContentView?.FindViewById<T>(id); }

        public void SetTitle(int resId) { Title = Resources.GetString(resId); }
        public virtual void RunOnUiThread(Action action) { Looper.MainLooper.Post(action); }
        public void RunOnUiThread(Java.Lang.IRunnable r) { RunOnUiThread(r.Run); }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPostResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnSaveInstanceState(Bundle outState) { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public virtual void OnBackPressed() { Finish(); }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults) { }
        public virtual bool OnCreateOptionsMenu(IMenu menu) { return false; }
        public virtual bool OnOptionsItemSelected(IMenuItem item) { return false; }
        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e) { return false; }
        public virtual void OnWindowFocusChanged(bool hasFocus) { }
        public virtual MenuInflater MenuInflater { get { return new MenuInflater(this); } }
        /// <summary>The options menu as the activity (and its fragments) built it last.</summary>
        public StandIn.Menu OptionsMenu { get; } = new StandIn.Menu();
        public void InvalidateOptionsMenu() { Looper.MainLooper.Post(RebuildOptionsMenu); }
        internal virtual void RebuildOptionsMenu()
        {
            if (IsDestroyed) return;
            OptionsMenu.Clear();
            OnCreateOptionsMenu(OptionsMenu);
        }

        // Lifecycle entry points the device calls, in Android's order.
        internal void PerformCreate(Bundle state) { OnCreate(state); }
        internal void PerformStart() { OnStart(); }
        internal void PerformResume() { bool first = !resumedOnce; resumedOnce = true; OnResume(); OnPostResume(); IsResumed = true; if (first) RebuildOptionsMenu(); }
        bool resumedOnce;
        internal void PerformPause() { IsResumed = false; OnPause(); }
        internal void PerformStop() { OnStop(); }
        internal void PerformRestart() { OnRestart(); }
        internal void PerformDestroy() { IsDestroyed = true; OnDestroy(); }
        internal void PerformNewIntent(Intent intent) { OnNewIntent(intent); }
        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) { OnActivityResult(requestCode, resultCode, data); }
        internal bool PerformCreateOptionsMenu(IMenu menu) { return OnCreateOptionsMenu(menu); }
        internal bool PerformOptionsItemSelected(IMenuItem item) { return OnOptionsItemSelected(item); }

        public virtual void Finish() { StandIn.DeviceState.Finish(this); }
        public void FinishAffinity() { StandIn.DeviceState.FinishAll(); }
        public void SetResult(Result resultCode) { ResultCode = resultCode; }
        public void SetResult(Result resultCode, Intent data) { ResultCode = resultCode; ResultData = data; }
        public virtual void StartActivityForResult(Intent intent, int requestCode) { StandIn.DeviceState.StartActivity(this, intent, requestCode); }
        public virtual void StartActivityForResult(Type type, int requestCode) { StartActivityForResult(new Intent(this, type), requestCode); }
        public void OverridePendingTransition(int enterAnim, int exitAnim) { }
        public bool MoveTaskToBack(bool nonRoot) { return true; }
        public void RequestPermissions(string[] permissions, int requestCode) { }
        public bool ShouldShowRequestPermissionRationale(string permission) { return false; }
    }

    /// <summary>A dialog; shown dialogs are recorded so the device prints them.</summary>
    public partial class Dialog : Java.Lang.Object, IDialogInterface
    {
        public Dialog(Context context) { Context = context; }
        public Dialog(Context context, int themeResId) { Context = context; }
        public Context Context { get; }
        public Window Window { get; } = new Window();
        public bool IsShowing { get; private set; }
        public bool Cancelable { get; private set; } = true;
        public View ContentView { get; private set; }
        public string Title { get; set; }
        public event EventHandler DismissEvent;
        public event EventHandler CancelEvent;
        public event EventHandler ShowEvent;
        public virtual void SetContentView(int layoutResId) { SetContentView(new LayoutInflater(Context).Inflate(layoutResId, null)); }
        public virtual void SetContentView(View view) { ContentView = view; }
        public void SetTitle(string title) { Title = title; }
        public void SetCancelable(bool flag) { Cancelable = flag; }
        public void SetCanceledOnTouchOutside(bool flag) { }
        public bool RequestWindowFeature(int featureId) { return true; }
        public View FindViewById(int id) { return ContentView?.FindViewById(id); }
        public T FindViewById<T>(int id) where T : View { return ContentView?.FindViewById<T>(id); }
        public virtual void Show()
        {
            if (IsShowing) return;
            if (!created) { created = true; OnCreate(null); }
            IsShowing = true;
            StandIn.DeviceState.Dialogs.Add(this);
            ShowEvent?.Invoke(this, EventArgs.Empty);
        }
        public virtual void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            StandIn.DeviceState.Dialogs.Remove(this);
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }
        bool created;
        /// <summary>Runs once, on the first Show, as on Android.</summary>
        protected virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual void Cancel() { CancelEvent?.Invoke(this, EventArgs.Empty); Dismiss(); }
        public void Hide() { Dismiss(); }
        /// <summary>Back on a dialog cancels it when it is cancelable.</summary>
        public virtual void OnBackPressed() { if (Cancelable) Cancel(); }
    }

    public partial interface IDialogInterface { void Dismiss(); void Cancel(); }

    public partial class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }
}

namespace Android.Views
{
    public partial class Window : Java.Lang.Object
    {
        public void SetLayout(int width, int height) { }
        public void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable d) { }
        public void SetBackgroundDrawableResource(int id) { }
        public void SetSoftInputMode(SoftInput mode) { }
        public void AddFlags(WindowManagerFlags flags) { }
        public void ClearFlags(WindowManagerFlags flags) { }
        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) { }
        public void SetStatusBarColor(Android.Graphics.Color color) { }
        public void SetGravity(GravityFlags gravity) { }
        public void RequestFeature(WindowFeatures f) { }
        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();
        public View DecorView { get; } = new View(null);
    }

    public partial class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(-1, -1) { }
        public int WindowAnimations { get; set; }
        public GravityFlags Gravity { get; set; }
        public float DimAmount { get; set; }
    }

    [Flags] public enum WindowManagerFlags { Fullscreen = 1024, KeepScreenOn = 128, DrawsSystemBarBackgrounds = unchecked((int)0x80000000), TranslucentStatus = 67108864, DimBehind = 2, LayoutNoLimits = 512 }
    [Flags] public enum SoftInput { AdjustResize = 16, AdjustPan = 32, StateHidden = 2, StateAlwaysHidden = 3, StateVisible = 4, AdjustNothing = 48, StateAlwaysVisible = 5 }
    public enum WindowFeatures { NoTitle = 1, ActionBar = 8 }
}

namespace Android.App
{
    /// <summary>A dialog with a spinner and a message; its content is built when it is first shown.</summary>
    public partial class ProgressDialog : Dialog
    {
        public ProgressDialog(Context context) : base(context) { }
        public ProgressDialog(Context context, int theme) : base(context, theme) { }
        string message;
        Android.Widget.TextView messageView;
        public bool Indeterminate { get; set; } = true;
        public int Max { get; set; } = 100;
        public int Progress { get; set; }
        public void SetMessage(string text) { message = text; if (messageView != null) messageView.Text = text; }
        public void SetMessage(Java.Lang.ICharSequence text) { SetMessage(text?.ToString()); }
        public void SetProgressStyle(ProgressDialogStyle style) { }
        protected override void OnCreate(Bundle savedInstanceState)
        {
            var layout = new Android.Widget.LinearLayout(Context);
            layout.AddView(new Android.Widget.ProgressBar(Context) { Indeterminate = Indeterminate });
            layout.AddView(messageView = new Android.Widget.TextView(Context) { Text = message });
            SetContentView(layout);
        }
        public static ProgressDialog Show(Context context, string title, string message, bool indeterminate = true, bool cancelable = false)
        {
            var d = new ProgressDialog(context) { Indeterminate = indeterminate };
            d.SetTitle(title); d.SetMessage(message); d.SetCancelable(cancelable); d.Show();
            return d;
        }
    }
    public enum ProgressDialogStyle { Spinner = 0, Horizontal = 1 }

    public partial class ActivityManager : Java.Lang.Object { }
}

namespace Android.Appwidget
{
    /// <summary>A home-screen widget's receiver: APPWIDGET_UPDATE/ENABLED/DISABLED go to OnUpdate/OnEnabled/OnDisabled.</summary>
    public partial class AppWidgetProvider : BroadcastReceiver
    {
        public const string ActionAppwidgetUpdate = "android.appwidget.action.APPWIDGET_UPDATE";
        public override void OnReceive(Context context, Intent intent)
        {
            switch (intent.Action)
            {
                case ActionAppwidgetUpdate: OnUpdate(context, AppWidgetManager.GetInstance(context), AppWidgetManager.Ids(intent)); break;
                case "android.appwidget.action.APPWIDGET_ENABLED": OnEnabled(context); break;
                case "android.appwidget.action.APPWIDGET_DISABLED": OnDisabled(context); break;
            }
        }
        public virtual void OnUpdate(Context context, AppWidgetManager appWidgetManager, int[] appWidgetIds) { }
        public virtual void OnEnabled(Context context) { }
        public virtual void OnDisabled(Context context) { }
    }

    /// <summary>The device's home-screen widgets: the views each widget id was last given.</summary>
    public partial class AppWidgetManager : Java.Lang.Object
    {
        public const string ExtraAppwidgetIds = "appWidgetIds";
        static readonly AppWidgetManager instance = new AppWidgetManager();
        public readonly Dictionary<int, Android.Widget.RemoteViews> Widgets = new Dictionary<int, Android.Widget.RemoteViews>();
        public static AppWidgetManager GetInstance(Context context) { return instance; }
        internal static int[] Ids(Intent intent) { return intent.Extras?.Get(ExtraAppwidgetIds) as int[] ?? new int[0]; }
        public void UpdateAppWidget(int appWidgetId, Android.Widget.RemoteViews views) { lock (Widgets) Widgets[appWidgetId] = views; }
        public void UpdateAppWidget(int[] appWidgetIds, Android.Widget.RemoteViews views) { foreach (var id in appWidgetIds) UpdateAppWidget(id, views); }
        public void UpdateAppWidget(ComponentName provider, Android.Widget.RemoteViews views) { lock (Widgets) foreach (var id in new List<int>(Widgets.Keys)) Widgets[id] = views; }
        public int[] GetAppWidgetIds(ComponentName provider) { lock (Widgets) return new List<int>(Widgets.Keys).ToArray(); }
    }
}
