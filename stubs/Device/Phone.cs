// The device: starts the app's [Application] and its launcher activity on the stand-in's UI thread,
// carries out typed commands as a user would, and prints the screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using StandIn;

namespace Device
{
    public class Phone
    {
        readonly Assembly app;
        int toastsShown, notificationsShown;

        public Phone(string dataDir)
        {
            Directory.CreateDirectory(dataDir);
            DeviceState.DataDir = Path.GetFullPath(dataDir);
            app = Assembly.Load("Shared.Sydero.Android");
            DeviceState.AppAssembly = app;
            DeviceState.PackageName = ManifestPackage(app);
            DeviceState.SystemServices = Services;
            DeviceState.OpenUrl = Browse;
        }

        static readonly System.Net.Http.HttpClient Web = new System.Net.Http.HttpClient(new System.Net.Http.HttpClientHandler { AllowAutoRedirect = false }) { Timeout = TimeSpan.FromSeconds(30) };

        /// <summary>
        /// The browser: fetches the page and follows redirects; a redirect to a scheme one of the app's
        /// activities filters for (an OAuth redirect) goes to that activity. A page is printed as its
        /// text and its links (absolute, to be opened with `open URL`).
        /// </summary>
        void Browse(string url)
        {
            Browser.Add(url);
            try
            {
                for (int hops = 0; hops < 10; hops++)
                {
                    using var response = Web.GetAsync(url).Result;
                    var location = response.Headers.Location;
                    if ((int)response.StatusCode / 100 == 3 && location != null)
                    {
                        url = (location.IsAbsoluteUri ? location : new System.Uri(new System.Uri(url), location)).OriginalString;
                        Browser.Add("  -> " + url);
                        if (!url.StartsWith("http:") && !url.StartsWith("https:"))
                        {
                            var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)).AddCategory(Intent.CategoryBrowsable);
                            if (DeviceState.Resolve(intent) == null) { Browser.Add("  (no app takes " + url + ")"); return; }
                            DeviceState.StartActivity(DeviceState.Application, intent, -1);
                            return;
                        }
                        continue;
                    }
                    var html = response.Content.ReadAsStringAsync().Result;
                    Browser.Add("  " + (int)response.StatusCode + " " + Android.Webkit.WebView.PlainText(html));
                    int n = 0;
                    foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(html, "<a\\s[^>]*href=\"([^\"]*)\"[^>]*>(.*?)</a>", System.Text.RegularExpressions.RegexOptions.Singleline | System.Text.RegularExpressions.RegexOptions.IgnoreCase))
                        Browser.Add("  link " + (++n) + ": " + Android.Webkit.WebView.PlainText(m.Groups[2].Value) + " " + new System.Uri(new System.Uri(url), System.Net.WebUtility.HtmlDecode(m.Groups[1].Value)).AbsoluteUri);
                    return;
                }
            }
            catch (Exception e) { Browser.Add("  (page not loaded: " + ((e as AggregateException)?.InnerException ?? e).Message + ")"); }
        }

        /// <summary>The package name the app's embedded manifest gives.</summary>
        static string ManifestPackage(Assembly app)
        {
            var name = app.GetManifestResourceNames().First(n => n.EndsWith("AndroidManifest.xml"));
            using var stream = app.GetManifestResourceStream(name);
            return (string)System.Xml.Linq.XDocument.Load(stream).Root.Attribute("package");
        }

        public List<string> Browser { get; } = new List<string>();
        static Android.OS.Looper Ui { get { return Android.OS.Looper.MainLooper; } }

        static Java.Lang.Object Services(Context context, string name)
        {
            switch (name)
            {
                case Context.NotificationService: return new NotificationManager();
                case Context.ConnectivityService: return new Android.Net.ConnectivityManager();
                case Context.TelephonyService: return new Android.Telephony.TelephonyManager();
                case Context.InputMethodService: return new Android.Views.InputMethods.InputMethodManager();
                case Context.LayoutInflaterService: return new LayoutInflater(context);
                case Context.KeyguardService: return new KeyguardManager();
                default: return null;
            }
        }

        /// <summary>Creates the application, calls OnCreate and starts the launcher activity.</summary>
        public string Start()
        {
            var appType = app.GetTypes().First(t => t.GetCustomAttribute<ApplicationAttribute>() != null);
            var launcher = app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Ui.Invoke(() =>
            {
                var application = (Application)Activator.CreateInstance(appType, IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer);
                DeviceState.Application = application;
                application.OnCreate();
                var intent = new Intent(application, launcher).SetAction(Intent.ActionMain).AddCategory(Intent.CategoryLauncher);
                intent.AddFlags(ActivityFlags.NewTask);
                application.StartActivity(intent);
            });
            Wait();
            return Screen();
        }

        public void Wait() { Ui.WaitIdle(60000); }

        /// <summary>Carries out one command line and returns the screen after it.</summary>
        public string Run(string line)
        {
            line = line.Trim();
            if (line.Length == 0) return "";
            var parts = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            string error = null;
            try
            {
                switch (parts[0])
                {
                    case "screen": break;
                    case "wait": break;
                    case "tap": OnUi(() => Tap(parts, false)); break;
                    case "longtap": OnUi(() => Tap(parts, true)); break;
                    case "type": OnUi(() => Type(parts[1], parts.Length > 2 ? parts[2] : "")); break;
                    case "scroll": OnUi(() => Scroll(parts[1], parts.Length > 2 ? parts[2] : "down")); break;
                    case "pull": OnUi(() => Pull(parts[1])); break;
                    case "swipe": OnUi(() => Swipe(parts[1], parts.Length > 2 ? parts[2] : "")); break;
                    case "back": OnUi(Back); break;
                    case "menu": OnUi(() => Menu(parts[1])); break;
                    case "notification": OnUi(() => Notification(int.Parse(parts[1]), parts.Length > 2 ? parts[2] : null)); break;
                    case "open": OnUi(() => Open(line.Substring(5).Trim())); break;
                    case "sms": Sms(parts[1], parts.Length > 2 ? parts[2] : ""); break;
                    case "push": Push(line.Substring(4).Trim()); break;
                    case "token": Token(); break;
                    case "job": Job(); break;
                    case "net": Android.Net.ConnectivityManager.SetOnline(parts[1] == "on"); break;
                    case "broadcast": Broadcast(parts[1], parts.Length > 2 ? parts[2] : ""); break;
                    case "location": Android.Gms.Location.FusedLocationProviderClient.DeviceLocation = parts[1] == "off" ? null
                            : new Android.Locations.Location("fused") { Latitude = double.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture), Longitude = double.Parse(parts[2], System.Globalization.CultureInfo.InvariantCulture), Accuracy = 10, Time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() }; break;
                    case "pick": OnUi(() => DeviceState.Choose(Path.GetFullPath(line.Substring(4).Trim(), DeviceState.DataDir))); break;
                    case "lock": KeyguardManager.Secure = parts[1] == "on"; break;
                    case "unlock": OnUi(Unlock); break;
                    default: error = "unknown command: " + parts[0]; break;
                }
            }
            catch (Exception e) { error = (e is AggregateException a ? a.InnerException : e).Message; }
            Wait();
            return (error != null ? "! " + error + "\n" : "") + Screen();
        }

        static void OnUi(Action a) { Ui.Invoke(a); }

        static View Root
        {
            get
            {
                var dialog = DeviceState.Dialogs.LastOrDefault(d => d.IsShowing && d.ContentView != null);
                return dialog != null ? dialog.ContentView : DeviceState.Top?.ContentView;
            }
        }

        static List<View> Find(string idName)
        {
            var roots = new List<View>();
            var dialog = DeviceState.Dialogs.LastOrDefault(d => d.IsShowing && d.ContentView != null);
            if (dialog != null) roots.Add(dialog.ContentView);
            else if (DeviceState.Top?.ContentView != null) roots.Add(DeviceState.Top.ContentView);
            // A tab, which has no id, is found by its label.
            return roots.SelectMany(ViewTree.All).Where(v => v.IsShown && (ViewTree.IdName(v.Id) == idName || (v is TabView tab && tab.Label == idName))).ToList();
        }

        static void Tap(string[] parts, bool longTap)
        {
            var id = parts[1];
            int n = 1;
            // A tab label of several words ("TRAVEL & TICKETS") is the rest of the line.
            if (parts.Length > 2 && !int.TryParse(parts[2], out n)) { id += " " + parts[2]; n = 1; }
            var alert = DeviceState.Dialogs.LastOrDefault(d => d.IsShowing) as Android.Support.V7.App.AlertDialog;
            if (alert != null && alert.ContentView == null)
            {
                if (id == "positive") { alert.Press(-1); return; }
                if (id == "negative") { alert.Press(-2); return; }
                if (id == "neutral") { alert.Press(-3); return; }
                if (id == "item") { alert.ChooseItem(n - 1); return; }
            }
            if (id == "snackbar" && DeviceState.Snack != null) { DeviceState.Snack.PressAction(); return; }
            var matches = Find(id);
            if (matches.Count < n) throw new InvalidOperationException("no view #" + id + (n > 1 ? " " + n : "") + " on the screen");
            var view = matches[n - 1];
            if (longTap) { for (var v = view; v != null; v = v.Parent as View) if (v.PerformLongClick()) return; return; }
            for (var v = view; v != null; v = v.Parent as View)
                if (v.HasOnClickListeners || v is CompoundButton || v is TabView || (v is Android.Support.V7.Widget.Toolbar bar && bar.HasNavigation)) { v.PerformClick(); return; }
            view.PerformClick();
        }

        /// <summary>Pull-to-refresh on the view with that id: its own or its nearest enclosing SwipeRefreshLayout.</summary>
        static void Type(string id, string text)
        {
            var view = Find(id).OfType<TextView>().FirstOrDefault() ?? throw new InvalidOperationException("no text field #" + id + " on the screen");
            view.RequestFocus();
            view.Text = text;
        }

        static Android.Support.V7.Widget.RecyclerView List(string id)
        {
            return Find(id).OfType<Android.Support.V7.Widget.RecyclerView>().FirstOrDefault() ?? throw new InvalidOperationException("no list #" + id + " on the screen");
        }

        /// <summary>A finger scrolls the list to its end (down) or its top (up).</summary>
        static void Scroll(string id, string direction)
        {
            List(id).Scroll(direction == "up" ? -1 : 1);
        }

        /// <summary>Pull-to-refresh: the finger drags the list to its top and on down; a disabled layout does not refresh.</summary>
        static void Pull(string id)
        {
            // The list itself or the refresh layout around it may be named.
            var view = Find(id).FirstOrDefault() ?? throw new InvalidOperationException("no view #" + id + " on the screen");
            Android.Support.V4.Widget.SwipeRefreshLayout layout = null;
            for (var v = view; v != null && layout == null; v = v.Parent as View) layout = v as Android.Support.V4.Widget.SwipeRefreshLayout;
            if (layout == null) throw new InvalidOperationException("#" + id + " cannot be pulled to refresh");
            foreach (var list in ViewTree.All(layout).OfType<Android.Support.V7.Widget.RecyclerView>().Where(l => l.IsShown)) list.Scroll(-1);
            if (!layout.Enabled) throw new InvalidOperationException("pull-to-refresh #" + id + " is disabled");
            layout.Pull();
        }

        /// <summary>Swipes the N-th row of the list left or right ("swipe ID N left").</summary>
        static void Swipe(string id, string rest)
        {
            var args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int n = args.Length > 0 ? int.Parse(args[0]) : 1;
            int direction = args.Length > 1 && args[1] == "right" ? Android.Support.V7.Widget.Helper.ItemTouchHelper.Right : Android.Support.V7.Widget.Helper.ItemTouchHelper.Left;
            if (!List(id).SwipeRow(n - 1, direction)) throw new InvalidOperationException("row " + n + " of #" + id + " cannot be swiped");
        }

        static void Back()
        {
            if (DeviceState.Chooser != null) { DeviceState.Choose(null); return; }
            var dialog = DeviceState.Dialogs.LastOrDefault(d => d.IsShowing);
            if (dialog != null) { dialog.OnBackPressed(); return; }
            if (DeviceState.OpenMenu != null) { DeviceState.OpenMenu = null; return; }
            var drawer = ViewTree.All(Root).OfType<Android.Support.V4.Widget.DrawerLayout>().FirstOrDefault(d => d.Open);
            if (drawer != null) { drawer.CloseDrawers(); return; }
            DeviceState.Top?.OnBackPressed();
        }

        static void Menu(string id)
        {
            var open = DeviceState.OpenMenu;
            if (open != null)
            {
                var item = ((StandIn.Menu)open.Value.menu).Items.FirstOrDefault(i => ViewTree.IdName(i.ItemId) == id || i.Title == id) ?? throw new InvalidOperationException("no menu item " + id);
                DeviceState.OpenMenu = null;
                open.Value.choose(item);
                return;
            }
            var top = DeviceState.Top ?? throw new InvalidOperationException("no activity");
            var chosen = top.OptionsMenu.Items.FirstOrDefault(i => i.IsVisible && (ViewTree.IdName(i.ItemId) == id || i.Title == id)) ?? throw new InvalidOperationException("no menu item " + id);
            if ((bool)typeof(Activity).GetMethod("PerformOptionsItemSelected", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(top, new object[] { chosen })) return;
            if (top is Android.Support.V4.App.FragmentActivity fa)
                foreach (var f in Fragments(fa.SupportFragmentManager).Where(f => f.HasOptionsMenu && f.IsResumed))
                    if (f.OnOptionsItemSelected(chosen)) return;
        }

        static IEnumerable<Android.Support.V4.App.Fragment> Fragments(Android.Support.V4.App.FragmentManager fm)
        {
            foreach (var f in fm.Fragments)
            {
                yield return f;
                foreach (var c in Fragments(f.ChildFragmentManager)) yield return c;
            }
        }

        static void Notification(int n, string action)
        {
            Notification note;
            lock (DeviceState.Notifications) note = DeviceState.Notifications.ElementAtOrDefault(n - 1);
            if (note == null) throw new InvalidOperationException("no notification " + n);
            if (action != null)
            {
                var button = note.Actions.FirstOrDefault(a => a.title == action);
                if (button.intent == null) throw new InvalidOperationException("notification " + n + " has no action " + action);
                button.intent.Send();
                return;
            }
            if ((note.Flags & NotificationFlags.AutoCancel) != 0) lock (DeviceState.Notifications) DeviceState.Notifications.Remove(note);
            note.ContentIntent?.Send();
        }

        /// <summary>The user enters the device's lock on the system screen the app asked for.</summary>
        static void Unlock()
        {
            var screen = DeviceState.Top as ConfirmDeviceCredentialActivity ?? throw new InvalidOperationException("no screen asks for the device lock");
            screen.Unlock();
        }

        /// <summary>An incoming SMS: stored in the inbox, then broadcast as SMS_RECEIVED.</summary>
        static void Sms(string from, string text)
        {
            StandIn.SmsStore.Receive(from, text);
            var intent = new Intent(Android.Provider.Telephony.Sms.Intents.SmsReceivedAction);
            intent.PutExtra("address", from);
            intent.PutExtra("body", text);
            DeviceState.SendBroadcast(DeviceState.Application, intent);
        }

        /// <summary>A broadcast from outside the app (the store's install referrer, the launcher's widget
        /// update), with string extras given as KEY=VALUE.</summary>
        static void Broadcast(string action, string extras)
        {
            var intent = new Intent(action);
            foreach (var pair in extras.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0) intent.PutExtra(pair.Substring(0, eq), pair.Substring(eq + 1));
            }
            DeviceState.SendBroadcast(DeviceState.Application, intent);
        }

        /// <summary>A Firebase data message for the app's messaging service.</summary>
        void Push(string json)
        {
            var data = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(json);
            var service = app.GetTypes().First(t => typeof(Firebase.Messaging.FirebaseMessagingService).IsAssignableFrom(t) && !t.IsAbstract);
            Firebase.Messaging.FirebaseMessagingService.Deliver(service, new Firebase.Messaging.RemoteMessage(data, "push"));
        }

        /// <summary>Firebase issues a new push token and tells the app's token service.</summary>
        void Token()
        {
            Firebase.Iid.FirebaseInstanceId.Instance.Token = Guid.NewGuid().ToString("N");
            var service = app.GetTypes().First(t => typeof(Firebase.Iid.FirebaseInstanceIdService).IsAssignableFrom(t) && !t.IsAbstract);
            Android.OS.Looper.StartWork(() =>
            {
                var s = (Firebase.Iid.FirebaseInstanceIdService)Activator.CreateInstance(service);
                s.OnCreate();
                s.OnTokenRefresh();
            });
        }

        /// <summary>Runs each scheduled job once, as the job dispatcher does when its window comes.</summary>
        void Job()
        {
            List<Firebase.JobDispatcher.Job> jobs;
            lock (Firebase.JobDispatcher.FirebaseJobDispatcher.Scheduled) jobs = Firebase.JobDispatcher.FirebaseJobDispatcher.Scheduled.Values.ToList();
            if (jobs.Count == 0) throw new InvalidOperationException("no job is scheduled");
            foreach (var job in jobs)
            {
                var service = (Firebase.JobDispatcher.JobService)Activator.CreateInstance(job.Service);
                OnUi(() => { service.OnCreate(); service.OnStartJob(job); });
                Wait();
                OnUi(service.OnDestroy);
            }
        }

        /// <summary>A link opened from outside the app goes to the activity whose filter takes it, else (http, https) to the browser.</summary>
        void Open(string url)
        {
            var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)).AddCategory(Intent.CategoryBrowsable);
            if (DeviceState.Resolve(intent) == null && (url.StartsWith("http:") || url.StartsWith("https:"))) { DeviceState.OpenUrl(url); return; }
            if (DeviceState.Resolve(intent) == null) throw new InvalidOperationException("no activity takes " + url);
            DeviceState.StartActivity(DeviceState.Application, intent, -1);
        }

        /// <summary>A share or send intent as the share sheet gets it: chooser title, action, target app, type, subject and text.</summary>
        static string Share(Intent intent)
        {
            var sb = new StringBuilder();
            if (intent.ChooserTarget != null) { sb.Append("chooser \"").Append(intent.ChooserTitle).Append("\" "); intent = intent.ChooserTarget; }
            sb.Append(intent.Action?.Replace("android.intent.action.", ""));
            if (intent.Data != null) sb.Append(" ").Append(intent.Data);
            if (intent.Package != null) sb.Append(" app=").Append(intent.Package);
            if (intent.Type != null) sb.Append(" type=").Append(intent.Type);
            foreach (var key in new[] { Intent.ExtraSubject, Intent.ExtraText, "sms_body" })
                if (intent.GetStringExtra(key) is string value) sb.Append(" ").Append(key.Replace("android.intent.extra.", "").ToLower()).Append("=\"").Append(value.Replace("\n", "\\n")).Append('"');
            return sb.ToString();
        }

        /// <summary>The screen: activity, fragments, open dialogs, view tree, new toasts and notifications.</summary>
        public string Screen()
        {
            var sb = new StringBuilder();
            Ui.Invoke(() =>
            {
                var top = DeviceState.Top;
                if (top == null) sb.AppendLine("(no activity: the app is closed)");
                else
                {
                    sb.Append("[").Append(top.GetType().Name).Append("]");
                    if (top is Android.Support.V7.App.AppCompatActivity compat && compat.SupportActionBar?.Title != null) sb.Append(" \"").Append(compat.SupportActionBar.Title).Append('"');
                    if (top is Android.Support.V4.App.FragmentActivity fa)
                    {
                        var names = Fragments(fa.SupportFragmentManager).Where(f => f.IsResumed && !f.IsHidden).Select(f => f.GetType().Name).ToList();
                        if (names.Count > 0) sb.Append(" fragments: ").Append(string.Join(", ", names));
                    }
                    sb.AppendLine();
                    foreach (var item in top.OptionsMenu.Items.Where(i => i.IsVisible))
                        sb.AppendLine("  [option] " + (ViewTree.IdName(item.ItemId) ?? "") + " \"" + item.Title + "\"");
                    ViewTree.Print(sb, top.ContentView, 1);
                }
                foreach (var d in DeviceState.Dialogs.Where(d => d.IsShowing))
                {
                    sb.Append("[dialog ").Append(d.GetType().Name).Append("]");
                    if (d.Title != null) sb.Append(" \"").Append(d.Title).Append('"');
                    sb.AppendLine();
                    if (d is Android.Support.V7.App.AlertDialog a)
                    {
                        if (a.Message != null) sb.AppendLine("  \"" + a.Message + "\"");
                        if (a.Items != null) for (int i = 0; i < a.Items.Length; i++) sb.AppendLine("  item " + (i + 1) + ": " + a.Items[i]);
                        foreach (var b in a.Buttons) sb.AppendLine("  " + (b.Key == -1 ? "positive" : b.Key == -2 ? "negative" : "neutral") + ": " + b.Value.text);
                    }
                    ViewTree.Print(sb, d.ContentView, 1);
                }
                if (DeviceState.Snack != null) sb.AppendLine("[snackbar] \"" + DeviceState.Snack.Text + "\"" + (DeviceState.Snack.ActionText != null ? " action: " + DeviceState.Snack.ActionText : ""));
                if (DeviceState.OpenMenu != null)
                    foreach (var i in ((StandIn.Menu)DeviceState.OpenMenu.Value.menu).Items) sb.AppendLine("[menu] " + (ViewTree.IdName(i.ItemId) ?? "") + " \"" + i.Title + "\"");
                lock (DeviceState.Gate)
                {
                    foreach (var t in DeviceState.Toasts.Skip(toastsShown)) sb.AppendLine("[toast] \"" + t + "\"");
                    toastsShown = DeviceState.Toasts.Count;
                    foreach (var i in DeviceState.SystemIntents) sb.AppendLine("[started] " + i);
                    DeviceState.SystemIntents.Clear();
                }
                lock (DeviceState.Notifications)
                {
                    int i = 0;
                    foreach (var n in DeviceState.Notifications)
                    {
                        i++;
                        if (i <= notificationsShown) continue;
                        sb.AppendLine("[notification " + i + "] \"" + n.ContentTitle + "\" \"" + (n.BigText ?? n.ContentText) + "\""
                            + (n.BigText != null ? " [big text]" : "") + (n.HasPicture ? " [picture]" : "") + ((n.Flags & NotificationFlags.OngoingEvent) != 0 ? " [ongoing]" : "")
                            + (n.Actions.Count > 0 ? " actions: " + string.Join(", ", n.Actions.Select(a => a.title)) : ""));
                    }
                    notificationsShown = DeviceState.Notifications.Count;
                }
                if (DeviceState.Chooser != null) sb.AppendLine("[file chooser] pick FILE (a path in the phone's storage, the data folder)");
                lock (DeviceState.Gate)
                {
                    foreach (var share in DeviceState.Shares) sb.AppendLine("[share] " + Share(share));
                    DeviceState.Shares.Clear();
                }
                foreach (var url in Browser) sb.AppendLine("[browser] " + url);
                lock (DeviceState.Gate) { foreach (var file in DeviceState.Viewed) sb.AppendLine("[viewer] " + file); DeviceState.Viewed.Clear(); }
                Browser.Clear();
                if (Android.OS.Looper.LastError != null) { sb.AppendLine("[error] " + Android.OS.Looper.LastError.GetType().Name + ": " + Android.OS.Looper.LastError.Message); Android.OS.Looper.LastError = null; }
            });
            return sb.ToString();
        }
    }
}
