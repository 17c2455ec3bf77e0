// Stand-in for the SDKs around Android: Firebase (analytics records events; job dispatcher keeps the
// scheduled jobs for the device's job command), HockeyApp metrics (records events), Google Play
// services location (the device's location setting), the Universal Image Loader (blank bitmaps),
// and the framework's keyguard (with the system screen confirming the device lock) and network callbacks.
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
            return Secure ? new Intent(ConfirmDeviceCredentialActivity.Action) : null;
        }
    }

    /// <summary>The system's screen asking for the device's lock: the device's `unlock` answers OK, Back cancels.</summary>
    public class ConfirmDeviceCredentialActivity : Activity
    {
        public const string Action = "android.app.action.CONFIRM_DEVICE_CREDENTIAL";
        public void Unlock() { SetResult(Result.Ok); Finish(); }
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
        public Android.Graphics.Bitmap LoadImageSync(string uri, Assist.ImageSize size, DisplayImageOptions options) { return new Android.Graphics.Bitmap { Width = size.Width, Height = size.Height }; }
        public bool SlowNetwork { get; private set; }
        public void HandleSlowNetwork(bool handle) { SlowNetwork = handle; }
        /// <summary>Loads on a worker and tells the listener on the UI thread.</summary>
        public void LoadImage(string uri, DisplayImageOptions options, Listener.IImageLoadingListener listener)
        {
            listener?.OnLoadingStarted(uri, null);
            Android.OS.Looper.StartWork(() => { var b = LoadImageSync(uri, options); Android.OS.Looper.MainLooper.Post(() => listener?.OnLoadingComplete(uri, null, b)); });
        }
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
            /// <summary>The device's default SMS app; the app itself unless the device says otherwise.</summary>
            public static string DefaultSmsPackage { get; set; }
            public static string GetDefaultSmsPackage(Context context) { return DefaultSmsPackage ?? context.PackageName; }
        }
    }
}

namespace Android.Locations
{
    public partial class Location : Java.Lang.Object
    {
        public Location(string provider) { Provider = provider; }
        public string Provider { get; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public float Accuracy { get; set; }
        public long Time { get; set; }
    }
}

namespace Android.Gms.Location
{
    /// <summary>Fused location: the last location and updates are the device's location setting (null: no fix).</summary>
    public partial class FusedLocationProviderClient : Java.Lang.Object
    {
        /// <summary>Where the device is; null when it has no fix.</summary>
        public static Android.Locations.Location DeviceLocation { get; set; }
        readonly List<LocationCallbackBase> callbacks = new List<LocationCallbackBase>();
        public System.Threading.Tasks.Task<Android.Locations.Location> GetLastLocationAsync() { return System.Threading.Tasks.Task.FromResult(DeviceLocation); }
        /// <summary>Each request delivers the device's location to the callback on the UI thread.</summary>
        public System.Threading.Tasks.Task RequestLocationUpdatesAsync(LocationRequest request, LocationCallbackBase callback) { RequestLocationUpdates(request, callback, null); return System.Threading.Tasks.Task.CompletedTask; }
        public void RequestLocationUpdates(LocationRequest request, LocationCallbackBase callback, Android.OS.Looper looper)
        {
            lock (callbacks) callbacks.Add(callback);
            Android.OS.Looper.MainLooper.Post(() =>
            {
                lock (callbacks) if (!callbacks.Contains(callback)) return;
                var here = DeviceLocation;
                callback.OnLocationAvailability(new LocationAvailability(here != null));
                callback.OnLocationResult(here == null ? null : new LocationResult(new List<Android.Locations.Location> { here }));
            });
        }
        public System.Threading.Tasks.Task RemoveLocationUpdatesAsync(LocationCallbackBase callback) { RemoveLocationUpdates(callback); return System.Threading.Tasks.Task.CompletedTask; }
        public void RemoveLocationUpdates(LocationCallbackBase callback) { lock (callbacks) callbacks.Remove(callback); }
    }
    public static partial class LocationServices
    {
        public static FusedLocationProviderClient GetFusedLocationProviderClient(Context context) { return new FusedLocationProviderClient(); }
    }
    public abstract partial class LocationCallbackBase : Java.Lang.Object
    {
        public virtual void OnLocationAvailability(LocationAvailability locationAvailability) { }
        public virtual void OnLocationResult(LocationResult result) { }
    }
    public partial class LocationCallback : LocationCallbackBase { }
    public partial class LocationAvailability : Java.Lang.Object
    {
        public LocationAvailability(bool available) { IsLocationAvailable = available; }
        public bool IsLocationAvailable { get; }
    }
    public partial class LocationResult : Java.Lang.Object
    {
        public LocationResult(IList<Android.Locations.Location> locations) { Locations = locations; }
        public IList<Android.Locations.Location> Locations { get; }
        public Android.Locations.Location LastLocation { get { return Locations.Count == 0 ? null : Locations[Locations.Count - 1]; } }
    }
}

namespace Android.Provider
{
    public static partial class Settings
    {
        /// <summary>The device's secure settings; a missing one throws, as on Android.</summary>
        public static partial class Secure
        {
            public const string LocationMode = "location_mode", AndroidId = "android_id";
            public static readonly Dictionary<string, string> Values = new Dictionary<string, string> { { LocationMode, "3" }, { AndroidId, "0000000000000000" } };
            public static int GetInt(ContentResolver resolver, string name)
            {
                lock (Values) if (Values.TryGetValue(name, out var v) && int.TryParse(v, out var i)) return i;
                throw new SettingNotFoundException(name);
            }
            public static string GetString(ContentResolver resolver, string name) { lock (Values) return Values.TryGetValue(name, out var v) ? v : null; }
        }
        public class SettingNotFoundException : Java.Lang.Exception { public SettingNotFoundException(string name) : base(name) { } }
    }
}

namespace Firebase.Messaging
{
    /// <summary>A push message: its data map.</summary>
    public partial class RemoteMessage : Java.Lang.Object
    {
        public RemoteMessage(IDictionary<string, string> data, string from = null) { Data = data; From = from; }
        public IDictionary<string, string> Data { get; }
        public string From { get; }
        public string MessageId { get; set; }
    }

    /// <summary>The app's push receiver; the device delivers messages through Deliver.</summary>
    public abstract partial class FirebaseMessagingService : Android.App.Service
    {
        public virtual void OnMessageReceived(RemoteMessage message) { }
        public virtual void OnNewToken(string token) { }
        /// <summary>Creates the app's messaging service and hands it the message on a worker, as Firebase does.</summary>
        public static void Deliver(Type serviceType, RemoteMessage message)
        {
            Android.OS.Looper.StartWork(() => { var s = (FirebaseMessagingService)Activator.CreateInstance(serviceType); s.OnCreate(); s.OnMessageReceived(message); });
        }
    }
}

namespace Firebase.Iid
{
    /// <summary>The device's push token; setting a new one tells the app's token service.</summary>
    public partial class FirebaseInstanceId : Java.Lang.Object
    {
        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();
        public string Token { get; set; }
        public string Id { get; } = Guid.NewGuid().ToString("N").Substring(0, 11);
        public void DeleteInstanceId() { Token = null; }
    }
    public abstract partial class FirebaseInstanceIdService : Android.App.Service
    {
        public virtual void OnTokenRefresh() { }
    }
}

namespace Com.Nostra13.Universalimageloader.Core.Assist
{
    public partial class ImageSize : Java.Lang.Object { public ImageSize(int width, int height) { Width = width; Height = height; } public int Width { get; } public int Height { get; } }
}

namespace Com.Nostra13.Universalimageloader.Core.Listener
{
    public partial interface IImageLoadingListener
    {
        void OnLoadingStarted(string imageUri, Android.Views.View view);
        void OnLoadingComplete(string imageUri, Android.Views.View view, Android.Graphics.Bitmap loadedImage);
    }
    public partial class SimpleImageLoadingListener : Java.Lang.Object, IImageLoadingListener
    {
        public virtual void OnLoadingStarted(string imageUri, Android.Views.View view) { }
        public virtual void OnLoadingComplete(string imageUri, Android.Views.View view, Android.Graphics.Bitmap loadedImage) { }
    }
}
