// Stand-in for Mono.Android's system services and small APIs: package manager, input method,
// animations, notifications (recorded for the device), connectivity, telephony, web view.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;

namespace Android.Content.PM
{
    public enum Permission { Granted = 0, Denied = -1 }
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1, Sensor = 4 }
    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }
    [Flags] public enum ConfigChanges { Orientation = 128, ScreenSize = 1024, Keyboard = 16, KeyboardHidden = 32, Locale = 4, UiMode = 512 }
    [Flags] public enum PackageInfoFlags { Activities = 1, MetaData = 128, Signatures = 64 }

    public partial class PackageManager : Java.Lang.Object
    {
        public static readonly PackageManager Instance = new PackageManager();
        public const string FeatureTelephony = "android.hardware.telephony";
        /// <summary>The packages installed besides the app; the device can add some.</summary>
        public static readonly HashSet<string> Installed = new HashSet<string>();
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) { return GetPackageInfo(packageName, (int)flags); }
        public PackageInfo GetPackageInfo(string packageName, int flags)
        {
            lock (Installed) if (packageName != StandIn.DeviceState.PackageName && !Installed.Contains(packageName)) throw new NameNotFoundException(packageName);
            return new PackageInfo();
        }
        public partial class NameNotFoundException : Java.Lang.Exception { public NameNotFoundException(string name) : base(name) { } }
        public bool HasSystemFeature(string name) { return true; }
        public Intent GetLaunchIntentForPackage(string package) { return null; }
        public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags) { return new List<ResolveInfo>(); }
        public ResolveInfo ResolveActivity(Intent intent, PackageInfoFlags flags) { return StandIn.DeviceState.Resolve(intent) == null && intent.Data == null && intent.Action != Intent.ActionGetContent ? null : new ResolveInfo(); }
    }
    public partial class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; set; } = "1.0";
        public int VersionCode { get; set; } = 1;
        public long FirstInstallTime { get; set; }
    }
    public partial class ResolveInfo : Java.Lang.Object { }
}

namespace Android.Views.InputMethods
{
    public enum ImeAction { None = 1, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6, Previous = 7, Unspecified = 0 }
    [Flags] public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }
    [Flags] public enum ShowFlags { Implicit = 1, Forced = 2 }
    [Flags] public enum ShowSoftInputFlags { None = 0, Implicit = 1, Forced = 2 }

    /// <summary>The keyboard: shown or hidden, as the device prints it.</summary>
    public partial class InputMethodManager : Java.Lang.Object
    {
        public static bool KeyboardShown { get; private set; }
        public bool HideSoftInputFromWindow(IBinder token, HideSoftInputFlags flags) { KeyboardShown = false; return true; }
        public bool ShowSoftInput(View view, ShowFlags flags) { KeyboardShown = true; return true; }
        public bool ShowSoftInput(View view, ShowSoftInputFlags flags) { KeyboardShown = true; return true; }
        public void ToggleSoftInput(ShowFlags show, HideSoftInputFlags hide) { KeyboardShown = !KeyboardShown; }
        public bool IsActive { get { return KeyboardShown; } }
    }
    public partial interface IBinder { }
}

namespace Android.Views
{
    public partial class View : Android.Views.InputMethods.IBinder
    {
        public Android.Views.InputMethods.IBinder WindowToken { get { return this; } }
        public Android.Views.InputMethods.IBinder ApplicationWindowToken { get { return this; } }
    }
}

namespace Android.Views.Animations
{
    public partial class Animation : Java.Lang.Object
    {
        public long Duration { get; set; }
        public bool FillAfter { get; set; }
        public int RepeatCount { get; set; }
        public int StartOffset { get; set; }
        public event EventHandler<AnimationStartEventArgs> AnimationStart;
        public event EventHandler<AnimationEndEventArgs> AnimationEnd;
        public event EventHandler<AnimationRepeatEventArgs> AnimationRepeat;
        public void SetAnimationListener(IAnimationListener l) { AnimationStart += (s, e) => l.OnAnimationStart(this); AnimationEnd += (s, e) => l.OnAnimationEnd(this); }
        public void SetInterpolator(IInterpolator i) { }
        public void Cancel() { }
        public void Reset() { }
        /// <summary>Animations finish at once on the device.</summary>
        internal void RunNow() { AnimationStart?.Invoke(this, new AnimationStartEventArgs()); AnimationEnd?.Invoke(this, new AnimationEndEventArgs()); }
        public partial interface IAnimationListener { void OnAnimationEnd(Animation a); void OnAnimationRepeat(Animation a); void OnAnimationStart(Animation a); }
        public partial class AnimationStartEventArgs : EventArgs { }
        public partial class AnimationEndEventArgs : EventArgs { }
        public partial class AnimationRepeatEventArgs : EventArgs { }
    }
    public partial interface IInterpolator { }
    public partial class AlphaAnimation : Animation { public AlphaAnimation(float from, float to) { } }
    public partial class TranslateAnimation : Animation { public TranslateAnimation(float fx, float tx, float fy, float ty) { } }
    public partial class ScaleAnimation : Animation { public ScaleAnimation(float fx, float tx, float fy, float ty) { } }
    public partial class RotateAnimation : Animation { public RotateAnimation(float f, float t, Dimension pxType, float px, Dimension pyType, float py) { } }
    public enum Dimension { Absolute = 0, RelativeToSelf = 1, RelativeToParent = 2 }
    public partial class AnimationSet : Animation { public AnimationSet(bool share) { } public void AddAnimation(Animation a) { } }
    public partial class AccelerateDecelerateInterpolator : Java.Lang.Object, IInterpolator { }
    public partial class AccelerateInterpolator : Java.Lang.Object, IInterpolator { }
    public partial class DecelerateInterpolator : Java.Lang.Object, IInterpolator { }
    public partial class LinearInterpolator : Java.Lang.Object, IInterpolator { }
    public partial class OvershootInterpolator : Java.Lang.Object, IInterpolator { }
    public static partial class AnimationUtils
    {
        public static Animation LoadAnimation(Context context, int id) { return new Animation(); }
    }
}

namespace Android.App
{
    /// <summary>A posted notification as the device prints it: title, text, and the intent a tap sends.</summary>
    public partial class Notification : Java.Lang.Object
    {
        public int Id { get; set; }
        public string Tag { get; set; }
        public string ContentTitle { get; set; }
        public string ContentText { get; set; }
        public string BigText { get; set; }
        public string ChannelId { get; set; }
        public bool HasPicture { get; set; }
        public PendingIntent ContentIntent { get; set; }
        public List<(string title, PendingIntent intent)> Actions { get; } = new List<(string, PendingIntent)>();
        public NotificationFlags Flags { get; set; }
        public const string CategoryMessage = "msg";
    }
    [Flags] public enum NotificationFlags { AutoCancel = 16, OngoingEvent = 2, ShowLights = 1 }
    public enum NotificationImportance { Default = 3, High = 4, Low = 2, Max = 5, Min = 1, None = 0 }
    public enum NotificationPriority { Default = 0, High = 1, Low = -1, Max = 2, Min = -2 }
    public enum NotificationDefaults { All = -1, Sound = 1, Vibrate = 2, Lights = 4 }

    public partial class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance) { Id = id; Name = name; }
        public string Id { get; }
        public string Name { get; }
        public string Description { get; set; }
        public void EnableLights(bool b) { } public void EnableVibration(bool b) { } public void SetShowBadge(bool b) { }
        public Android.Graphics.Color LightColor { get; set; }
        public void SetSound(Android.Net.Uri uri, Java.Lang.Object attrs) { }
    }

    public partial class NotificationManager : Java.Lang.Object
    {
        public void Notify(int id, Notification n) { Notify(null, id, n); }
        public void Notify(string tag, int id, Notification n)
        {
            n.Id = id; n.Tag = tag;
            lock (StandIn.DeviceState.Notifications)
            {
                StandIn.DeviceState.Notifications.RemoveAll(x => x.Id == id && x.Tag == tag);
                StandIn.DeviceState.Notifications.Add(n);
            }
        }
        public void Cancel(int id) { lock (StandIn.DeviceState.Notifications) StandIn.DeviceState.Notifications.RemoveAll(x => x.Id == id); }
        public void Cancel(string tag, int id) { lock (StandIn.DeviceState.Notifications) StandIn.DeviceState.Notifications.RemoveAll(x => x.Id == id && x.Tag == tag); }
        public void CancelAll() { lock (StandIn.DeviceState.Notifications) StandIn.DeviceState.Notifications.Clear(); }
        public void CreateNotificationChannel(NotificationChannel c) { }
        public Android.Service.Notification.StatusBarNotification[] GetActiveNotifications() { return new Android.Service.Notification.StatusBarNotification[0]; }
    }

    [Flags] public enum PendingIntentFlags { UpdateCurrent = 134217728, OneShot = 1073741824, CancelCurrent = 268435456, NoCreate = 536870912, Immutable = 67108864 }

    /// <summary>An intent to send later: to an activity, a broadcast or a service.</summary>
    public partial class PendingIntent : Java.Lang.Object
    {
        public Intent Intent { get; private set; }
        public string Kind { get; private set; }
        Context context;
        public static PendingIntent GetActivity(Context c, int requestCode, Intent intent, PendingIntentFlags flags) { return new PendingIntent { context = c, Intent = intent, Kind = "activity" }; }
        public static PendingIntent GetBroadcast(Context c, int requestCode, Intent intent, PendingIntentFlags flags) { return new PendingIntent { context = c, Intent = intent, Kind = "broadcast" }; }
        public static PendingIntent GetService(Context c, int requestCode, Intent intent, PendingIntentFlags flags) { return new PendingIntent { context = c, Intent = intent, Kind = "service" }; }
        public void Send()
        {
            if (Kind == "activity") StandIn.DeviceState.StartActivity(context, Intent, -1);
            else if (Kind == "broadcast") context.SendBroadcast(Intent);
        }
    }
}

namespace Android.Service.Notification
{
    public partial class StatusBarNotification : Java.Lang.Object { public int Id { get; set; } }
}

namespace Android.Net
{
    public partial class ConnectivityManager : Java.Lang.Object
    {
        public const string ConnectivityAction = "android.net.conn.CONNECTIVITY_CHANGE";
        /// <summary>The device's network switch; the device's net command turns it off and on.</summary>
        public static bool Online { get; set; } = true;
        public NetworkInfo ActiveNetworkInfo { get { return Online ? new NetworkInfo() : null; } }
        public NetworkInfo GetNetworkInfo(ConnectivityType type) { return Online ? new NetworkInfo() : null; }
    }
    public partial class NetworkInfo : Java.Lang.Object
    {
        public bool IsConnected { get { return ConnectivityManager.Online; } }
        public bool IsConnectedOrConnecting { get { return ConnectivityManager.Online; } }
        public bool IsAvailable { get { return ConnectivityManager.Online; } }
        public ConnectivityType Type { get { return ConnectivityType.Wifi; } }
        public NetworkInfo.State GetState() { return ConnectivityManager.Online ? State.Connected : State.Disconnected; }
        public enum State { Connected, Connecting, Disconnected, Disconnecting, Suspended, Unknown }
    }
    public enum ConnectivityType { Mobile = 0, Wifi = 1 }
}

namespace Android.Telephony
{
    public partial class TelephonyManager : Java.Lang.Object
    {
        public string Line1Number { get; set; } = "";
        public string NetworkCountryIso { get { return "in"; } }
        public string SimCountryIso { get { return "in"; } }
        public string DeviceId { get { return "000000000000000"; } }
        public string NetworkOperatorName { get { return "StandIn"; } }
    }
}

namespace Android.Webkit
{
    /// <summary>A web view keeps what it was asked to show: a URL or HTML data.</summary>
    public partial class WebView : Android.Widget.FrameLayout
    {
        public WebView(Context c) : base(c) { } public WebView(Context c, Android.Util.IAttributeSet a) : base(c) { }
        public string Url { get; private set; }
        public string Data { get; private set; }
        public WebSettings Settings { get; } = new WebSettings();
        public WebViewClient Client { get; private set; }
        public void SetWebViewClient(WebViewClient c) { Client = c; }
        public void SetWebChromeClient(WebChromeClient c) { }
        public void LoadUrl(string url)
        {
            Url = url;
            // An app asset is read from the app's embedded Assets; a missing one fails as it would show Android's error page.
            const string asset = "file:///android_asset/";
            if (url != null && url.StartsWith(asset)) using (var r = new System.IO.StreamReader(StandIn.Values.OpenAsset(url.Substring(asset.Length)))) Data = r.ReadToEnd();
            LoadImages();
            Client?.OnPageFinished(this, url);
        }
        public void LoadData(string data, string mime, string encoding) { Data = data; Url = "data:"; LoadImages(); Client?.OnPageFinished(this, Url); }
        public void LoadDataWithBaseURL(string baseUrl, string data, string mime, string encoding, string history) { Data = data; Url = baseUrl ?? "about:blank"; LoadImages(); Client?.OnPageFinished(this, Url); }
        /// <summary>The page's images as loaded: a file: image shows if its file was there at load time.</summary>
        public List<KeyValuePair<string, bool>> Images { get; } = new List<KeyValuePair<string, bool>>();
        void LoadImages()
        {
            Images.Clear();
            foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(Data ?? "", "<img[^>]*?src=[\"']([^\"']*)", System.Text.RegularExpressions.RegexOptions.IgnoreCase))
            {
                var src = m.Groups[1].Value;
                bool shown = !src.StartsWith("file:", StringComparison.OrdinalIgnoreCase) || System.IO.File.Exists("/" + System.Uri.UnescapeDataString(src.Substring(5)).TrimStart('/'));
                Images.Add(new KeyValuePair<string, bool>(src, shown));
            }
        }
        /// <summary>The page's text as a reader sees it: no head, styles, scripts or tags.</summary>
        public string Text { get { return PlainText(Data); } }
        public static string PlainText(string html)
        {
            html = System.Text.RegularExpressions.Regex.Replace(html ?? "", "<(head|style|script)[^>]*>.*?</\\1>", " ", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
            html = System.Text.RegularExpressions.Regex.Replace(html, "<[^>]*>", " ");
            return System.Text.RegularExpressions.Regex.Replace(System.Net.WebUtility.HtmlDecode(html), "\\s+", " ").Trim();
        }
        public void AddJavascriptInterface(Java.Lang.Object o, string name) { }
        public void EvaluateJavascript(string script, IValueCallback cb) { }
        public void ClearCache(bool b) { } public void ClearHistory() { } public void StopLoading() { } public void Reload() { LoadImages(); Client?.OnPageFinished(this, Url); }
        public bool CanGoBack() { return false; } public void GoBack() { }
        public void SetInitialScale(int s) { }
        public void SetDownloadListener(IDownloadListener l) { }
        public int ContentHeight { get { return 100; } }
        public float Scale { get { return 1f; } }
    }
    public partial interface IValueCallback { }
    public partial interface IDownloadListener { }
    public partial class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; } public bool DomStorageEnabled { get; set; } public bool LoadWithOverviewMode { get; set; }
        public bool UseWideViewPort { get; set; } public bool BuiltInZoomControls { get; set; } public bool DisplayZoomControls { get; set; }
        public bool AllowFileAccess { get; set; } public bool LoadsImagesAutomatically { get; set; } public int DefaultFontSize { get; set; }
        public int TextZoom { get; set; } public bool AllowContentAccess { get; set; } public bool JavaScriptCanOpenWindowsAutomatically { get; set; }
        public void SetSupportZoom(bool b) { } public void SetLayoutAlgorithm(LayoutAlgorithm a) { } public void SetSupportMultipleWindows(bool b) { }
        public CacheModes CacheMode { get; set; } public MixedContentHandling MixedContentMode { get; set; }
        public enum LayoutAlgorithm { Normal, SingleColumn, NarrowColumns, TextAutosizing }
    }
    public enum CacheModes { Default = -1, NoCache = 2, CacheElseNetwork = 1 }
    public enum MixedContentHandling { AlwaysAllow = 0, NeverAllow = 1, CompatibilityMode = 2 }
    public partial class WebViewClient : Java.Lang.Object
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) { return false; }
        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) { return ShouldOverrideUrlLoading(view, request.Url.ToString()); }
        public virtual void OnPageStarted(WebView view, string url, Android.Graphics.Bitmap favicon) { }
        public virtual void OnPageFinished(WebView view, string url) { }
        public virtual void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl) { }
        public virtual void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error) { }
    }
    public enum ClientError { Unknown = -1, HostLookup = -2, Connect = -6, Timeout = -8 }
    public partial interface IWebResourceRequest { Android.Net.Uri Url { get; } }
    public partial class WebResourceError : Java.Lang.Object { }
    public partial class WebChromeClient : Java.Lang.Object { public virtual void OnProgressChanged(WebView view, int newProgress) { } }
    public partial class CookieManager : Java.Lang.Object { public static CookieManager Instance { get; } = new CookieManager(); public void RemoveAllCookie() { } public void SetAcceptCookie(bool b) { } }
    public static partial class URLUtil { public static bool IsValidUrl(string url) { return System.Uri.TryCreate(url, UriKind.Absolute, out _); } }
    public partial class MimeTypeMap : Java.Lang.Object
    {
        public static MimeTypeMap Singleton { get; } = new MimeTypeMap();
        public static string GetFileExtensionFromUrl(string url) { var e = System.IO.Path.GetExtension(url ?? ""); return e.Length > 0 ? e.Substring(1) : ""; }
        public string GetMimeTypeFromExtension(string ext) { return StandIn.Mime.Of(ext); }
        public string GetExtensionFromMimeType(string mime) { return StandIn.Mime.ExtensionOf(mime); }
    }
}

namespace StandIn
{
    public static class Mime
    {
        static readonly Dictionary<string, string> map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "pdf", "application/pdf" }, { "txt", "text/plain" }, { "html", "text/html" }, { "htm", "text/html" }, { "jpg", "image/jpeg" },
            { "jpeg", "image/jpeg" }, { "png", "image/png" }, { "gif", "image/gif" }, { "doc", "application/msword" },
            { "docx", "application/vnd.openxmlformats-officedocument.wordprocessingml.document" }, { "xls", "application/vnd.ms-excel" },
            { "xlsx", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet" }, { "zip", "application/zip" }, { "mp3", "audio/mpeg" },
            { "mp4", "video/mp4" }, { "csv", "text/csv" }, { "vcf", "text/x-vcard" }
        };
        public static string Of(string ext) { return ext != null && map.TryGetValue(ext, out var m) ? m : null; }
        public static string ExtensionOf(string mime) { foreach (var kv in map) if (kv.Value == mime) return kv.Key; return null; }
    }
}

namespace Android.Support.V4.App
{
    /// <summary>Builds the Notification the notification manager records: title, text, styles, actions.</summary>
    public static partial class NotificationCompat
    {
        public const int PriorityDefault = 0, PriorityHigh = 1, PriorityLow = -1, PriorityMax = 2, PriorityMin = -2;
        public const string CategoryMessage = "msg";
        public partial class Builder : Java.Lang.Object
        {
            readonly Android.App.Notification n = new Android.App.Notification();
            public Builder(Context context) { }
            public Builder(Context context, string channelId) { n.ChannelId = channelId; }
            public int SmallIcon { get; private set; }
            public int Priority { get; private set; }
            public Android.Net.Uri Sound { get; private set; }
            public (int max, int progress, bool indeterminate) Progress { get; private set; }
            public Builder SetContentTitle(string title) { n.ContentTitle = title; return this; }
            public Builder SetContentTitle(Java.Lang.ICharSequence title) { return SetContentTitle(title?.ToString()); }
            public Builder SetContentText(string text) { n.ContentText = text; return this; }
            public Builder SetContentText(Java.Lang.ICharSequence text) { return SetContentText(text?.ToString()); }
            public Builder SetContentIntent(Android.App.PendingIntent intent) { n.ContentIntent = intent; return this; }
            public Builder SetAutoCancel(bool b) { n.Flags = b ? n.Flags | Android.App.NotificationFlags.AutoCancel : n.Flags & ~Android.App.NotificationFlags.AutoCancel; return this; }
            public Builder SetOngoing(bool b) { n.Flags = b ? n.Flags | Android.App.NotificationFlags.OngoingEvent : n.Flags & ~Android.App.NotificationFlags.OngoingEvent; return this; }
            public Builder SetSmallIcon(int icon) { SmallIcon = icon; return this; }
            public Builder SetSmallIcon(int icon, int level) { SmallIcon = icon; return this; }
            public Builder SetLargeIcon(Android.Graphics.Bitmap icon) { return this; }
            public Builder SetSound(Android.Net.Uri sound) { Sound = sound; return this; }
            public Builder SetPriority(int priority) { Priority = priority; return this; }
            public Builder SetProgress(int max, int progress, bool indeterminate) { Progress = (max, progress, indeterminate); return this; }
            public Builder SetChannelId(string id) { n.ChannelId = id; return this; }
            public Builder SetColor(int argb) { return this; }
            public Builder SetVibrate(long[] pattern) { return this; }
            public Builder SetDefaults(int defaults) { return this; }
            public Builder SetCategory(string category) { return this; }
            public Builder SetStyle(Style style) { style?.Apply(n); return this; }
            public Builder AddAction(int icon, string title, Android.App.PendingIntent intent) { n.Actions.Add((title, intent)); return this; }
            public Builder AddAction(int icon, Java.Lang.ICharSequence title, Android.App.PendingIntent intent) { return AddAction(icon, title?.ToString(), intent); }
            public Android.App.Notification Build() { return n; }
        }
        public abstract partial class Style : Java.Lang.Object
        {
            protected string BigTitle, Summary;
            internal virtual void Apply(Android.App.Notification n) { if (BigTitle != null) n.ContentTitle = BigTitle; }
        }
        public partial class BigTextStyle : Style
        {
            string text;
            public BigTextStyle BigText(string t) { text = t; return this; }
            public BigTextStyle BigText(Java.Lang.ICharSequence t) { return BigText(t?.ToString()); }
            public BigTextStyle SetBigContentTitle(string t) { BigTitle = t; return this; }
            public BigTextStyle SetSummaryText(string t) { Summary = t; return this; }
            internal override void Apply(Android.App.Notification n) { n.BigText = text; }
        }
        public partial class InboxStyle : Style
        {
            readonly List<string> lines = new List<string>();
            public InboxStyle AddLine(string line) { lines.Add(line); return this; }
            public InboxStyle AddLine(Java.Lang.ICharSequence line) { return AddLine(line?.ToString()); }
            public InboxStyle SetBigContentTitle(string t) { BigTitle = t; return this; }
            public InboxStyle SetSummaryText(string t) { Summary = t; return this; }
            internal override void Apply(Android.App.Notification n) { n.BigText = string.Join("\n", lines); }
        }
        public partial class BigPictureStyle : Style
        {
            public BigPictureStyle BigPicture(Android.Graphics.Bitmap b) { return this; }
            public BigPictureStyle SetBigContentTitle(string t) { BigTitle = t; return this; }
            public BigPictureStyle SetSummaryText(string t) { Summary = t; return this; }
            internal override void Apply(Android.App.Notification n) { n.HasPicture = true; }
        }
    }
}

namespace Android.Media
{
    public enum RingtoneType { Ringtone = 1, Notification = 2, Alarm = 4, All = 7 }
    public static partial class RingtoneManager
    {
        public static Android.Net.Uri GetDefaultUri(RingtoneType type) { return Android.Net.Uri.Parse("content://settings/system/" + type.ToString().ToLowerInvariant() + "_sound"); }
    }
}

namespace Android
{
    /// <summary>The framework's own resources (android.R).</summary>
    public static partial class Resource
    {
        public static partial class Drawable
        {
            public const int IcMenuSend = 0x0108004a, IcMenuCloseClearCancel = 0x01080038;
        }
    }
}

namespace Android.Webkit
{
    public partial class SslErrorHandler : Java.Lang.Object
    {
        public bool Proceeded { get; private set; }
        public bool Cancelled { get; private set; }
        public void Proceed() { Proceeded = true; }
        public void Cancel() { Cancelled = true; }
    }
    public partial class WebViewClient
    {
        public virtual void OnReceivedSslError(WebView view, SslErrorHandler handler, Android.Net.Http.SslError error) { handler.Cancel(); }
    }
}

namespace Android.Net.Http
{
    public partial class SslError : Java.Lang.Object
    {
        public SslError(int error, string url) { PrimaryError = error; Url = url; }
        public int PrimaryError { get; }
        public string Url { get; }
    }
}
