using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// The home tab of a signed-in user: a summary of the Inbox with its latest mails, and the ways
    /// into the mail screens (Inbox, sent mails, outbox, search, compose, share location).
    /// Pulling down fetches new Inbox mail; an empty store fetches it on its own.
    /// </summary>
    public class Fragment_Home : BaseFragment, IMailUpdate
    {
        /// <summary>
        /// How many of the newest mails the home list shows; the rest are one tap away in the Inbox.
        /// </summary>
        const int LatestCount = 5;

        View view;
        SwipeRefreshLayout swipeRefreshLayout;
        RecyclerView listview;
        TextView summary;
        TextView header;
        TextView viewall;
        TextView inbox;
        TextView sent;
        TextView outbox;
        TextView search;
        TextView compose;
        TextView location;
        Snackbar snackLoc;
        MailStatusReceiver receiver;
        List<SMailTable> mails = new List<SMailTable>();
        List<SMailTable> latest = new List<SMailTable>();
        string labelsLanguage;
        bool loaded;

        public override string GetTag()
        {
            return HomeTabs.Home.ToString();
        }

        public override string GetTitle()
        {
            return SharedConstants.appName;
        }

        /// <summary>
        /// Back on the home screen leaves the app.
        /// </summary>
        public override bool OnBackPressed()
        {
            return false;
        }

        public override void CheckPermissions()
        {
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            if (view == null)
            {
                view = inflater.Inflate(Resource.Layout.Fragment_Home, container, false);
                try
                {
                    Init();
                    Utility.UpdateHockey("Home Page View", Mail.CurrentUser.Address, true);
                }
                catch (Exception ex)
                {
                    Toast.MakeText(CompatActivity, ex.Message, ToastLength.Short).Show();
                    Utility.UpdateHockey("InitError", new Dictionary<string, string>() { { "Screen", "Fragment_Home" }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }, { "Error", ex.Message } }, true);
                }
            }
            return view;
        }

        void Init()
        {
            swipeRefreshLayout = view.FindViewById<SwipeRefreshLayout>(Resource.Id.swipeContainer);
            listview = view.FindViewById<RecyclerView>(Resource.Id.listview);
            summary = view.FindViewById<TextView>(Resource.Id.home_summary);
            header = view.FindViewById<TextView>(Resource.Id.home_header);
            viewall = view.FindViewById<TextView>(Resource.Id.home_viewall);
            inbox = view.FindViewById<TextView>(Resource.Id.home_inbox);
            sent = view.FindViewById<TextView>(Resource.Id.home_sent);
            outbox = view.FindViewById<TextView>(Resource.Id.home_outbox);
            search = view.FindViewById<TextView>(Resource.Id.home_search);
            compose = view.FindViewById<TextView>(Resource.Id.home_compose);
            location = view.FindViewById<TextView>(Resource.Id.home_location);
            listview.SetLayoutManager(new LinearLayoutManager(CompatActivity));
            listview.HasFixedSize = true;
            SetLabels();
            swipeRefreshLayout.SetColorSchemeColors(global::Android.Graphics.Color.ParseColor(ColorHelper.Color_Pink), global::Android.Graphics.Color.ParseColor(ColorHelper.Color_Purple), global::Android.Graphics.Color.ParseColor(ColorHelper.Color_Green), global::Android.Graphics.Color.ParseColor(ColorHelper.Color_Yellow));
            swipeRefreshLayout.Refresh += (object sender, EventArgs e) => Refresh();
            viewall.Click += (object sender, EventArgs e) => OpenFolder(LanguageConstants.Label_Inbox, "Inbox");
            inbox.Click += (object sender, EventArgs e) => OpenFolder(LanguageConstants.Label_Inbox, "Inbox");
            sent.Click += (object sender, EventArgs e) => OpenFolder(LanguageConstants.Label_SentMails, "Sent Items");
            outbox.Click += (object sender, EventArgs e) => backHandlerInterface.ReplaceFragment(LanguageConstants.Label_Outbox, backHandlerInterface.GetFragment(new Fragment_SentLocal(), null), true);
            search.Click += (object sender, EventArgs e) => backHandlerInterface.ReplaceFragment(LanguageConstants.Label_SearchMails, backHandlerInterface.GetFragment(new Fragment_SearchMail(), new Dictionary<string, object>() { { "FolderName", "Inbox" } }), true);
            compose.Click += (object sender, EventArgs e) => StartActivity(new Intent(CompatActivity, typeof(SendMail)));
            location.Click += Location_Click;
            // The refresh task's end message stops the spinner; deletes and new mail reload the
            // summary.
            receiver = new MailStatusReceiver(status =>
            {
                switch (status)
                {
                    case "ForegroundMailsEnded_Upwards":
                        swipeRefreshLayout.Refreshing = false;
                        break;
                    case "DeletedMails":
                    case "DeletedMails_List":
                    case "NewMails":
                        RefreshData();
                        break;
                }
            });
        }

        /// <summary>
        /// Opens a mail folder's list screen.
        /// </summary>
        void OpenFolder(string title, string foldername)
        {
            backHandlerInterface.ReplaceFragment(title, backHandlerInterface.GetFragment(new Fragment_IFolders(), new Dictionary<string, object>() { { "Title", title }, { "FolderName", foldername } }), true);
        }

        void Location_Click(object sender, EventArgs e)
        {
            try
            {
                new LocationHelper(this, false).GetLocation();
            }
            catch (Exception ex)
            {
                Toast.MakeText(CompatActivity, ex.Message, ToastLength.Short).Show();
                Utility.UpdateHockey("HomeLocationError", new Dictionary<string, string>() { { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }, { "Error", ex.Message } }, true);
            }
        }

        /// <summary>
        /// Reads the stored Inbox in the background; ClickMails_All gets the result.
        /// </summary>
        public void RefreshData()
        {
            TaskHelper.StartAsyncTaskinParallel(new RefreshTaskSmartScreenLocal(this), CompatActivity);
        }

        /// <summary>
        /// Fetches Inbox mail newer than the stored ones. Offline, the spinner stops at once with
        /// the no-internet message.
        /// </summary>
        public void Refresh()
        {
            if (((App)global::Android.App.Application.Context).IsInternetWorking)
            {
                swipeRefreshLayout.Refreshing = true;
                TaskHelper.Run_ForeGround_RefreshTask_Upwards(CompatActivity.ApplicationContext, "Inbox", this);
            }
            else
            {
                swipeRefreshLayout.Refreshing = false;
                Toast.MakeText(CompatActivity, LanguageConstants.Toast_Internet_NotWorking, ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// All stored Inbox mails, from RefreshTaskSmartScreenLocal. The first load of an empty
        /// store fetches the Inbox from the server.
        /// </summary>
        public void ClickMails_All(List<SMailTable> items)
        {
            mails = items ?? new List<SMailTable>();
            SetMails();
            if (!loaded && mails.Count < 1)
            {
                Refresh();
            }
            loaded = true;
        }

        /// <summary>
        /// The summary line and the newest mails, newest first as the store gives them.
        /// </summary>
        public void SetMails()
        {
            if (view == null)
            {
                return;
            }
            var stored = mails.Where(x => x != null).ToList();
            summary.Text = string.Format("{0}: {1}", LanguageConstants.Label_Inbox, stored.Count);
            latest = stored.Take(LatestCount).ToList();
            if (latest.Count < 1)
            {
                listview.SetAdapter(new EmptyViewAdapter(CompatActivity, LanguageConstants.NotFound_Mails));
                viewall.Visibility = ViewStates.Gone;
                return;
            }
            var adapter = new MailInboxAdapterAlter(CompatActivity, latest, "Inbox", true);
            adapter.ItemClick += Adapter_ItemClick;
            listview.SetAdapter(adapter);
            viewall.Visibility = ViewStates.Visible;
        }

        void Adapter_ItemClick(object sender, int e)
        {
            var item = latest[e];
            backHandlerInterface.ReplaceFragment(LanguageConstants.Label_ReadMail, backHandlerInterface.GetFragment(new Fragment_MailDetail(), new Dictionary<string, object>() { { "email", Mail.CurrentUser.Address }, { "Body", item.Uuid } }), true);
        }

        public void AddItemNotify(bool isadded)
        {
        }

        public void AddMailsToTop(List<SMailTable> list)
        {
            if (list != null && list.Count > 0)
            {
                // The background refresh may have stored and shown the same mails meanwhile.
                mails.RemoveAll(x => x != null && list.Any(y => y.Uuid == x.Uuid));
                mails.InsertRange(0, list);
                SetMails();
            }
        }

        public void AddMailsToBottom(List<SMailTable> list)
        {
            if (list != null && list.Count > 0)
            {
                mails.AddRange(list);
                SetMails();
            }
        }

        /// <summary>
        /// Shows the location progress unless the lookup is silent.
        /// </summary>
        public void showSnackLoc(string text, bool issilent)
        {
            if (issilent || view == null)
            {
                return;
            }
            snackLoc = Snackbar.Make(view, text, Snackbar.LengthIndefinite);
            snackLoc.Show();
        }

        public void hideSnackLoc()
        {
            if (snackLoc != null && snackLoc.IsShown)
            {
                snackLoc.Dismiss();
            }
        }

        /// <summary>
        /// Texts in the current language; update also reloads the summary (LabelTaskSmart, after
        /// the language changed).
        /// </summary>
        public override void SetLabels(bool update = false)
        {
            if (view == null || summary == null)
            {
                return;
            }
            labelsLanguage = LanguageConstants.CurrentLanguage;
            header.Text = LanguageConstants.Header_Latestmails;
            viewall.Text = LanguageConstants.Label_ViewAll;
            inbox.Text = LanguageConstants.Label_Inbox;
            sent.Text = LanguageConstants.Label_SentMails;
            outbox.Text = LanguageConstants.Label_Outbox;
            search.Text = LanguageConstants.Label_SearchMails;
            compose.Text = LanguageConstants.Label_ComposeMail;
            location.Text = LanguageConstants.Share_Loc_Mail_Sub;
            if (update)
            {
                RefreshData();
            }
        }

        /// <summary>
        /// Reloads the summary on every return (a mail may have been read or deleted meanwhile);
        /// a language changed elsewhere relabels the screen through LabelTaskSmart.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            backHandlerInterface.SetTitle(GetTitle());
            if (receiver == null)
            {
                return;
            }
            CompatActivity.RegisterReceiver(receiver, MailStatusReceiver.Filter());
            if (labelsLanguage != LanguageConstants.CurrentLanguage)
            {
                TaskHelper.StartAsyncTaskinParallel(new LabelTaskSmart(this), CompatActivity);
            }
            else
            {
                RefreshData();
            }
        }

        public override void OnPause()
        {
            base.OnPause();
            hideSnackLoc();
            try
            {
                if (receiver != null)
                {
                    CompatActivity.UnregisterReceiver(receiver);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
