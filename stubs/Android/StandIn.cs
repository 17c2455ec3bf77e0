// The device side of the Android stand-in: the running app's state (application, activity stack,
// receivers, dialogs, toasts, notifications), the layout inflater that reads the app's embedded
// .axml files, resource values, and the printed view tree.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace StandIn
{
    public static class DeviceState
    {
        public static string DataDir { get; set; } = Path.Combine(Path.GetTempPath(), "device");
        public static string PackageName { get; set; } = "com.app";
        public static Assembly AppAssembly { get; set; }
        public static Application Application { get; set; }
        public static readonly List<Activity> Activities = new List<Activity>();
        public static readonly List<Dialog> Dialogs = new List<Dialog>();
        public static readonly List<string> Toasts = new List<string>();
        public static readonly List<(BroadcastReceiver receiver, IntentFilter filter)> Receivers = new List<(BroadcastReceiver, IntentFilter)>();
        public static Android.Support.Design.Widget.Snackbar Snack { get; set; }
        public static (IMenu menu, Action<IMenuItem> choose)? OpenMenu { get; set; }
        public static Func<Context, string, Java.Lang.Object> SystemServices { get; set; }
        /// <summary>Where an http(s) or market: link the app opens goes: the device's browser and store.</summary>
        public static Action<string> OpenUrl { get; set; }
        /// <summary>The system's file chooser (ACTION_GET_CONTENT), open for the activity or fragment that asked.</summary>
        public static (Activity caller, int requestCode, Android.Support.V4.App.Fragment fragment)? Chooser { get; set; }
        /// <summary>Intents the phone's own apps take (dialer, maps, mail, messaging), as the device started them.</summary>
        public static readonly List<string> SystemIntents = new List<string>();
        static readonly string[] SystemSchemes = { "tel", "geo", "mailto", "sms", "smsto" };
        /// <summary>Files handed to a viewer app (VIEW of a content: or file: uri): type, uri and the file behind it.</summary>
        public static readonly List<string> Viewed = new List<string>();
        public static readonly object Gate = new object();
        /// <summary>Share and send intents no app activity takes: the system's share sheet or SMS app got them.</summary>
        public static readonly List<Intent> Shares = new List<Intent>();

        public static Activity Top { get { lock (Gate) return Activities.LastOrDefault(); } }

        public static void AddToast(string text) { lock (Gate) Toasts.Add(text); }

        public static Java.Lang.Object GetSystemService(Context context, string name) { return SystemServices?.Invoke(context, name); }

        static IEnumerable<Type> AppTypes { get { return AppAssembly?.GetTypes() ?? Type.EmptyTypes; } }

        /// <summary>The activity type an intent names, or the one whose IntentFilter takes its data.</summary>
        public static Type Resolve(Intent intent)
        {
            if (intent.Component?.Type != null) return intent.Component.Type;
            if (intent.Component != null) return AppTypes.FirstOrDefault(t => t.FullName == intent.Component.ClassName);
            var uri = intent.Data;
            foreach (var t in AppTypes.Where(t => typeof(Activity).IsAssignableFrom(t)))
                foreach (var f in t.GetCustomAttributes<IntentFilterAttribute>())
                {
                    if (intent.Action != null && f.Actions != null && !f.Actions.Contains(intent.Action)) continue;
                    if (uri == null) { if (f.DataScheme == null && f.DataSchemes == null && intent.Action != null) return t; continue; }
                    var schemes = f.DataSchemes ?? (f.DataScheme != null ? new[] { f.DataScheme } : null);
                    var hosts = f.DataHosts ?? (f.DataHost != null ? new[] { f.DataHost } : null);
                    var prefixes = f.DataPathPrefixes ?? (f.DataPathPrefix != null ? new[] { f.DataPathPrefix } : null);
                    if (schemes == null || !schemes.Contains(uri.Scheme)) continue;
                    if (hosts != null && !hosts.Contains(uri.Host)) continue;
                    if (prefixes != null && !prefixes.Any(p => (uri.Path ?? "").StartsWith(p))) continue;
                    return t;
                }
            if (intent.Action == Android.App.ConfirmDeviceCredentialActivity.Action) return typeof(Android.App.ConfirmDeviceCredentialActivity);
            return null;
        }

        public static void StartActivity(Context from, Intent intent, int requestCode, Android.Support.V4.App.Fragment fragment = null)
        {
            Android.OS.Looper.MainLooper.Post(() => Launch(from as Activity, intent, requestCode, fragment));
        }

        static void Launch(Activity caller, Intent intent, int requestCode, Android.Support.V4.App.Fragment fragment)
        {
            var type = Resolve(intent);
            if (type == null)
            {
                if (intent.Action == Intent.ActionView && intent.Data != null && (intent.Data.Scheme == "http" || intent.Data.Scheme == "https" || intent.Data.Scheme == "market"))
                { OpenUrl?.Invoke(intent.Data.ToString()); return; }
                if (intent.Action == Intent.ActionGetContent) { Chooser = (caller, requestCode, fragment); return; }
                if (intent.Action == Intent.ActionChooser || intent.Action == Intent.ActionSend || intent.Action == Intent.ActionSendto)
                { lock (Gate) Shares.Add(intent); return; }
                if (intent.Data != null && SystemSchemes.Contains(intent.Data.Scheme))
                { lock (Gate) SystemIntents.Add(intent.ToString()); return; }
                if (intent.Action == Intent.ActionView && intent.Data != null && (intent.Data.Scheme == "content" || intent.Data.Scheme == "file"))
                {
                    string uri = intent.Data.ToString(), path;
                    if (!Android.Support.V4.Content.FileProvider.Files.TryGetValue(uri, out path)) path = intent.Data.Scheme == "file" ? uri.Substring(5) : null;
                    var file = path != null && File.Exists(path) ? path + " (" + new FileInfo(path).Length + " bytes)" : "(no file)";
                    lock (Gate) Viewed.Add(intent.Type + " " + uri + " " + file);
                    return;
                }
                throw new ActivityNotFoundException("No activity found to handle " + intent);
            }
            Activity below;
            lock (Gate)
            {
                if ((intent.Flags & ActivityFlags.ClearTask) != 0 && (intent.Flags & ActivityFlags.NewTask) != 0)
                {
                    foreach (var a in Activities.ToArray().Reverse()) Destroy(a);
                }
                else if ((intent.Flags & ActivityFlags.ClearTop) != 0 || (intent.Flags & ActivityFlags.SingleTop) != 0)
                {
                    var existing = Activities.LastOrDefault(a => a.GetType() == type);
                    bool clearTop = (intent.Flags & ActivityFlags.ClearTop) != 0;
                    if (existing != null && (clearTop || existing == Top))
                    {
                        foreach (var a in Activities.ToArray().Reverse()) { if (a == existing) break; Destroy(a); }
                        bool singleTop = (intent.Flags & ActivityFlags.SingleTop) != 0;
                        if (singleTop)
                        {
                            existing.PerformNewIntent(intent);
                            if (!existing.IsResumed) { existing.PerformRestart(); existing.PerformStart(); existing.PerformResume(); }
                            return;
                        }
                        Destroy(existing);
                    }
                }
                below = Top;
            }
            var activity = (Activity)Activator.CreateInstance(type);
            activity.Intent = intent;
            activity.RequestCode = requestCode;
            activity.Caller = caller;
            activity.ResultFragment = fragment;
            if (below != null && below.IsResumed) below.PerformPause();
            lock (Gate) Activities.Add(activity);
            activity.PerformCreate(null);
            if (activity.IsFinishing) { Finish(activity); return; }
            activity.PerformStart();
            activity.PerformResume();
            if (below != null && !below.IsDestroyed) below.PerformStop();
        }

        static void Destroy(Activity a)
        {
            lock (Gate) Activities.Remove(a);
            if (a.IsResumed) a.PerformPause();
            a.PerformStop();
            a.PerformDestroy();
            foreach (var d in Dialogs.Where(d => d.Context == a).ToArray()) Dialogs.Remove(d);
        }

        public static void Finish(Activity a)
        {
            if (a.IsDestroyed) return;
            a.IsFinishing = true;
            Android.OS.Looper.MainLooper.Post(() =>
            {
                if (a.IsDestroyed) return;
                bool wasTop = Top == a;
                Destroy(a);
                var top = Top;
                if (wasTop && top != null)
                {
                    if (a.RequestCode >= 0 && a.Caller == top)
                    {
                        if (a.ResultFragment != null) a.ResultFragment.OnActivityResult(a.RequestCode, (int)a.ResultCode, a.ResultData);
                        else top.PerformActivityResult(a.RequestCode, a.ResultCode, a.ResultData);
                    }
                    top.PerformRestart(); top.PerformStart(); top.PerformResume();
                }
            });
        }

        /// <summary>The file chooser answers: a file:// Uri of the chosen file, or Canceled when path is null.</summary>
        public static void Choose(string path)
        {
            var c = Chooser ?? throw new InvalidOperationException("no file chooser is open");
            Chooser = null;
            var data = path == null ? null : new Intent().SetData(Android.Net.Uri.FromFile(new Java.IO.File(path)));
            var result = path == null ? Result.Canceled : Result.Ok;
            if (c.fragment != null) c.fragment.OnActivityResult(c.requestCode, (int)result, data);
            else c.caller?.PerformActivityResult(c.requestCode, result, data);
        }

        public static void FinishAll() { foreach (var a in Activities.ToArray()) Finish(a); }

        public static void RegisterReceiver(Context context, BroadcastReceiver receiver, IntentFilter filter) { lock (Gate) Receivers.Add((receiver, filter)); }
        public static void UnregisterReceiver(BroadcastReceiver receiver) { lock (Gate) Receivers.RemoveAll(r => r.receiver == receiver); }

        /// <summary>Delivers the intent to registered receivers and to the app's manifest receivers.</summary>
        public static void SendBroadcast(Context context, Intent intent)
        {
            Android.OS.Looper.MainLooper.Post(() =>
            {
                List<BroadcastReceiver> targets;
                lock (Gate) targets = Receivers.Where(r => r.filter == null || r.filter.HasAction(intent.Action)).Select(r => r.receiver).ToList();
                if (intent.Component?.Type != null && typeof(BroadcastReceiver).IsAssignableFrom(intent.Component.Type))
                    targets.Add((BroadcastReceiver)Activator.CreateInstance(intent.Component.Type));
                else
                    foreach (var t in AppTypes.Where(t => typeof(BroadcastReceiver).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null))
                        if (t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions != null && f.Actions.Contains(intent.Action)))
                            targets.Add((BroadcastReceiver)Activator.CreateInstance(t));
                foreach (var r in targets) r.OnReceive(Application ?? context, intent);
            });
        }

        public static readonly List<Android.App.Notification> Notifications = new List<Android.App.Notification>();
    }

    public class ActivityNotFoundException : Android.Content.ActivityNotFoundException { public ActivityNotFoundException(string m) : base(m) { } }

    /// <summary>Resource values from the app's embedded values/*.xml, found by the names of the
    /// constants in the app's Resource class.</summary>
    public static class Values
    {
        static Dictionary<string, Dictionary<string, string>> tables;
        static Dictionary<int, (string type, string name)> names;

        static Type ResourceClass
        {
            get
            {
                var a = DeviceState.AppAssembly;
                var attr = a?.GetCustomAttribute<Android.Runtime.ResourceDesignerAttribute>();
                return attr == null ? null : a.GetType(attr.FullName);
            }
        }

        static void Load()
        {
            if (names != null) return;
            var n = new Dictionary<int, (string, string)>();
            var rc = ResourceClass;
            if (rc != null)
                foreach (var nested in rc.GetNestedTypes())
                    foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.IsLiteral && f.FieldType == typeof(int)))
                        n[(int)f.GetRawConstantValue()] = (nested.Name, f.Name);
            var t = new Dictionary<string, Dictionary<string, string>>();
            var asm = DeviceState.AppAssembly;
            if (asm != null)
                foreach (var res in asm.GetManifestResourceNames().Where(r => r.Contains(".values.", StringComparison.OrdinalIgnoreCase) && r.EndsWith(".xml")))
                {
                    using var s = asm.GetManifestResourceStream(res);
                    foreach (var e in XDocument.Load(s).Root.Elements())
                    {
                        var type = e.Name.LocalName == "string-array" ? "array" : e.Name.LocalName;
                        if (!t.TryGetValue(type, out var d)) t[type] = d = new Dictionary<string, string>();
                        d[(string)e.Attribute("name")] = type == "array" ? string.Join("\u0001", e.Elements().Select(x => x.Value)) : e.Value;
                    }
                }
            tables = t;
            names = n;
        }

        public static string NameOf(int id) { Load(); return names.TryGetValue(id, out var v) ? v.name : null; }
        public static string TypeOf(int id) { Load(); return names.TryGetValue(id, out var v) ? v.type : null; }
        public static int IdOf(string type, string name)
        {
            Load();
            var hit = names.FirstOrDefault(kv => string.Equals(kv.Value.type, type, StringComparison.OrdinalIgnoreCase) && kv.Value.name == name);
            return hit.Value.name == null ? 0 : hit.Key;
        }

        static string Raw(string type, string name)
        {
            Load();
            if (name != null && tables.TryGetValue(type, out var d) && d.TryGetValue(name, out var v)) return v;
            throw new Android.Content.Res.Resources.NotFoundException(type + " resource " + name);
        }

        public static string String(int id) { return Unescape(Raw("string", NameOf(id))); }
        public static string[] StringArray(int id) { return Raw("array", NameOf(id)).Split('\u0001').Select(Unescape).ToArray(); }
        public static int Integer(int id) { return int.Parse(Raw("integer", NameOf(id))); }
        public static Android.Graphics.Color Color(int id) { return ColorValue(Raw("color", NameOf(id))); }
        static Android.Graphics.Color ColorValue(string v)
        {
            if (v.StartsWith("@color/")) return ColorValue(Raw("color", v.Substring(7)));
            if (v.Length == 4) v = "#" + v[1] + v[1] + v[2] + v[2] + v[3] + v[3];
            return Android.Graphics.Color.ParseColor(v);
        }
        public static float Dimension(int id, Android.Util.DisplayMetrics m)
        {
            var v = Raw("dimen", NameOf(id)).Trim();
            var num = new string(v.TakeWhile(c => char.IsDigit(c) || c == '.' || c == '-').ToArray());
            float f = float.Parse(num, System.Globalization.CultureInfo.InvariantCulture);
            return v.EndsWith("dp") || v.EndsWith("dip") ? f * m.Density : v.EndsWith("sp") ? f * m.ScaledDensity : f;
        }
        static string Unescape(string s) { return s.Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\n", "\n"); }

        /// <summary>A literal or an @string/ reference from a layout attribute.</summary>
        public static string Text(string v)
        {
            if (v == null) return null;
            if (v.StartsWith("@string/")) return Unescape(Raw("string", v.Substring(8)));
            return Unescape(v);
        }

        public static Stream OpenAsset(string name)
        {
            var asm = DeviceState.AppAssembly;
            var res = asm?.GetManifestResourceNames().FirstOrDefault(r => r.EndsWith(".Assets." + name.Replace('/', '.'), StringComparison.OrdinalIgnoreCase));
            if (res == null) throw new Java.IO.FileNotFoundException(name);
            return asm.GetManifestResourceStream(res);
        }
        public static string[] ListAssets(string path) { return new string[0]; }
        public static Stream OpenRaw(int id) { return OpenAsset("raw/" + NameOf(id)); }
    }

    /// <summary>Inflates the app's embedded layout files into views.</summary>
    public static class Layouts
    {
        const string AndroidNs = "http://schemas.android.com/apk/res/android";

        static XDocument Load(string folder, int resId)
        {
            var name = Values.NameOf(resId);
            var asm = DeviceState.AppAssembly;
            // An exact match first: two layouts may differ only in case.
            var res = name == null ? null : asm.GetManifestResourceNames().FirstOrDefault(r => r.EndsWith("." + folder + "." + name + ".axml") || r.EndsWith("." + folder + "." + name + ".xml"))
                ?? asm.GetManifestResourceNames().FirstOrDefault(r =>
                r.EndsWith("." + folder + "." + name + ".axml", StringComparison.OrdinalIgnoreCase) || r.EndsWith("." + folder + "." + name + ".xml", StringComparison.OrdinalIgnoreCase));
            if (res == null) throw new InvalidOperationException("No " + folder + " file for resource " + (name ?? resId.ToString()));
            using var s = asm.GetManifestResourceStream(res);
            return XDocument.Load(s);
        }

        public static View Inflate(Context context, int layoutId)
        {
            return Build(context, Load("layout", layoutId).Root);
        }

        static readonly string[] WidgetNamespaces = { "Android.Widget", "Android.Views", "Android.Webkit" };

        static Type ViewType(string tag)
        {
            var support = typeof(Android.Support.V7.Widget.RecyclerView).Assembly;
            if (!tag.Contains('.'))
                return WidgetNamespaces.Select(ns => support.GetType(ns + "." + tag)).FirstOrDefault(t => t != null);
            var app = DeviceState.AppAssembly?.GetType(tag);
            if (app != null) return app;
            // android.support.v7.widget.RecyclerView -> Android.Support.V7.Widget.RecyclerView
            return support.GetTypes().FirstOrDefault(t => string.Equals(t.FullName, tag, StringComparison.OrdinalIgnoreCase))
                ?? DeviceState.AppAssembly?.GetTypes().FirstOrDefault(t => string.Equals(t.FullName, tag, StringComparison.OrdinalIgnoreCase));
        }

        static View Build(Context context, XElement e)
        {
            if (e.Name.LocalName == "merge") { var m = new FrameLayout(context); AddChildren(context, m, e); return m; }
            if (e.Name.LocalName == "include")
            {
                var layout = (string)e.Attribute("layout");
                var included = Inflate(context, Values.IdOf("Layout", layout.Substring(layout.IndexOf('/') + 1)));
                var iid = (string)e.Attribute(XName.Get("id", AndroidNs));
                if (iid != null) included.Id = Id(iid);
                return included;
            }
            var tag = e.Name.LocalName == "view" ? (string)e.Attribute("class") : e.Name.LocalName;
            var type = ViewType(tag) ?? throw new InvalidOperationException("Unknown view " + tag);
            View v;
            var ctor = type.GetConstructor(new[] { typeof(Context), typeof(Android.Util.IAttributeSet) });
            v = ctor != null ? (View)ctor.Invoke(new object[] { context, null }) : (View)Activator.CreateInstance(type, context);
            string A(string n) { return (string)e.Attribute(XName.Get(n, AndroidNs)); }
            if (A("id") != null) v.Id = Id(A("id"));
            if (v is TextView tv)
            {
                if (A("text") != null) tv.Text = Values.Text(A("text"));
                if (A("hint") != null) tv.Hint = Values.Text(A("hint"));
            }
            if (v is Android.Support.Design.Widget.TextInputLayout til && A("hint") != null) til.Hint = Values.Text(A("hint"));
            if (v is CompoundButton cb && A("checked") == "true") cb.Checked = true;
            switch (A("visibility")) { case "gone": v.Visibility = ViewStates.Gone; break; case "invisible": v.Visibility = ViewStates.Invisible; break; }
            if (A("enabled") == "false") v.Enabled = false;
            if (A("clickable") == "true") v.Clickable = true;
            if (v is ViewGroup g) AddChildren(context, g, e);
            return v;
        }

        static void AddChildren(Context context, ViewGroup g, XElement e)
        {
            foreach (var c in e.Elements())
            {
                if (c.Name.LocalName == "requestFocus") continue;
                g.AddView(Build(context, c));
            }
        }

        static int Id(string value)
        {
            var name = value.Substring(value.IndexOf('/') + 1);
            var id = Values.IdOf("Id", name);
            if (id == 0) throw new InvalidOperationException("No Resource.Id." + name);
            return id;
        }

        public static void InflateMenu(Context context, int menuId, IMenu menu)
        {
            foreach (var item in Load("menu", menuId).Root.Descendants().Where(x => x.Name.LocalName == "item"))
            {
                var id = (string)item.Attribute(XName.Get("id", AndroidNs));
                menu.Add(0, id == null ? 0 : Id(id), 0, Values.Text((string)item.Attribute(XName.Get("title", AndroidNs))));
            }
        }
    }

    public class MenuItem : Java.Lang.Object, IMenuItem
    {
        public MenuItem(int id, string title) { ItemId = id; Title = title; }
        public int ItemId { get; }
        public string Title { get; private set; }
        public string TitleFormatted { get { return Title; } }
        public bool IsVisible { get; private set; } = true;
        public bool IsEnabled { get; private set; } = true;
        public bool IsChecked { get; private set; }
        public View ActionView { get; private set; }
        public Android.Graphics.Drawables.Drawable Icon { get; private set; }
        public IMenuItem SetTitle(string title) { Title = title; return this; }
        public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
        public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }
        public IMenuItem SetIcon(int resId) { Icon = new Android.Graphics.Drawables.Drawable { ResourceId = resId }; return this; }
        public IMenuItem SetIcon(Android.Graphics.Drawables.Drawable d) { Icon = d; return this; }
        public IMenuItem SetShowAsAction(ShowAsAction a) { return this; }
        public IMenuItem SetChecked(bool c) { IsChecked = c; return this; }
        public IMenuItem SetActionView(View v) { ActionView = v; return this; }
    }

    public class Menu : Java.Lang.Object, IMenu
    {
        readonly List<MenuItem> items = new List<MenuItem>();
        public IMenuItem Add(string title) { return Add(0, 0, 0, title); }
        public IMenuItem Add(int groupId, int itemId, int order, string title) { var i = new MenuItem(itemId, title); items.Add(i); return i; }
        public IMenuItem FindItem(int id) { return items.FirstOrDefault(i => i.ItemId == id); }
        public IMenuItem GetItem(int index) { return items[index]; }
        public int Size() { return items.Count; }
        public void Clear() { items.Clear(); }
        public void RemoveItem(int id) { items.RemoveAll(i => i.ItemId == id); }
        public IEnumerable<MenuItem> Items { get { return items; } }
    }

    /// <summary>The view of one tab in a TabLayout; tapping it selects the tab.</summary>
    public class TabView : LinearLayout
    {
        readonly Android.Support.Design.Widget.TabLayout.Tab tab;
        public TabView(Context c, Android.Support.Design.Widget.TabLayout.Tab tab) : base(c) { this.tab = tab; Clickable = true; }
        public string Label { get; set; }
        public override bool PerformClick() { tab.Select(); base.PerformClick(); return true; }
    }

    public static class ViewTree
    {
        public static IEnumerable<View> All(View root)
        {
            if (root == null) yield break;
            yield return root;
            if (root is ViewGroup g)
                foreach (var c in g.Children.ToArray())
                    foreach (var v in All(c)) yield return v;
        }

        public static View FindFocused(View root) { return All(root).FirstOrDefault(v => v.IsFocused); }

        public static string AllText(View root) { return string.Join(" ", All(root).OfType<TextView>().Select(t => t.Text).Where(t => !string.IsNullOrEmpty(t))); }

        public static string IdName(int id) { return id == View.NoId ? null : Values.NameOf(id) ?? id.ToString(); }

        /// <summary>An indented tree of the visible views: type, id, text, hint, state.</summary>
        public static void Print(StringBuilder sb, View v, int depth)
        {
            if (v == null || v.Visibility != ViewStates.Visible) return;
            var line = new StringBuilder(new string(' ', depth * 2));
            line.Append(v.GetType().Name);
            var id = IdName(v.Id);
            if (id != null) line.Append(" #").Append(id);
            if (v is TextView t)
            {
                // Icon-font glyphs (private-use characters) print as \uXXXX, so a toggle's on/off glyph can be read.
                if (!string.IsNullOrEmpty(t.Text)) line.Append(" \"").Append(string.Concat(t.Text.Replace("\n", "\\n").Select(ch => ch >= '\uE000' && ch <= '\uF8FF' ? "\\u" + ((int)ch).ToString("X4") : ch.ToString()))).Append('"');
                else if (!string.IsNullOrEmpty(t.Hint)) line.Append(" hint=\"").Append(t.Hint).Append('"');
                if (!string.IsNullOrEmpty(t.Error)) line.Append(" error=\"").Append(t.Error).Append('"');
            }
            if (v is TabView tab && tab.Label != null) line.Append(" tab=\"").Append(tab.Label).Append('"');
            if (v is CompoundButton cb && cb.Checked) line.Append(" [checked]");
            if (v is Android.Support.Design.Widget.TextInputLayout til && !string.IsNullOrEmpty(til.Error)) line.Append(" error=\"").Append(til.Error).Append('"');
            if (v is Android.Webkit.WebView wv && wv.Url != null) line.Append(" url=").Append(wv.Url);
            if (v is Android.Webkit.WebView page && page.Data != null)
            {
                line.Append(" text=\"").Append(page.Text).Append('"');
                foreach (var img in page.Images) line.Append(" img=").Append(img.Key).Append(img.Value ? " [shown]" : " [broken]");
            }
            if (v is Android.Support.V4.Widget.SwipeRefreshLayout sr && sr.Refreshing) line.Append(" [refreshing]");
            if (v.Selected) line.Append(" [selected]");
            if (!v.Enabled) line.Append(" [disabled]");
            bool boring = id == null && !(v is TextView) && v is ViewGroup && !(v is TabView);
            if (!boring) sb.AppendLine(line.ToString());
            if (v is ViewGroup g)
                foreach (var c in g.Children.ToArray()) Print(sb, c, boring ? depth : depth + 1);
        }
    }
}

namespace Android.Content.Res
{
    public partial class Resources
    {
        public class NotFoundException : Exception { public NotFoundException(string m) : base(m) { } }
    }
}

namespace Java.IO
{
    public class FileNotFoundException : System.IO.IOException { public FileNotFoundException(string m) : base(m) { } }
}

namespace Android.App
{
    public partial class Activity
    {
        internal Android.Support.V4.App.Fragment ResultFragment;
    }
}
