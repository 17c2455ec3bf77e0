// Stand-in for Mono.Android's Android.OS: one UI thread with a message queue (Looper, Handler),
// AsyncTask on worker threads, Bundle as a typed map, Build and Environment read off the device.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS
{
    public partial class Looper : Java.Lang.Object
    {
        static Looper main;
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        readonly List<(DateTime due, Action action)> delayed = new List<(DateTime, Action)>();
        readonly Timer timer;
        Thread thread;
        static int working;
        static readonly object gate = new object();

        /// <summary>The last exception an action on the UI thread threw; the device prints it.</summary>
        public static Exception LastError { get; set; }

        Looper() { timer = new Timer(_ => MoveDue(), null, 20, 20); }

        public static Looper MainLooper
        {
            get { lock (gate) { if (main == null) { main = new Looper(); main.Start(); } return main; } }
        }

        public static Looper MyLooper() { return IsUiThread ? MainLooper : null; }

        public static bool IsUiThread { get { return main != null && Thread.CurrentThread == main.thread; } }

        void Start()
        {
            thread = new Thread(() =>
            {
                foreach (var action in queue.GetConsumingEnumerable())
                {
                    try { action(); }
                    catch (Exception e) { LastError = e; Console.Error.WriteLine("[ui] " + e); }
                    finally { Interlocked.Decrement(ref pending); }
                }
            }) { IsBackground = true, Name = "main" };
            thread.Start();
        }

        int pending;

        public void Post(Action action)
        {
            Interlocked.Increment(ref pending);
            queue.Add(action);
        }

        public void PostDelayed(Action action, long ms)
        {
            if (ms <= 0) { Post(action); return; }
            lock (delayed) delayed.Add((DateTime.UtcNow.AddMilliseconds(ms), action));
        }

        public void RemoveAll() { lock (delayed) delayed.Clear(); }

        void MoveDue()
        {
            List<Action> due = new List<Action>();
            lock (delayed)
            {
                var now = DateTime.UtcNow;
                for (int i = 0; i < delayed.Count; i++)
                    if (delayed[i].due <= now) { due.Add(delayed[i].action); delayed.RemoveAt(i--); }
            }
            foreach (var a in due) Post(a);
        }

        /// <summary>Runs the action on the UI thread and waits for it.</summary>
        public void Invoke(Action action)
        {
            if (IsUiThread) { action(); return; }
            var done = new ManualResetEventSlim();
            Exception error = null;
            Post(() => { try { action(); } catch (Exception e) { error = e; } finally { done.Set(); } });
            done.Wait();
            if (error != null) throw new AggregateException(error);
        }

        /// <summary>Runs work off the UI thread, counted so that the device can wait for it.</summary>
        public static void StartWork(Action action)
        {
            Interlocked.Increment(ref working);
            ThreadPool.QueueUserWorkItem(_ =>
            {
                try { action(); }
                catch (Exception e) { Console.Error.WriteLine("[worker] " + e); }
                finally { Interlocked.Decrement(ref working); }
            });
        }

        /// <summary>True when the queue is empty, no background work runs and no delayed message is due
        /// within <paramref name="horizonMs"/>.</summary>
        public bool IsIdle(int horizonMs)
        {
            if (Volatile.Read(ref pending) > 0 || Volatile.Read(ref working) > 0) return false;
            // Work the app started on .NET's own thread pool (Task.Run and the like) counts too.
            ThreadPool.GetAvailableThreads(out int available, out _);
            ThreadPool.GetMaxThreads(out int max, out _);
            if (max - available > 0 || ThreadPool.PendingWorkItemCount > 0) return false;
            lock (delayed)
                foreach (var d in delayed)
                    if (d.due <= DateTime.UtcNow.AddMilliseconds(horizonMs)) return false;
            return true;
        }

        public bool WaitIdle(int timeoutMs = 60000, int horizonMs = 0)
        {
            var end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            int quiet = 0;
            while (DateTime.UtcNow < end)
            {
                if (IsIdle(horizonMs)) { if (++quiet >= 3) return true; }
                else quiet = 0;
                Thread.Sleep(15);
            }
            return false;
        }
    }

    public partial class Handler : Java.Lang.Object
    {
        public Handler() { }
        public Handler(Looper looper) { }
        public Handler(Action<Message> handle) { this.handle = handle; }
        readonly Action<Message> handle;
        readonly List<Action> posted = new List<Action>();
        public bool Post(Action action) { return PostDelayed(action, 0); }
        public bool Post(Java.Lang.IRunnable r) { return Post(r.Run); }
        public bool PostDelayed(Action action, long delayMillis)
        {
            Action once = null;
            once = () => { lock (posted) { if (!posted.Remove(once)) return; } action(); };
            lock (posted) posted.Add(once);
            Looper.MainLooper.PostDelayed(once, delayMillis);
            return true;
        }
        public bool PostDelayed(Java.Lang.IRunnable r, long delayMillis) { return PostDelayed(r.Run, delayMillis); }
        public void RemoveCallbacksAndMessages(Java.Lang.Object token) { lock (posted) posted.Clear(); }
        public void RemoveCallbacks(Java.Lang.IRunnable r) { lock (posted) posted.Clear(); }
        public bool SendMessage(Message msg) { Looper.MainLooper.Post(() => HandleMessage(msg)); return true; }
        public virtual void HandleMessage(Message msg) { handle?.Invoke(msg); }
    }

    public partial class Message : Java.Lang.Object
    {
        public int What { get; set; }
        public Java.Lang.Object Obj { get; set; }
    }

    public enum AsyncTaskStatus { Pending, Running, Finished }

    /// <summary>OnPreExecute and OnPostExecute run on the UI thread, DoInBackground on a worker.</summary>
    public abstract partial class AsyncTask : Java.Lang.Object
    {
        public static readonly Java.Util.Concurrent.IExecutor ThreadPoolExecutor = new Java.Util.Concurrent.PoolExecutor();
        public static readonly Java.Util.Concurrent.IExecutor SerialExecutor = new Java.Util.Concurrent.PoolExecutor();

        protected AsyncTask() { }
        protected AsyncTask(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) { }

        public AsyncTaskStatus GetStatus() { return Status; }
        public AsyncTaskStatus Status { get; private set; }
        public bool IsCancelled { get; private set; }

        protected virtual void OnPreExecute() { }
        protected abstract Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params);
        protected virtual void OnPostExecute(Java.Lang.Object result) { }
        protected virtual void OnProgressUpdate(params Java.Lang.Object[] values) { }
        protected virtual void OnCancelled() { }

        protected void PublishProgress(params Java.Lang.Object[] values)
        {
            Looper.MainLooper.Post(() => OnProgressUpdate(values));
        }

        public bool Cancel(bool mayInterruptIfRunning) { IsCancelled = true; return true; }

        public AsyncTask Execute(params Java.Lang.Object[] @params) { return ExecuteOnExecutor(SerialExecutor, @params); }

        public AsyncTask ExecuteOnExecutor(Java.Util.Concurrent.IExecutor exec, params Java.Lang.Object[] @params)
        {
            if (Status != AsyncTaskStatus.Pending) throw new InvalidOperationException("Cannot execute task: the task is already running or finished.");
            Status = AsyncTaskStatus.Running;
            OnPreExecute();
            Looper.StartWork(() =>
            {
                Java.Lang.Object result = null;
                try { result = DoInBackground(@params); }
                catch (Exception e) { Console.Error.WriteLine("[task] " + GetType().Name + ": " + e); }
                Looper.MainLooper.Post(() =>
                {
                    Status = AsyncTaskStatus.Finished;
                    if (IsCancelled) OnCancelled(); else OnPostExecute(result);
                });
            });
            return this;
        }
    }

    /// <summary>A typed map, as Android's Bundle.</summary>
    public partial class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> map = new Dictionary<string, object>();
        public Bundle() { }
        public Bundle(Bundle other) { foreach (var kv in other.map) map[kv.Key] = kv.Value; }
        public bool ContainsKey(string key) { return map.ContainsKey(key); }
        public void Remove(string key) { map.Remove(key); }
        public ICollection<string> KeySet() { return map.Keys; }
        public bool IsEmpty { get { return map.Count == 0; } }
        public object Get(string key) { return map.TryGetValue(key, out var v) ? v : null; }
        public void PutString(string key, string value) { map[key] = value; }
        public void PutInt(string key, int value) { map[key] = value; }
        public void PutLong(string key, long value) { map[key] = value; }
        public void PutBoolean(string key, bool value) { map[key] = value; }
        public void PutDouble(string key, double value) { map[key] = value; }
        public void PutStringArrayList(string key, IList<string> value) { map[key] = value; }
        public void PutBundle(string key, Bundle value) { map[key] = value; }
        public void PutAll(Bundle other) { foreach (var kv in other.map) map[kv.Key] = kv.Value; }
        public string GetString(string key) { return Get(key) as string; }
        public string GetString(string key, string defaultValue) { return Get(key) as string ?? defaultValue; }
        public int GetInt(string key) { return GetInt(key, 0); }
        public int GetInt(string key, int defaultValue) { return Get(key) is int i ? i : defaultValue; }
        public long GetLong(string key) { return GetLong(key, 0L); }
        public long GetLong(string key, long defaultValue) { var v = Get(key); return v is long l ? l : v is int i ? i : defaultValue; }
        public bool GetBoolean(string key) { return GetBoolean(key, false); }
        public bool GetBoolean(string key, bool defaultValue) { return Get(key) is bool b ? b : defaultValue; }
        public double GetDouble(string key) { return Get(key) is double d ? d : 0; }
        public IList<string> GetStringArrayList(string key) { return Get(key) as IList<string>; }
        public Bundle GetBundle(string key) { return Get(key) as Bundle; }
        public override string ToString()
        {
            var parts = new List<string>();
            foreach (var kv in map) parts.Add(kv.Key + "=" + kv.Value);
            return "Bundle[" + string.Join(", ", parts) + "]";
        }
    }

    public enum BuildVersionCodes { Base = 1, Kitkat = 19, Lollipop = 21, LollipopMr1 = 22, M = 23, N = 24, NMr1 = 25, O = 26, OMr1 = 27, P = 28, Q = 29 }

    public static partial class Build
    {
        public static string Manufacturer { get { return "Device"; } }
        public static string Model { get { return "StandIn"; } }
        public static string Brand { get { return "standin"; } }
        public static partial class VERSION
        {
            public static BuildVersionCodes SdkInt { get { return BuildVersionCodes.O; } }
            public static string Release { get { return "8.0"; } }
        }
    }

    /// <summary>External storage is a folder under the device's data folder.</summary>
    public static partial class Environment
    {
        public static Java.IO.File ExternalStorageDirectory
        {
            get
            {
                var path = System.IO.Path.Combine(StandIn.DeviceState.DataDir, "sdcard");
                System.IO.Directory.CreateDirectory(path);
                return new Java.IO.File(path);
            }
        }
        public static string ExternalStorageState { get { return MediaMounted; } }
        public const string MediaMounted = "mounted";
        public static string DirectoryDownloads = "Download";
        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
        {
            var path = System.IO.Path.Combine(ExternalStorageDirectory.AbsolutePath, type);
            System.IO.Directory.CreateDirectory(path);
            return new Java.IO.File(path);
        }
    }
}

namespace Java.Util.Concurrent
{
    public interface IExecutor { void Execute(Java.Lang.IRunnable command); }
    public class PoolExecutor : Java.Lang.Object, IExecutor
    {
        public void Execute(Java.Lang.IRunnable command) { Android.OS.Looper.StartWork(command.Run); }
    }
}
