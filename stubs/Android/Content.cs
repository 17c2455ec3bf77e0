// Stand-in for Mono.Android's Android.Content: Context (files, preferences, resources, services,
// broadcasts and activity starts go to the device state), Intent, IntentFilter, BroadcastReceiver.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace Android.Content
{
    public enum FileCreationMode { Private = 0, Append = 32768, WorldReadable = 1, WorldWriteable = 2, MultiProcess = 4 }

    public abstract partial class Context : Java.Lang.Object
    {
        public const string NotificationService = "notification";
        public const string ConnectivityService = "connectivity";
        public const string TelephonyService = "phone";
        public const string InputMethodService = "input_method";
        public const string LayoutInflaterService = "layout_inflater";
        public const string KeyguardService = "keyguard";
        public const string AlarmService = "alarm";
        public const string LocationService = "location";
        public const string ClipboardService = "clipboard";
        public const string DownloadService = "download";
        public const string VibratorService = "vibrator";
        public const string JobSchedulerService = "jobscheduler";
        public const string UsageStatsService = "usagestats";
        public const string ActivityService = "activity";
        public const string WindowService = "window";

        protected Context() { }
        protected Context(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }

        public virtual Context ApplicationContext { get { return StandIn.DeviceState.Application ?? this; } }
        public virtual string PackageName { get { return StandIn.DeviceState.PackageName; } }
        public virtual Res.Resources Resources { get { return Res.Resources.Instance; } }
        public virtual PM.PackageManager PackageManager { get { return PM.PackageManager.Instance; } }
        public virtual Res.AssetManager Assets { get { return Res.AssetManager.Instance; } }
        public virtual ContentResolver ContentResolver { get { return ContentResolver.Instance; } }
        public virtual Java.IO.File FilesDir { get { return Dir("files"); } }
        public virtual Java.IO.File CacheDir { get { return Dir("cache"); } }
        public virtual Java.IO.File GetExternalFilesDir(string type)
        {
            var d = Path.Combine(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, "Android", "data", PackageName, "files", type ?? "");
            Directory.CreateDirectory(d);
            return new Java.IO.File(d);
        }
        public virtual Java.IO.File GetDatabasePath(string name) { return new Java.IO.File(Path.Combine(Dir("databases").AbsolutePath, name)); }

        static Java.IO.File Dir(string name)
        {
            var d = Path.Combine(StandIn.DeviceState.DataDir, "data", name);
            Directory.CreateDirectory(d);
            return new Java.IO.File(d);
        }

        public string GetString(int resId) { return Resources.GetString(resId); }
        public string GetString(int resId, params Java.Lang.Object[] args) { return string.Format(Resources.GetString(resId), args); }

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) { return SharedPreferences.Open(name); }

        public virtual void StartActivity(Intent intent) { StandIn.DeviceState.StartActivity(this, intent, -1); }
        public virtual void StartActivity(Type type) { StartActivity(new Intent(this, type)); }
        public virtual void SendBroadcast(Intent intent) { StandIn.DeviceState.SendBroadcast(this, intent); }
        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) { StandIn.DeviceState.RegisterReceiver(this, receiver, filter); return null; }
        public virtual void UnregisterReceiver(BroadcastReceiver receiver) { StandIn.DeviceState.UnregisterReceiver(receiver); }
        public virtual ComponentName StartService(Intent service) { return null; }
        public virtual Java.Lang.Object GetSystemService(string name) { return StandIn.DeviceState.GetSystemService(this, name); }
        public virtual Res.Resources.Theme Theme { get { return new Res.Resources.Theme(); } }
        public virtual int CheckSelfPermission(string permission) { return 0; }
    }

    public partial class ContextWrapper : Context
    {
        public ContextWrapper() { }
        public ContextWrapper(Context baseContext) { BaseContext = baseContext; }
        protected ContextWrapper(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }
        public Context BaseContext { get; protected set; }
    }

    public partial class ComponentName : Java.Lang.Object
    {
        public ComponentName(Context context, Type type) { ClassName = type.FullName; Type = type; }
        public ComponentName(string package, string cls) { ClassName = cls; }
        public string ClassName { get; }
        public Type Type { get; }
    }

    [Flags]
    public enum ActivityFlags
    {
        NoHistory = 0x40000000, SingleTop = 0x20000000, NewTask = 0x10000000, MultipleTask = 0x08000000,
        ClearTop = 0x04000000, ForwardResult = 0x02000000, PreviousIsTop = 0x01000000, ExcludeFromRecents = 0x00800000,
        BroughtToFront = 0x00400000, ResetTaskIfNeeded = 0x00200000, LaunchedFromHistory = 0x00100000,
        ClearWhenTaskReset = 0x00080000, NewDocument = 0x00080000, NoUserAction = 0x00040000, ReorderToFront = 0x00020000,
        NoAnimation = 0x00010000, ClearTask = 0x00008000, TaskOnHome = 0x00004000, GrantReadUriPermission = 1,
        GrantWriteUriPermission = 2, IncludeStoppedPackages = 32
    }

    public partial class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ActionSendMultiple = "android.intent.action.SEND_MULTIPLE";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionCall = "android.intent.action.CALL";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionPick = "android.intent.action.PICK";
        public const string ActionBootCompleted = "android.intent.action.BOOT_COMPLETED";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string CategoryOpenable = "android.intent.category.OPENABLE";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public const string ExtraAllowMultiple = "android.intent.extra.ALLOW_MULTIPLE";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context context, Type type) { Component = new ComponentName(context, type); }
        public Intent(Intent other)
        {
            Action = other.Action; Data = other.Data; Component = other.Component; Flags = other.Flags; Type = other.Type;
            extras = other.extras == null ? null : new Android.OS.Bundle(other.extras);
            categories.AddRange(other.categories);
        }

        Android.OS.Bundle extras;
        readonly List<string> categories = new List<string>();

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string DataString { get { return Data?.ToString(); } }
        public string Type { get; set; }
        public ComponentName Component { get; set; }
        public ActivityFlags Flags { get; set; }
        public Android.OS.Bundle Extras { get { return extras; } }
        public ICollection<string> Categories { get { return categories; } }

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetData(Android.Net.Uri uri) { Data = uri; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetDataAndType(Android.Net.Uri uri, string type) { Data = uri; Type = type; return this; }
        public Intent SetClass(Context context, Type type) { Component = new ComponentName(context, type); return this; }
        public Intent SetComponent(ComponentName c) { Component = c; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public string Package { get; private set; }
        public Intent SetPackage(string package) { Package = package; return this; }
        public Intent SetClassName(string package, string className) { Component = new ComponentName(package, className); return this; }
        public Intent AddCategory(string category) { categories.Add(category); return this; }

        Android.OS.Bundle E { get { return extras ?? (extras = new Android.OS.Bundle()); } }
        public Intent PutExtra(string key, string value) { E.PutString(key, value); return this; }
        public Intent PutExtra(string key, int value) { E.PutInt(key, value); return this; }
        public Intent PutExtra(string key, long value) { E.PutLong(key, value); return this; }
        public Intent PutExtra(string key, bool value) { E.PutBoolean(key, value); return this; }
        public Intent PutExtra(string key, double value) { E.PutDouble(key, value); return this; }
        public Intent PutExtra(string key, string[] value) { E.PutStringArrayList(key, value); return this; }
        public Intent PutExtra(string key, Android.OS.Bundle value) { E.PutBundle(key, value); return this; }
        public Intent PutExtra(string key, Android.OS.IParcelable value) { E.PutParcelable(key, value); return this; }
        public Intent PutExtras(Android.OS.Bundle b) { E.PutAll(b); return this; }
        public Intent PutStringArrayListExtra(string key, IList<string> value) { E.PutStringArrayList(key, value); return this; }
        public Intent PutParcelableArrayListExtra(string key, IList<Android.OS.IParcelable> value) { E.PutParcelable(key, new StandIn.ParcelList(value)); return this; }
        public bool HasExtra(string key) { return extras != null && extras.ContainsKey(key); }
        public void RemoveExtra(string key) { extras?.Remove(key); }
        public string GetStringExtra(string key) { return extras?.GetString(key); }
        public int GetIntExtra(string key, int defaultValue) { return extras == null ? defaultValue : extras.GetInt(key, defaultValue); }
        public long GetLongExtra(string key, long defaultValue) { return extras == null ? defaultValue : extras.GetLong(key, defaultValue); }
        public bool GetBooleanExtra(string key, bool defaultValue) { return extras == null ? defaultValue : extras.GetBoolean(key, defaultValue); }
        public string[] GetStringArrayExtra(string key) { return extras?.GetStringArrayList(key)?.ToArray(); }
        public IList<string> GetStringArrayListExtra(string key) { return extras?.GetStringArrayList(key); }

        public const string ActionChooser = "android.intent.action.CHOOSER";
        /// <summary>The intent a chooser offers and the chooser's title.</summary>
        public Intent ChooserTarget { get; private set; }
        public string ChooserTitle { get; private set; }
        public static Intent CreateChooser(Intent target, string title) { return new Intent(ActionChooser) { ChooserTarget = target, ChooserTitle = title }; }
        public static Intent CreateChooser(Intent target, Java.Lang.ICharSequence title) { return CreateChooser(target, title?.ToString()); }

        public override string ToString()
        {
            return "Intent { " + (Action != null ? "act=" + Action + " " : "") + (Data != null ? "dat=" + Data + " " : "") +
                (Component != null ? "cmp=" + Component.ClassName + " " : "") + (extras != null ? extras.ToString() : "") + "}";
        }
    }

    public partial class IntentFilter : Java.Lang.Object
    {
        readonly List<string> actions = new List<string>();
        public IntentFilter() { }
        public IntentFilter(string action) { actions.Add(action); }
        public void AddAction(string action) { actions.Add(action); }
        public bool HasAction(string action) { return actions.Contains(action); }
        public int Priority { get; set; }
        public IList<string> Actions { get { return actions; } }
    }

    public abstract partial class BroadcastReceiver : Java.Lang.Object
    {
        protected BroadcastReceiver() { }
        protected BroadcastReceiver(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) { }
        public abstract void OnReceive(Context context, Intent intent);
        public void AbortBroadcast() { }
        public PendingResult GoAsync() { return new PendingResult(); }
        public partial class PendingResult : Java.Lang.Object { public void Finish() { } }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; }
        public bool Exported { get; set; }
        public string Label { get; set; }
        public string Name { get; set; }
        public string Permission { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
        public string DataHost { get; set; }
        public string DataPathPrefix { get; set; }
        public string DataPath { get; set; }
        public string DataMimeType { get; set; }
        public string[] DataSchemes { get; set; }
        public string[] DataHosts { get; set; }
        public string[] DataPathPrefixes { get; set; }
        public int Priority { get; set; }
        public bool AutoVerify { get; set; }
        public string Label { get; set; }
        public string Icon { get; set; }
    }

    public partial interface ISharedPreferences
    {
        string GetString(string key, string defValue);
        int GetInt(string key, int defValue);
        long GetLong(string key, long defValue);
        bool GetBoolean(string key, bool defValue);
        float GetFloat(string key, float defValue);
        bool Contains(string key);
        IDictionary<string, object> All { get; }
        ISharedPreferencesEditor Edit();
    }

    public partial interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutLong(string key, long value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutFloat(string key, float value);
        ISharedPreferencesEditor Remove(string key);
        ISharedPreferencesEditor Clear();
        bool Commit();
        void Apply();
    }

    /// <summary>Preferences are kept as one JSON file per name under the device's data folder.</summary>
    public sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences, ISharedPreferencesEditor
    {
        static readonly Dictionary<string, SharedPreferences> open = new Dictionary<string, SharedPreferences>();
        readonly string path;
        Dictionary<string, object> values;

        SharedPreferences(string path)
        {
            this.path = path;
            values = File.Exists(path) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(path)) ?? new Dictionary<string, object>() : new Dictionary<string, object>();
        }

        public static SharedPreferences Open(string name)
        {
            var dir = Path.Combine(StandIn.DeviceState.DataDir, "data", "shared_prefs");
            Directory.CreateDirectory(dir);
            var p = Path.Combine(dir, name + ".json");
            lock (open)
            {
                if (!open.TryGetValue(p, out var prefs)) open[p] = prefs = new SharedPreferences(p);
                return prefs;
            }
        }

        public static void Forget() { lock (open) open.Clear(); }

        object Get(string key) { lock (values) return values.TryGetValue(key, out var v) ? v : null; }
        public string GetString(string key, string defValue) { return Get(key) is string s ? s : defValue; }
        public int GetInt(string key, int defValue) { return Get(key) is long l ? (int)l : Get(key) is int i ? i : defValue; }
        public long GetLong(string key, long defValue) { return Get(key) is long l ? l : Get(key) is int i ? i : defValue; }
        public bool GetBoolean(string key, bool defValue) { return Get(key) is bool b ? b : defValue; }
        public float GetFloat(string key, float defValue) { var v = Get(key); return v is double d ? (float)d : v is float f ? f : defValue; }
        public bool Contains(string key) { lock (values) return values.ContainsKey(key); }
        public IDictionary<string, object> All { get { lock (values) return new Dictionary<string, object>(values); } }
        public ISharedPreferencesEditor Edit() { return this; }
        ISharedPreferencesEditor Put(string key, object value) { lock (values) values[key] = value; return this; }
        public ISharedPreferencesEditor PutString(string key, string value) { return Put(key, value); }
        public ISharedPreferencesEditor PutInt(string key, int value) { return Put(key, (long)value); }
        public ISharedPreferencesEditor PutLong(string key, long value) { return Put(key, value); }
        public ISharedPreferencesEditor PutBoolean(string key, bool value) { return Put(key, value); }
        public ISharedPreferencesEditor PutFloat(string key, float value) { return Put(key, (double)value); }
        public ISharedPreferencesEditor Remove(string key) { lock (values) values.Remove(key); return this; }
        public ISharedPreferencesEditor Clear() { lock (values) values.Clear(); return this; }
        public bool Commit() { lock (values) File.WriteAllText(path, JsonConvert.SerializeObject(values, Formatting.Indented)); return true; }
        public void Apply() { Commit(); }
    }

    public partial class ContentResolver : Java.Lang.Object
    {
        public static readonly ContentResolver Instance = new ContentResolver();
    }

    public partial class ContentValues : Java.Lang.Object
    {
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        public void Put(string key, string value) { Values[key] = value; }
        public void Put(string key, int value) { Values[key] = value; }
        public void Put(string key, long value) { Values[key] = value; }
    }
}

namespace Android.OS
{
    public interface IParcelable { }
    public partial class Bundle
    {
        public void PutParcelable(string key, IParcelable value) { map[key] = value; }
        public IParcelable GetParcelable(string key) { return Get(key) as IParcelable; }
    }
}

namespace Android.Net
{
    /// <summary>A parsed URI; Parse keeps the text and splits scheme, host, path and query.</summary>
    public partial class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        readonly string text;
        Uri(string text) { this.text = text; }
        public static Uri Parse(string text) { return new Uri(text); }
        public static Uri FromFile(Java.IO.File file) { return new Uri("file://" + file.AbsolutePath); }
        public static Uri FromParts(string scheme, string ssp, string fragment) { return new Uri(scheme + ":" + ssp + (fragment != null ? "#" + fragment : "")); }
        // System.Uri refuses schemes Android takes (e.g. "wdmail_main"), so those are read under a stand-in scheme.
        System.Uri Sys { get { if (!System.Uri.TryCreate(text, UriKind.Absolute, out var u) && Scheme != null) System.Uri.TryCreate("standin" + text.Substring(text.IndexOf(':')), UriKind.Absolute, out u); return u; } }
        public string Scheme { get { var i = text.IndexOf(':'); return i > 0 ? text.Substring(0, i) : null; } }
        public string Host { get { return Sys?.Host; } }
        public string Path { get { return Sys != null ? System.Uri.UnescapeDataString(Sys.AbsolutePath) : text; } }
        public string Query { get { var q = Sys?.Query; return string.IsNullOrEmpty(q) ? null : q.Substring(1); } }
        public string LastPathSegment { get { return PathSegments.LastOrDefault(); } }
        public IList<string> PathSegments { get { return Path.Split('/', StringSplitOptions.RemoveEmptyEntries).ToList(); } }
        public string GetQueryParameter(string key)
        {
            var q = Query;
            if (q == null) return null;
            foreach (var part in q.Split('&'))
            {
                var kv = part.Split('=', 2);
                if (System.Uri.UnescapeDataString(kv[0]) == key) return kv.Length > 1 ? System.Uri.UnescapeDataString(kv[1].Replace('+', ' ')) : "";
            }
            return null;
        }
        public override string ToString() { return text; }
        public override bool Equals(object obj) { return obj is Uri u && u.text == text; }
        public override int GetHashCode() { return text.GetHashCode(); }
    }
}

namespace StandIn
{
    public sealed class ParcelList : Java.Lang.Object, Android.OS.IParcelable
    {
        public ParcelList(IList<Android.OS.IParcelable> items) { Items = items; }
        public IList<Android.OS.IParcelable> Items { get; }
    }
}

namespace Android.Content
{
    public partial class ActivityNotFoundException : Java.Lang.Exception { public ActivityNotFoundException(string message) : base(message) { } }
}

namespace Android.Support.V4.Content
{
    public static partial class ContextCompat
    {
        public static int GetColor(Android.Content.Context context, int id) { return context.Resources.GetColor(id).ToArgb(); }
        public static Android.Graphics.Drawables.Drawable GetDrawable(Android.Content.Context context, int id) { return context.Resources.GetDrawable(id); }
    }
}
