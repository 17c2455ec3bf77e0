using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Com.Nostra13.Universalimageloader.Core;
using Newtonsoft.Json;
using Shared.Sydero.Android.Utilities;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// The launcher: signs the user in or shows the home screen with its tabs, hosts every other
    /// screen as a fragment, and routes the intents that reach the app.
    /// </summary>
    [Activity(Label = "Wondermail", MainLauncher = true, Theme = "@style/Theme.AppCompat.Light.NoActionBar.FullScreen", ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTop)]
    public class MainActivity : AppCompatActivity, BackHandlerInterface
    {
        DrawerLayout drawer;
        Toolbar toolbar;
        TabLayout tabs;
        Snackbar snackbar;
        LockScreenHelper lockScreenHelper;
        SmsNotificationReceiver smsReceiver;
        MailStatusReceiver mailStatusReceiver;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Activity_Main);

            drawer = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
            toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            tabs = FindViewById<TabLayout>(Resource.Id.tabs);
            SetSupportActionBar(toolbar);
            toolbar.NavigationClick += (sender, e) => OpenDrawer();
            InitDrawer();

            Folder.Init_DB_Common(this);
            LanguageConstants.GetLabels(Utility.GetSavedReference(this, "Language_Key", LanguageConstants.Language_English));
            // A restart (after switching or removing an account) reloads every account from the store.
            App.InitLoginChanged();
            new InternalDBOperations(this).PerformOSSpecific(Folder.OldVersion_Common);

            var filter = new IntentFilter();
            // SmsConfirm and SmsCancel go to the manifest receiver only: it sends the SMS itself.
            foreach (var action in new[] { Constants.SmsNotificationRunTask, Constants.SmsNotificationAsk, Constants.RefreshTask_Status, Constants.SendTask_Status,
                Constants.SmsNotificationOnline, Constants.SmsNotificationReceiver, Constants.SmsNotificationAction_Cancel, Constants.SmsNotificationAction_Send })
                filter.AddAction(action);
            RegisterReceiver(smsReceiver = new SmsNotificationReceiver(this), filter);
            RegisterReceiver(mailStatusReceiver = new MailStatusReceiver(HandleMailStatus), MailStatusReceiver.Filter());

            foreach (HomeTabs tab in Enum.GetValues(typeof(HomeTabs)))
            {
                var view = LayoutInflater.Inflate(tab == HomeTabs.Home ? Resource.Layout.tab_home_icon : Resource.Layout.tab_business_icon, null);
                tabs.AddTab(tabs.NewTab().SetText(tab.ToString()).SetTag(tab.ToString()).SetCustomView(view), false);
            }
            tabs.TabSelected += (sender, e) =>
            {
                var tab = (HomeTabs)Enum.Parse(typeof(HomeTabs), e.Tab.Tag.ToString());
                if (GetFragmentByTag<BaseFragment>(tab) == null)
                    ReplaceTabFragment(tab, null, tab != HomeTabs.Home);
            };

            Route(Intent);
        }

        protected override void OnDestroy()
        {
            if (smsReceiver != null)
                UnregisterReceiver(smsReceiver);
            if (mailStatusReceiver != null)
                UnregisterReceiver(mailStatusReceiver);
            base.OnDestroy();
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            Intent = intent;
            Route(intent);
        }

        /// <summary>
        /// With no signed-in user, or when another number is being added, the sign-in screen shows;
        /// otherwise the home screen.
        /// </summary>
        void Route(Intent intent)
        {
            if (Mail.CurrentUser == null || intent.HasExtra("AddAccount"))
            {
                ShowLogin();
                return;
            }
            bool started = !(SupportFragmentManager.FindFragmentById(Resource.Id.frame_container) is BaseFragment) || SupportFragmentManager.FindFragmentById(Resource.Id.frame_container) is Fragment_Login;
            if (started)
            {
                SetHomeFragment();
                Utility.InitServ(this, false);
                // A return from sending keeps the screen as it is without another refresh.
                if (intent.GetStringExtra("sendmail") != "norefresh")
                    TaskHelper.RunBackgroundTasks(this);
                // The device's contacts are copied in for the contacts screen and suggestions.
                TaskHelper.Run_ContactTask(this);
            }
            UpdateMenu();

            if (intent.Data != null)
            {
                // A link's first path segment names the screen, e.g. /compose.
                ActNamesRefer.PerformAction(intent.Data.PathSegments.FirstOrDefault(), this);
            }
            else if (intent.HasExtra("NotificationData"))
            {
                ShowNotificationDialog(JsonConvert.DeserializeObject<NotificationContent>(intent.GetStringExtra("NotificationData")));
            }
            else if (intent.GetStringExtra("Screen") == "Fragment_BusinessInbox")
            {
                ReplaceFragment(LanguageConstants.Label_BusinessMails, GetFragment(new Fragment_BusinessInbox(), new Dictionary<string, object> { { "email", intent.GetStringExtra("email") } }));
            }
            else if (intent.GetStringExtra("Screen") == "Fragment_BusinessMailDetail")
            {
                ReplaceFragment(LanguageConstants.Label_ReadMail, GetFragment(new Fragment_BusinessMailDetail(), new Dictionary<string, object>
                {
                    { "email", intent.GetStringExtra("email") },
                    { "inbox", true },
                    { "Body", intent.GetStringExtra("Body") }
                }));
            }
            else if (intent.HasExtra(Constants.OtherAccountAdded))
            {
                // A newly linked account loads its mail at once.
                App.InitLoginChanged();
                TaskHelper.Run_RefreshTaskOthers(this);
            }
        }

        /// <summary>
        /// The pop-up of a tapped push notification, by its type.
        /// </summary>
        void ShowNotificationDialog(NotificationContent content)
        {
            if (content == null)
                return;
            switch (content.type)
            {
                case "RPush_Url":
                    new RichDialogs(this).Createdialogue_Link(content);
                    break;
                case "RPush_Img":
                    new RichDialogs(this).Createdialogue_Img(content);
                    break;
                case "RPush_ITxt":
                    new RichDialogs(this).Createdialogue_TImg(content);
                    break;
                case "Tips1":
                    new TipsDialog(this).Createdialogue1(content);
                    break;
                case "Tips2":
                    new TipsDialog(this).Createdialogue2(content, ImageLoader.Instance.LoadImageSync(content.url));
                    break;
                case "BigPicture":
                    new TipsDialog(this).Createdialogue4(content);
                    break;
                case "ActWindow_New":
                    new TipsDialog(this).Createdialogue3(content);
                    break;
                default:
                    new TipsDialog(this).Createdialogue(content);
                    break;
            }
        }

        /// <summary>
        /// Sorts the device's SMS in the background, then analyses them for the screens.
        /// </summary>
        public void FilterSMS(bool showdialog, bool issilent, BuzzHolderHelper.StoreBuzzType type)
        {
            System.Threading.Tasks.Task.Run(() =>
            {
                BuzzHolderHelper.StoreBusinessUi(this, "FilterSMS", type);
                RunOnUiThread(() =>
                {
                    if (!IsDestroyed)
                        TaskHelper.Run_AnalyzeSMSTask(this, issilent, AnalyzeSmsTask.Screen_All);
                });
            });
        }

        /// <summary>
        /// The broadcasts of the send and refresh tasks and the SMS notifications, while the
        /// activity runs.
        /// </summary>
        public void HandleBroadcastSMS(Intent intent, string action)
        {
            switch (action)
            {
                case Constants.RefreshTask_Status:
                    ShowStatus(intent.GetStringExtra(Constants.RefreshTask_Message), Constants.RefreshTask_Status_Dismiss);
                    break;
                case Constants.SendTask_Status:
                    ShowStatus(intent.GetStringExtra(Constants.SendTask_Message), Constants.SendTask_Status_Dismiss);
                    break;
                case Constants.SmsNotificationRunTask:
                    TaskHelper.Run_SendTask(this, true);
                    break;
                case Constants.SmsNotificationAsk:
                    new SmsAskDialog(this).Createdialogue((sender, e) => TaskHelper.Run_SendTask(this, true), 0);
                    break;
                case Constants.SmsNotificationOnline:
                    ((App)Application).SetConnection();
                    break;
            }
        }

        /// <summary>
        /// The mail tasks' messages (ServiceHelper) for the screen on show: a folder list's spinner
        /// follows its refresh, a delete reloads the list, saved inline images show in the open mail, a
        /// download updates the attachment row.
        /// </summary>
        void HandleMailStatus(string status)
        {
            var current = SupportFragmentManager.FindFragmentById(Resource.Id.frame_container);
            switch (status)
            {
                case Constants.ForegroundMailsStarted_Upwards:
                case Constants.ForegroundMailsEnded_Upwards:
                case Constants.ForegroundMailsStarted_Downwards:
                case Constants.ForegroundMailsEnded_Downwards:
                    (current as Fragment_IFolders)?.ChangeVisibilityCard();
                    break;
                case "DeletedMails":
                case "DeletedMails_List":
                    var folder = current as Fragment_IFolders;
                    if (folder != null && folder.model_inbox != null)
                    {
                        folder.model_inbox.SetMails();
                        folder.SetMails();
                    }
                    break;
                case "InlineCompleted":
                    // The page shows the inline images saved after it was first loaded.
                    (current as Fragment_MailDetail)?.web?.Reload();
                    break;
                case "DownloadCompleted":
                    var detail = current as Fragment_MailDetail;
                    if (detail != null && detail.model_mail != null && detail.model_mail.AttachCount > 0)
                    {
                        detail.model_mail.RefreshAttachments();
                        detail.SetAttachments();
                    }
                    break;
            }
        }

        void ShowStatus(string message, string dismiss)
        {
            if (string.IsNullOrEmpty(message) || message == dismiss)
                HideSnack();
            else if (!message.StartsWith(Constants.SendTask_Status))
                ShowSnack(message, Snackbar.LengthShort, null, null);
        }

        void ShowLogin()
        {
            toolbar.Visibility = ViewStates.Gone;
            tabs.Visibility = ViewStates.Gone;
            drawer.SetDrawerLockMode(DrawerLayout.LockModeLockedClosed);
            ClearBackStack();
            SupportFragmentManager.BeginTransaction().Replace(Resource.Id.frame_container, new Fragment_Login(), nameof(Fragment_Login)).Commit();
        }

        public override void OnBackPressed()
        {
            if (drawer.IsDrawerOpen((int)GravityFlags.Start))
            {
                drawer.CloseDrawers();
                return;
            }
            // The current screen handles Back first; one that does not leaves the app.
            var current = SupportFragmentManager.FindFragmentById(Resource.Id.frame_container) as BaseFragment;
            if (current != null && current.OnBackPressed())
                return;
            Finish();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // The lock screen's result goes to the screen that asked for it.
            if (requestCode == LockScreenHelper.LockScreenRequestId)
            {
                var current = SupportFragmentManager.FindFragmentById(Resource.Id.frame_container);
                var target = current?.ChildFragmentManager.Fragments.FirstOrDefault(f => f.IsResumed) ?? current;
                target?.OnActivityResult(requestCode, (int)resultCode, data);
            }
        }

        public void ReplaceTabFragment(HomeTabs tabs, IDictionary<string, object> keyValuePairs = null, bool addtobackstack = true)
        {
            BaseFragment fragment;
            switch (tabs)
            {
                case HomeTabs.Home:
                    fragment = new Fragment_Home();
                    break;
                case HomeTabs.Dashboard:
                    fragment = new Fragment_Dashboard();
                    break;
                default:
                    fragment = new Fragment_MySMS();
                    break;
            }
            ShowHome();
            var transaction = SupportFragmentManager.BeginTransaction().Replace(Resource.Id.frame_container, GetFragment(fragment, keyValuePairs), tabs.ToString());
            if (addtobackstack)
                transaction.AddToBackStack(tabs.ToString());
            transaction.Commit();
            var tab = this.tabs.GetTabAt((int)tabs);
            if (!tab.IsSelected)
                tab.Select();
            SetTitle(fragment.GetTitle());
            InvalidateOptionsMenu();
        }

        void ShowHome()
        {
            toolbar.Visibility = ViewStates.Visible;
            tabs.Visibility = ViewStates.Visible;
            drawer.SetDrawerLockMode(DrawerLayout.LockModeUnlocked);
        }

        public void ReplaceFragment(string Title, global::Android.Support.V4.App.Fragment fragment, bool addtobackstack = true)
        {
            var transaction = SupportFragmentManager.BeginTransaction().Replace(Resource.Id.frame_container, fragment);
            if (addtobackstack)
                transaction.AddToBackStack(Title);
            transaction.Commit();
            SetTitle(Title);
            InvalidateOptionsMenu();
        }

        /// <summary>
        /// The menu is the current screen's, unless that screen has hidden it.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            var current = SupportFragmentManager.FindFragmentById(Resource.Id.frame_container);
            if (current != null && current.IsMenuVisible)
                current.OnCreateOptionsMenu(menu, MenuInflater);
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var current = SupportFragmentManager.FindFragmentById(Resource.Id.frame_container);
            return (current != null && current.OnOptionsItemSelected(item)) || base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Go to Home Screen: the back stack is cleared and the Home tab shows.
        /// </summary>
        public void SetHomeFragment()
        {
            ClearBackStack();
            ReplaceTabFragment(HomeTabs.Home, null, false);
        }

        public void PopBackStack()
        {
            SupportFragmentManager.PopBackStackImmediate();
            var current = SupportFragmentManager.FindFragmentById(Resource.Id.frame_container) as BaseFragment;
            if (current != null)
            {
                SetTitle(current.GetTitle());
                // Only a tab's own screen selects its tab; any other screen popped back to stays.
                HomeTabs home;
                var tab = Enum.TryParse(current.Tag, out home) ? tabs.GetTabAt((int)home) : null;
                if (tab != null && !tab.IsSelected)
                    tab.Select();
            }
            InvalidateOptionsMenu();
        }

        public void SetTitle(string title)
        {
            if (SupportActionBar != null)
                SupportActionBar.Title = title;
        }

        /// <summary>
        /// Adds the values to the fragment's arguments and returns the same fragment.
        /// </summary>
        public BaseFragment GetFragment(BaseFragment fragment, IDictionary<string, object> keyValuePairs)
        {
            var bundle = fragment.Arguments ?? new Bundle();
            if (keyValuePairs != null)
            {
                foreach (var pair in keyValuePairs)
                {
                    if (pair.Value is string)
                        bundle.PutString(pair.Key, (string)pair.Value);
                    else if (pair.Value is bool)
                        bundle.PutBoolean(pair.Key, (bool)pair.Value);
                    else if (pair.Value is long)
                        bundle.PutLong(pair.Key, (long)pair.Value);
                    else if (pair.Value is int)
                        bundle.PutInt(pair.Key, (int)pair.Value);
                    else if (pair.Value is IList<string>)
                        bundle.PutStringArrayList(pair.Key, (IList<string>)pair.Value);
                    else if (pair.Value != null)
                        bundle.PutString(pair.Key, pair.Value.ToString());
                }
            }
            fragment.Arguments = bundle;
            return fragment;
        }

        public void DisplayMenu(BaseFragment fragment, bool show)
        {
            fragment.SetMenuVisibility(show);
            InvalidateOptionsMenu();
        }

        public void ClearBackStack()
        {
            while (SupportFragmentManager.BackStackEntryCount > 0)
                SupportFragmentManager.PopBackStackImmediate();
        }

        public void SetLabels()
        {
            var current = SupportFragmentManager.FindFragmentById(Resource.Id.frame_container) as BaseFragment;
            if (current != null)
            {
                current.SetLabels();
                if (!(current is Fragment_Login))
                    SetTitle(current.GetTitle());
            }
            UpdateMenu();
        }

        public View SnackParent()
        {
            return FindViewById(Resource.Id.frame_container);
        }

        public void ShowHideKeyBoard(bool show)
        {
            var imm = (InputMethodManager)GetSystemService(InputMethodService);
            if (show)
                imm.ShowSoftInput(CurrentFocus ?? SnackParent(), ShowFlags.Implicit);
            else
                imm.HideSoftInputFromWindow(SnackParent().WindowToken, HideSoftInputFlags.None);
        }

        public void ShowSnack(string input, int length, string action, Action<View> handler)
        {
            snackbar = Snackbar.Make(SnackParent(), input, length);
            if (!string.IsNullOrEmpty(action))
                snackbar.SetAction(action, handler);
            snackbar.Show();
        }

        public void HideSnack()
        {
            snackbar?.Dismiss();
        }

        public LockScreenHelper GetLockScreen()
        {
            return lockScreenHelper ?? (lockScreenHelper = new LockScreenHelper(this));
        }

        /// <summary>
        /// Clears the brand colour when null, app-wide.
        /// </summary>
        public void ChangeAppColor(string color)
        {
            ChangeAppColor(string.IsNullOrEmpty(color) ? Resources.GetColor(Resource.Color.colorPrimary) : Color.ParseColor(color));
        }

        public void ChangeAppColor(Color color)
        {
            toolbar.SetBackgroundColor(color);
            tabs.SetBackgroundColor(color);
        }

        public void OpenDrawer()
        {
            drawer.OpenDrawer((int)GravityFlags.Start);
        }

        /// <summary>
        /// The drawer's items: each closes the drawer and opens its screen or dialog.
        /// </summary>
        void InitDrawer()
        {
            var items = new Dictionary<int, Action>
            {
                { Resource.Id.pincard, () => new ShowPinDialog(this).Createdialogue() },
                { Resource.Id.nav_name, () => new ChangeDialog(this).CreateDialogue_ChangeName() },
                { Resource.Id.nav_accounts, () => ActNamesRefer.PerformAction(nameof(ActNames.accounts), this) },
                { Resource.Id.nav_contacts, () => ActNamesRefer.PerformAction(nameof(ActNames.contacts), this) },
                { Resource.Id.nav_settings, () => ActNamesRefer.PerformAction(nameof(ActNames.settings), this) },
                { Resource.Id.nav_invite, () => ActNamesRefer.PerformAction(nameof(ActNames.refer), this) },
                { Resource.Id.nav_inviteid, () => ActNamesRefer.PerformAction(nameof(ActNames.shareid), this) },
                { Resource.Id.nav_explore, () => ActNamesRefer.PerformAction(nameof(ActNames.explore), this) },
            };
            foreach (var item in items)
            {
                var open = item.Value;
                FindViewById(item.Key).Click += (sender, e) =>
                {
                    drawer.CloseDrawers();
                    open();
                };
            }
        }

        /// <summary>
        /// Shows the signed-in account's name and number at the top of the drawer, and the drawer's
        /// labels in the current language.
        /// </summary>
        public void UpdateMenu()
        {
            if (Mail.CurrentUser == null)
                return;
            FindViewById<TextView>(Resource.Id.profile_name).Text = Mail.CurrentUser.Name;
            FindViewById<TextView>(Resource.Id.profile_phone).Text = Mail.CurrentUser.Address;
            FindViewById<TextView>(Resource.Id.pintitle).Text = LanguageConstants.Label_ShowPin;
            FindViewById<TextView>(Resource.Id.nav_name).Text = LanguageConstants.Label_NameChange;
            FindViewById<TextView>(Resource.Id.nav_accounts).Text = LanguageConstants.Label_Accounts;
            FindViewById<TextView>(Resource.Id.nav_contacts).Text = LanguageConstants.Label_Contacts;
            FindViewById<TextView>(Resource.Id.nav_settings).Text = LanguageConstants.Label_Settings;
            FindViewById<TextView>(Resource.Id.nav_invite).Text = LanguageConstants.Label_Invite;
            FindViewById<TextView>(Resource.Id.nav_inviteid).Text = LanguageConstants.Label_InviteId;
            FindViewById<TextView>(Resource.Id.nav_explore).Text = LanguageConstants.Label_Explore;
        }

        public T GetFragmentByTag<T>(HomeTabs tab) where T : global::Android.Support.V4.App.Fragment
        {
            return SupportFragmentManager.FindFragmentByTag(tab.ToString()) as T;
        }

        /// <summary>
        /// Shows the count on the tab's badge; zero hides it.
        /// </summary>
        public void SetTabCount(int tabIndex, int count)
        {
            var badge = tabs.GetTabAt(tabIndex)?.CustomView?.FindViewById<TextView>(Resource.Id.tab_count);
            if (badge != null)
            {
                badge.Text = count.ToString();
                badge.Visibility = count > 0 ? ViewStates.Visible : ViewStates.Gone;
            }
        }
    }
}
