// Stand-in for the SDKs around Android: Firebase (analytics records events; job dispatcher keeps the
// scheduled jobs for the device's job command), HockeyApp metrics (records events), Google Play
// services location (the device's location setting), the Universal Image Loader (blank bitmaps),
// and the framework's keyguard and network callbacks.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;

namespace Firebase.Analytics
{
    public partial class FirebaseAnalytics : Java.Lang.Object
    {
        static readonly FirebaseAnalytics instance = new FirebaseAnalytics();
        public static readonly List<(string name, Bundle values)> Events = new List<(string, Bundle)>();
        public static FirebaseAnalytics GetInstance(Context context) { return instance; }
        public void SetAnalyticsCollectionEnabled(bool enabled) { }
        public void SetMinimumSessionDuration(long ms) { }
        public void SetUserId(string id) { UserId = id; }
        public string UserId { get; private set; }
        public readonly Dictionary<string, string> UserProperties = new Dictionary<string, string>();
        public void SetUserProperty(string name, string value) { UserProperties[name] = value; }
        public void LogEvent(string name, Bundle values) { lock (Events) Events.Add((name, values)); }
    }
}

namespace HockeyApp
{
    public static partial class MetricsManager
    {
        public static readonly List<(string name, IDictionary<string, string> properties)> Events = new List<(string, IDictionary<string, string>)>();
        public static void TrackEvent(string name) { TrackEvent(name, null, null); }
        public static void TrackEvent(string name, IDictionary<string, string> properties, IDictionary<string, double> measurements)
        {
            lock (Events) Events.Add((name, properties));
        }
    }
}

namespace Firebase.JobDispatcher
{
    public partial interface IJobParameters { string Tag { get; } }
    public partial interface IDriver { }
    public partial class GooglePlayDriver : Java.Lang.Object, IDriver { public GooglePlayDriver(Context context) { } }

    /// <summary>A job service the dispatcher starts; the device's job command runs the scheduled ones.</summary>
    public abstract partial class JobService : Android.App.Service
    {
        public abstract bool OnStartJob(IJobParameters jobParameters);
        public abstract bool OnStopJob(IJobParameters jobParameters);
        public void JobFinished(IJobParameters job, bool needsReschedule) { }
    }

    public partial class Job : Java.Lang.Object, IJobParameters
    {
        public string Tag { get; internal set; }
        public Type Service { get; internal set; }
        public bool Recurring { get; internal set; }
        public bool ReplaceCurrent { get; internal set; }
        public JobTrigger Trigger { get; internal set; }
        public partial class Builder : Java.Lang.Object
        {
            readonly Job job = new Job();
            public Builder SetService<T>(string tag) where T : JobService { job.Service = typeof(T); job.Tag = tag; return this; }
            public Builder SetRecurring(bool b) { job.Recurring = b; return this; }
            public Builder SetReplaceCurrent(bool b) { job.ReplaceCurrent = b; return this; }
            public Builder SetTrigger(JobTrigger t) { job.Trigger = t; return this; }
            public Builder SetLifetime(int lifetime) { return this; }
            public Builder SetConstraints(params int[] constraints) { return this; }
            public Builder SetRetryStrategy(RetryStrategy r) { return this; }
            public Job Build() { return job; }
        }
    }
    public partial class JobTrigger : Java.Lang.Object { public int WindowStart { get; internal set; } public int WindowEnd { get; internal set; } }
    public static partial class Trigger
    {
        public static readonly JobTrigger Now = new JobTrigger();
        public static JobTrigger ExecutionWindow(int windowStart, int windowEnd) { return new JobTrigger { WindowStart = windowStart, WindowEnd = windowEnd }; }
    }
    public static partial class Lifetime { public const int UntilNextBoot = 1, Forever = 2; }
    public static partial class Constraint { public const int OnAnyNetwork = 2, OnUnmeteredNetwork = 1, DeviceCharging = 4; }
    public partial class RetryStrategy : Java.Lang.Object { }

    public partial class FirebaseJobDispatcher : Java.Lang.Object
    {
        /// <summary>The scheduled jobs by tag.</summary>
        public static readonly Dictionary<string, Job> Scheduled = new Dictionary<string, Job>();
        public FirebaseJobDispatcher(IDriver driver) { }
        public Job.Builder NewJobBuilder() { return new Job.Builder(); }
        public int Schedule(Job job)
        {
            lock (Scheduled) { if (!job.ReplaceCurrent && Scheduled.ContainsKey(job.Tag)) return ScheduleResultSuccess; Scheduled[job.Tag] = job; }
            return ScheduleResultSuccess;
        }
        public void MustSchedule(Job job) { Schedule(job); }
        public int Cancel(string tag) { lock (Scheduled) Scheduled.Remove(tag); return 0; }
        public int CancelAll() { lock (Scheduled) Scheduled.Clear(); return 0; }
        public const int ScheduleResultSuccess = 0;
    }

    public static partial class FirebaseJobDispatcherExtensions
    {
        public static FirebaseJobDispatcher CreateJobDispatcher(this Context context) { return new FirebaseJobDispatcher(new GooglePlayDriver(context)); }
    }
}

namespace Android.App
{
    public abstract partial class Service : ContextWrapper
    {
        protected Service() { }
        public virtual void OnCreate() { }
        public virtual void OnDestroy() { }
        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId) { return StartCommandResult.NotSticky; }
        public virtual IBinder OnBind(Intent intent) { return null; }
        public void StopSelf() { }
    }
    public enum StartCommandResult { NotSticky = 2, Sticky = 1, RedeliverIntent = 3 }
    [Flags] public enum StartCommandFlags { Redelivery = 1, Retry = 2 }
    public partial interface IBinder { }

    /// <summary>The device's lock: secure when the device says so.</summary>
    public partial class KeyguardManager : Java.Lang.Object
    {
        public static bool Secure { get; set; }
        public bool IsKeyguardSecure { get { return Secure; } }
        public bool IsDeviceSecure { get { return Secure; } }
        public Intent CreateConfirmDeviceCredentialIntent(string title, string description)
        {
            return Secure ? new Intent("android.app.action.CONFIRM_DEVICE_CREDENTIAL") : null;
        }
    }
}

namespace Android.Net
{
    public partial class ConnectivityManager
    {
        public const string ExtraNoConnectivity = "noConnectivity";
        public static readonly List<NetworkCallback> Callbacks = new List<NetworkCallback>();
        public void RegisterNetworkCallback(NetworkRequest request, NetworkCallback callback) { lock (Callbacks) Callbacks.Add(callback); }
        public void UnregisterNetworkCallback(NetworkCallback callback) { lock (Callbacks) Callbacks.Remove(callback); }
        /// <summary>Turns the device's network off or on and tells the registered callbacks.</summary>
        public static void SetOnline(bool online)
        {
            Online = online;
            NetworkCallback[] all;
            lock (Callbacks) all = Callbacks.ToArray();
            foreach (var c in all) { if (online) c.OnAvailable(new Network()); else c.OnLost(new Network()); }
        }
        public partial class NetworkCallback : Java.Lang.Object
        {
            public virtual void OnAvailable(Network network) { }
            public virtual void OnLost(Network network) { }
        }
    }
    public partial class Network : Java.Lang.Object { }
    public partial class NetworkRequest : Java.Lang.Object
    {
        public partial class Builder : Java.Lang.Object
        {
            public Builder AddCapability(NetCapability c) { return this; }
            public Builder AddTransportType(TransportType t) { return this; }
            public NetworkRequest Build() { return new NetworkRequest(); }
        }
    }
    public enum NetCapability { Internet = 12 }
    public enum TransportType { Cellular = 0, Wifi = 1 }
}

namespace Android.Gms.Location
{
    public partial class LocationRequest : Java.Lang.Object
    {
        public static LocationRequest Create() { return new LocationRequest(); }
        public int Priority { get; private set; }
        public long Interval { get; private set; }
        public LocationRequest SetPriority(int p) { Priority = p; return this; }
        public LocationRequest SetInterval(long ms) { Interval = ms; return this; }
        public LocationRequest SetFastestInterval(long ms) { return this; }
        public LocationRequest SetNumUpdates(int n) { return this; }
        public const int PriorityHighAccuracy = 100, PriorityBalancedPowerAccuracy = 102, PriorityLowPower = 104;
    }
}

namespace Com.Nostra13.Universalimageloader.Core
{
    /// <summary>The image loader: every image it loads is a blank bitmap.</summary>
    public partial class ImageLoader : Java.Lang.Object
    {
        public static ImageLoader Instance { get; } = new ImageLoader();
        public bool IsInited { get; private set; }
        public void Init(ImageLoaderConfiguration configuration) { IsInited = true; }
        public void DisplayImage(string uri, Android.Widget.ImageView view) { view?.SetImageBitmap(new Android.Graphics.Bitmap()); }
        public void DisplayImage(string uri, Android.Widget.ImageView view, DisplayImageOptions options) { DisplayImage(uri, view); }
        public Android.Graphics.Bitmap LoadImageSync(string uri) { return new Android.Graphics.Bitmap(); }
        public Android.Graphics.Bitmap LoadImageSync(string uri, DisplayImageOptions options) { return new Android.Graphics.Bitmap(); }
    }
    public partial class ImageLoaderConfiguration : Java.Lang.Object
    {
        public partial class Builder : Java.Lang.Object
        {
            public Builder(Context context) { }
            public ImageLoaderConfiguration Build() { return new ImageLoaderConfiguration(); }
        }
    }
    public partial class DisplayImageOptions : Java.Lang.Object
    {
        public partial class Builder : Java.Lang.Object
        {
            public Builder ShowImageOnLoading(int res) { return this; }
            public Builder ShowImageForEmptyUri(int res) { return this; }
            public Builder ShowImageOnFail(int res) { return this; }
            public Builder CacheInMemory(bool b) { return this; }
            public Builder CacheOnDisk(bool b) { return this; }
            public Builder ConsiderExifParams(bool b) { return this; }
            public DisplayImageOptions Build() { return new DisplayImageOptions(); }
        }
    }
}

namespace Android.Provider
{
    public static partial class Telephony
    {
        public static partial class Sms
        {
            public static partial class Intents
            {
                public const string SmsReceivedAction = "android.provider.Telephony.SMS_RECEIVED";
            }
        }
    }
}
