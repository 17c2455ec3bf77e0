// Stand-in for the Android support library's fragments (Android.Support.V4.App) and AppCompat
// activities (Android.Support.V7.App): transactions run Android's fragment lifecycle in order and
// place each fragment's view in its container; the back stack reverses a transaction.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.Support.V4.App
{
    public partial class Fragment : Java.Lang.Object
    {
        public Fragment() { }
        protected Fragment(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }

        internal enum State { None, Created, ActivityCreated, Started, Resumed }
        internal State state;
        internal FragmentManager manager;
        internal int containerId;
        FragmentManager child;

        public FragmentActivity Activity { get; internal set; }
        public Context Context { get { return Activity; } }
        public Bundle Arguments { get; set; }
        public Android.Views.View View { get; private set; }
        public string Tag { get; internal set; }
        public int Id { get { return containerId; } }
        public bool IsAdded { get; internal set; }
        public bool IsDetached { get; internal set; }
        public bool IsRemoving { get; internal set; }
        public bool IsVisible { get { return IsAdded && View != null && !IsHidden && View.Visibility == ViewStates.Visible; } }
        public bool IsHidden { get; internal set; }
        public bool IsResumed { get { return state == State.Resumed; } }
        public bool UserVisibleHint { get; set; } = true;
        public bool RetainInstance { get; set; }
        public bool HasOptionsMenu { get; private set; }
        public Fragment ParentFragment { get; internal set; }
        public Fragment TargetFragment { get; private set; }
        public FragmentManager FragmentManager { get { return manager; } }
        public FragmentManager ChildFragmentManager { get { return child ?? (child = new FragmentManager(Activity, this)); } }
        public Android.Content.Res.Resources Resources { get { return Android.Content.Res.Resources.Instance; } }
        public LayoutInflater LayoutInflater { get { return new LayoutInflater(Activity); } }

        public void SetArguments(Bundle b) { Arguments = b; }
        public void SetHasOptionsMenu(bool b) { HasOptionsMenu = b; }
        public void SetTargetFragment(Fragment f, int requestCode) { TargetFragment = f; }
        public string GetString(int resId) { return Resources.GetString(resId); }
        public void StartActivity(Intent intent) { Activity.StartActivity(intent); }
        public void StartActivityForResult(Intent intent, int requestCode) { StandIn.DeviceState.StartActivity(Activity, intent, requestCode, this); }
        public void RequestPermissions(string[] permissions, int requestCode) { }
        public bool ShouldShowRequestPermissionRationale(string permission) { return false; }

        public virtual void OnAttach(Context context) { if (context is Android.App.Activity a) OnAttach(a); }
        public virtual void OnAttach(Android.App.Activity activity) { }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) { return null; }
        public virtual void OnViewCreated(Android.Views.View view, Bundle savedInstanceState) { }
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnDetach() { }
        public virtual void OnHiddenChanged(bool hidden) { }
        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults) { }
        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }
        public virtual bool OnOptionsItemSelected(IMenuItem item) { return false; }
        public virtual void OnPrepareOptionsMenu(IMenu menu) { }
        public bool IsMenuVisible { get; private set; } = true;
        public virtual void SetMenuVisibility(bool menuVisible) { IsMenuVisible = menuVisible; }
        public virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) { }
        public virtual void OnLowMemory() { }

        /// <summary>Moves the fragment up to <paramref name="target"/> in Android's order.</summary>
        internal void MoveTo(State target, ViewGroup container)
        {
            if (state == State.None && target > State.None)
            {
                IsDetached = false; IsRemoving = false;
                OnAttach((Context)Activity);
                OnCreate(null);
                state = State.Created;
            }
            if (state == State.Created && target >= State.ActivityCreated)
            {
                View = OnCreateView(LayoutInflater, container, null);
                if (View != null)
                {
                    // A pager shows only its current page; other pages' views wait until they are selected.
                    if (container is global::Android.Support.V4.View.ViewPager pager) pager.Place(this);
                    else if (container != null) container.AddView(View);
                    OnViewCreated(View, null);
                }
                OnActivityCreated(null);
                state = State.ActivityCreated;
                child?.MoveAll(State.ActivityCreated);
            }
            if (state == State.ActivityCreated && target >= State.Started) { OnStart(); state = State.Started; child?.MoveAll(State.Started); }
            if (state == State.Started && target >= State.Resumed) { OnResume(); state = State.Resumed; child?.MoveAll(State.Resumed); }
        }

        /// <summary>Takes the fragment down: to Created keeps the instance (back stack), to None ends it.</summary>
        internal void MoveDown(State target)
        {
            if (state == State.Resumed && target < State.Resumed) { child?.MoveAllDown(State.Started); OnPause(); state = State.Started; }
            if (state == State.Started && target < State.Started) { child?.MoveAllDown(State.ActivityCreated); OnStop(); state = State.ActivityCreated; }
            if (state == State.ActivityCreated && target < State.ActivityCreated)
            {
                child?.MoveAllDown(State.Created);
                OnDestroyView();
                if (View?.Parent is ViewGroup g) g.RemoveView(View);
                View = null;
                state = State.Created;
            }
            if (state == State.Created && target < State.Created)
            {
                child?.MoveAllDown(State.None);
                OnDestroy(); OnDetach();
                state = State.None; IsDetached = true;
            }
        }
    }

    public partial class DialogFragment : Fragment
    {
        public Dialog Dialog { get; private set; }
        public bool Cancelable { get; set; } = true;
        public bool ShowsDialog { get; set; } = true;
        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) { return new Dialog(Activity); }
        public void Show(FragmentManager manager, string tag)
        {
            manager.BeginTransaction().Add(this, tag).Commit();
            Dialog = OnCreateDialog(null);
            if (View != null && Dialog.ContentView == null) Dialog.SetContentView(View);
            Dialog.SetCancelable(Cancelable);
            Dialog.DismissEvent += (s, e) => { if (IsAdded) manager.BeginTransaction().Remove(this).Commit(); };
            Dialog.Show();
        }
        public virtual void Dismiss() { Dialog?.Dismiss(); }
        public void DismissAllowingStateLoss() { Dismiss(); }
        public void SetStyle(int style, int theme) { }
        public const int StyleNoTitle = 1, StyleNormal = 0, StyleNoFrame = 2;
    }

    public partial class FragmentActivity : Android.App.Activity
    {
        public FragmentActivity() { }
        protected FragmentActivity(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }
        FragmentManager fragments;
        public FragmentManager SupportFragmentManager { get { return fragments ?? (fragments = new FragmentManager(this, null)); } }
        internal Fragment.State HostState = Fragment.State.Created;

        protected override void OnStart() { base.OnStart(); HostState = Fragment.State.Started; SupportFragmentManager.MoveAll(Fragment.State.Started); }
        protected override void OnResume() { base.OnResume(); HostState = Fragment.State.Resumed; SupportFragmentManager.MoveAll(Fragment.State.Resumed); }
        protected override void OnPause() { HostState = Fragment.State.Started; SupportFragmentManager.MoveAllDown(Fragment.State.Started); base.OnPause(); }
        protected override void OnStop() { HostState = Fragment.State.ActivityCreated; SupportFragmentManager.MoveAllDown(Fragment.State.ActivityCreated); base.OnStop(); }
        protected override void OnDestroy() { HostState = Fragment.State.None; SupportFragmentManager.MoveAllDown(Fragment.State.None); base.OnDestroy(); }
        public override void OnBackPressed()
        {
            if (SupportFragmentManager.BackStackEntryCount > 0) SupportFragmentManager.PopBackStackImmediate();
            else Finish();
        }
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults) { }
        /// <summary>Fragments that have an options menu add their items after the activity's.</summary>
        internal override void RebuildOptionsMenu()
        {
            base.RebuildOptionsMenu();
            foreach (var f in SupportFragmentManager.Fragments.Where(f => f.HasOptionsMenu && f.IsResumed))
                f.OnCreateOptionsMenu(OptionsMenu, MenuInflater);
        }
    }

    public partial class FragmentManager : Java.Lang.Object
    {
        readonly FragmentActivity host;
        readonly Fragment parent;
        readonly List<Fragment> added = new List<Fragment>();
        readonly List<BackStackRecord> backStack = new List<BackStackRecord>();
        public event EventHandler BackStackChanged;

        internal FragmentManager(FragmentActivity host, Fragment parent) { this.host = host; this.parent = parent; }

        public IList<Fragment> Fragments { get { return added.ToList(); } }
        public int BackStackEntryCount { get { return backStack.Count; } }
        public IBackStackEntry GetBackStackEntryAt(int index) { return backStack[index]; }
        public FragmentTransaction BeginTransaction() { return new FragmentTransaction(this); }
        public Fragment FindFragmentByTag(string tag) { return added.LastOrDefault(f => f.Tag == tag) ?? backStack.SelectMany(b => b.Ops).Select(o => o.Fragment).LastOrDefault(f => f.Tag == tag && f.IsAdded); }
        public Fragment FindFragmentById(int id) { return added.LastOrDefault(f => f.containerId == id); }
        public bool ExecutePendingTransactions() { return true; }
        public bool IsDestroyed { get { return host.IsDestroyed; } }
        public void AddOnBackStackChangedListener(IOnBackStackChangedListener l) { BackStackChanged += (s, e) => l.OnBackStackChanged(); }

        Fragment.State Target { get { return parent != null ? (parent.state < host.HostState ? parent.state : host.HostState) : host.HostState; } }

        ViewGroup Container(int id)
        {
            if (id == 0) return null;
            var root = parent != null ? parent.View : host.ContentView;
            return root?.FindViewById(id) as ViewGroup;
        }

        internal void Attach(Fragment f, int containerId, string tag)
        {
            f.manager = this; f.Activity = host; f.ParentFragment = parent; f.containerId = containerId;
            if (tag != null) f.Tag = tag;
            f.IsAdded = true; f.IsRemoving = false;
            added.Add(f);
            f.MoveTo(Target, Container(containerId));
        }

        internal void Detach(Fragment f, bool keep)
        {
            added.Remove(f);
            f.IsRemoving = true;
            f.MoveDown(keep ? Fragment.State.Created : Fragment.State.None);
            f.IsAdded = false;
        }

        internal void MoveAll(Fragment.State s) { foreach (var f in added.ToArray()) f.MoveTo(s, Container(f.containerId)); }
        internal void MoveAllDown(Fragment.State s) { foreach (var f in added.ToArray().Reverse()) f.MoveDown(s); }

        internal void Run(FragmentTransaction t)
        {
            var record = new BackStackRecord { Name = t.BackStackName };
            foreach (var op in t.Ops)
            {
                switch (op.Kind)
                {
                    case OpKind.Add: Attach(op.Fragment, op.ContainerId, op.Tag); break;
                    case OpKind.Replace:
                        foreach (var old in added.Where(x => x.containerId == op.ContainerId).ToArray())
                        {
                            op.Removed.Add(old);
                            Detach(old, t.AddToBack);
                        }
                        Attach(op.Fragment, op.ContainerId, op.Tag);
                        break;
                    case OpKind.Remove: if (added.Contains(op.Fragment)) Detach(op.Fragment, t.AddToBack); break;
                    case OpKind.Hide: op.Fragment.IsHidden = true; if (op.Fragment.View != null) op.Fragment.View.Visibility = ViewStates.Gone; op.Fragment.OnHiddenChanged(true); break;
                    case OpKind.Show: op.Fragment.IsHidden = false; if (op.Fragment.View != null) op.Fragment.View.Visibility = ViewStates.Visible; op.Fragment.OnHiddenChanged(false); break;
                }
                record.Ops.Add(op);
            }
            if (t.AddToBack) { backStack.Add(record); BackStackChanged?.Invoke(this, EventArgs.Empty); }
        }

        public bool PopBackStackImmediate()
        {
            if (backStack.Count == 0) return false;
            var record = backStack[backStack.Count - 1];
            backStack.RemoveAt(backStack.Count - 1);
            foreach (var op in Enumerable.Reverse(record.Ops))
            {
                switch (op.Kind)
                {
                    case OpKind.Add: Detach(op.Fragment, false); break;
                    case OpKind.Replace:
                        Detach(op.Fragment, false);
                        foreach (var old in op.Removed) Attach(old, old.containerId, null);
                        break;
                    case OpKind.Remove: Attach(op.Fragment, op.ContainerId, null); break;
                    case OpKind.Hide: op.Fragment.IsHidden = false; if (op.Fragment.View != null) op.Fragment.View.Visibility = ViewStates.Visible; break;
                    case OpKind.Show: op.Fragment.IsHidden = true; if (op.Fragment.View != null) op.Fragment.View.Visibility = ViewStates.Gone; break;
                }
            }
            BackStackChanged?.Invoke(this, EventArgs.Empty);
            return true;
        }
        public void PopBackStack() { PopBackStackImmediate(); }
        public void PopBackStack(string name, int flags)
        {
            if (name == null) { if (flags == PopBackStackInclusive) while (PopBackStackImmediate()) { } else PopBackStackImmediate(); return; }
            while (backStack.Count > 0 && backStack[backStack.Count - 1].Name != name) PopBackStackImmediate();
            if (flags == PopBackStackInclusive && backStack.Count > 0) PopBackStackImmediate();
        }
        public void PopBackStack(int id, int flags) { PopBackStack(null, flags); }
        public const int PopBackStackInclusive = 1;

        internal enum OpKind { Add, Replace, Remove, Hide, Show }
        internal class Op { public OpKind Kind; public Fragment Fragment; public int ContainerId; public string Tag; public List<Fragment> Removed = new List<Fragment>(); }
        class BackStackRecord : Java.Lang.Object, IBackStackEntry { public string Name { get; set; } public List<Op> Ops = new List<Op>(); public int Id { get { return 0; } } }
        public partial interface IBackStackEntry { string Name { get; } int Id { get; } }
        public partial interface IOnBackStackChangedListener { void OnBackStackChanged(); }
    }

    public partial class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager manager;
        internal readonly List<FragmentManager.Op> Ops = new List<FragmentManager.Op>();
        internal bool AddToBack;
        internal string BackStackName;
        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }
        FragmentTransaction Op(FragmentManager.OpKind k, Fragment f, int id = 0, string tag = null) { Ops.Add(new FragmentManager.Op { Kind = k, Fragment = f, ContainerId = id, Tag = tag }); return this; }
        public FragmentTransaction Add(int containerViewId, Fragment f) { return Op(FragmentManager.OpKind.Add, f, containerViewId); }
        public FragmentTransaction Add(int containerViewId, Fragment f, string tag) { return Op(FragmentManager.OpKind.Add, f, containerViewId, tag); }
        public FragmentTransaction Add(Fragment f, string tag) { return Op(FragmentManager.OpKind.Add, f, 0, tag); }
        public FragmentTransaction Replace(int containerViewId, Fragment f) { return Op(FragmentManager.OpKind.Replace, f, containerViewId); }
        public FragmentTransaction Replace(int containerViewId, Fragment f, string tag) { return Op(FragmentManager.OpKind.Replace, f, containerViewId, tag); }
        public FragmentTransaction Remove(Fragment f) { return Op(FragmentManager.OpKind.Remove, f, f.containerId); }
        public FragmentTransaction Hide(Fragment f) { return Op(FragmentManager.OpKind.Hide, f); }
        public FragmentTransaction Show(Fragment f) { return Op(FragmentManager.OpKind.Show, f); }
        public FragmentTransaction Detach(Fragment f) { return Remove(f); }
        public FragmentTransaction Attach(Fragment f) { return Op(FragmentManager.OpKind.Add, f, f.containerId); }
        public FragmentTransaction AddToBackStack(string name) { AddToBack = true; BackStackName = name; return this; }
        public FragmentTransaction SetCustomAnimations(int enter, int exit) { return this; }
        public FragmentTransaction SetCustomAnimations(int enter, int exit, int popEnter, int popExit) { return this; }
        public FragmentTransaction SetTransition(int transit) { return this; }
        public FragmentTransaction DisallowAddToBackStack() { return this; }
        public FragmentTransaction SetReorderingAllowed(bool b) { return this; }
        public const int TransitFragmentOpen = 4097, TransitFragmentFade = 4099, TransitFragmentClose = 8194;
        public int Commit() { manager.Run(this); return 0; }
        public int CommitAllowingStateLoss() { return Commit(); }
        public void CommitNow() { Commit(); }
        public void CommitNowAllowingStateLoss() { Commit(); }
    }
}

namespace Android.Support.V7.App
{
    public partial class AppCompatActivity : Android.Support.V4.App.FragmentActivity
    {
        public AppCompatActivity() { }
        protected AppCompatActivity(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }
        ActionBar actionBar;
        public ActionBar SupportActionBar { get { return actionBar; } }
        public void SetSupportActionBar(Android.Support.V7.Widget.Toolbar toolbar) { actionBar = new ActionBar(toolbar); }
        public virtual bool OnSupportNavigateUp() { return false; }
        public void SupportInvalidateOptionsMenu() { InvalidateOptionsMenu(); }
    }

    public partial class ActionBar : Java.Lang.Object
    {
        readonly Android.Support.V7.Widget.Toolbar toolbar;
        public ActionBar(Android.Support.V7.Widget.Toolbar toolbar) { this.toolbar = toolbar; }
        public string Title { get { return toolbar?.Title; } set { if (toolbar != null) toolbar.Title = value; } }
        public string Subtitle { get { return toolbar?.Subtitle; } set { if (toolbar != null) toolbar.Subtitle = value; } }
        public bool IsShowing { get; private set; } = true;
        public void SetDisplayHomeAsUpEnabled(bool b) { }
        public void SetHomeButtonEnabled(bool b) { }
        public void SetDisplayShowTitleEnabled(bool b) { }
        public void SetDisplayShowHomeEnabled(bool b) { }
        public void SetHomeAsUpIndicator(int resId) { }
        public void SetHomeAsUpIndicator(Android.Graphics.Drawables.Drawable d) { }
        public void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable d) { }
        public void Show() { IsShowing = true; }
        public void Hide() { IsShowing = false; }
        public float Elevation { get; set; }
    }

    public partial class AppCompatDialog : Dialog
    {
        public AppCompatDialog(Context context) : base(context) { }
        public AppCompatDialog(Context context, int theme) : base(context) { }
    }

    /// <summary>An alert dialog with title, message and up to three buttons, built by its Builder.</summary>
    public partial class AlertDialog : AppCompatDialog
    {
        public AlertDialog(Context context) : base(context) { }
        public string Message { get; internal set; }
        public readonly Dictionary<int, (string text, EventHandler<DialogClickEventArgs> handler)> Buttons = new Dictionary<int, (string, EventHandler<DialogClickEventArgs>)>();
        public string[] Items { get; internal set; }
        public EventHandler<DialogClickEventArgs> ItemsHandler { get; internal set; }
        public void SetMessage(string message) { Message = message; }
        public void SetView(View view) { SetContentView(view); }
        public void SetButton(int which, string text, EventHandler<DialogClickEventArgs> handler) { Buttons[which] = (text, handler); }
        public Android.Widget.Button GetButton(int which) { return Buttons.ContainsKey(which) ? new Android.Widget.Button(Context) { Text = Buttons[which].text } : null; }
        /// <summary>Presses a button as a user would: its handler runs, then the dialog closes.</summary>
        public void Press(int which)
        {
            if (!Buttons.TryGetValue(which, out var b)) return;
            b.handler?.Invoke(this, new DialogClickEventArgs(which));
            Dismiss();
        }
        public void ChooseItem(int index) { ItemsHandler?.Invoke(this, new DialogClickEventArgs(index)); Dismiss(); }

        public partial class Builder : Java.Lang.Object
        {
            readonly AlertDialog dialog;
            public Builder(Context context) { dialog = new AlertDialog(context); }
            public Builder(Context context, int theme) : this(context) { }
            public Builder SetTitle(string title) { dialog.SetTitle(title); return this; }
            public Builder SetTitle(int resId) { dialog.SetTitle(dialog.Context.Resources.GetString(resId)); return this; }
            public Builder SetMessage(string message) { dialog.Message = message; return this; }
            public Builder SetMessage(Java.Lang.ICharSequence message) { dialog.Message = message?.ToString(); return this; }
            public Builder SetView(View view) { dialog.SetContentView(view); return this; }
            public Builder SetView(int layoutResId) { dialog.SetContentView(layoutResId); return this; }
            public Builder SetCancelable(bool b) { dialog.SetCancelable(b); return this; }
            public Builder SetIcon(int resId) { return this; }
            public Builder SetIcon(Android.Graphics.Drawables.Drawable icon) { return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> h) { dialog.Buttons[-1] = (text, h); return this; }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> h) { dialog.Buttons[-2] = (text, h); return this; }
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> h) { dialog.Buttons[-3] = (text, h); return this; }
            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> h) { dialog.Items = items; dialog.ItemsHandler = h; return this; }
            public Builder SetOnDismissListener(IDialogInterfaceOnDismissListener l) { dialog.DismissEvent += (s, e) => l.OnDismiss(dialog); return this; }
            public AlertDialog Create() { return dialog; }
            public AlertDialog Show() { dialog.Show(); return dialog; }
        }
    }
}

namespace Android.Content
{
    public partial interface IDialogInterfaceOnDismissListener { void OnDismiss(Android.App.IDialogInterface dialog); }
    public static partial class DialogInterface { public const int ButtonPositive = -1, ButtonNegative = -2, ButtonNeutral = -3; }
}

namespace Android.Support.V4.App
{
    public partial class ActivityCompat : Java.Lang.Object { }
    public partial class TaskStackBuilder : Java.Lang.Object { }
}
