using Android.OS;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// The outbox: every mail queued on this device, newest first, with whether it has been sent.
    /// The list reloads when the send task reports "SentMails"; a tap opens the mail's status.
    /// </summary>
    public class Fragment_SentLocal : BaseFragment
    {
        RecyclerView listview;
        SwipeRefreshLayout swipeRefreshLayout;
        SentLocalAdapter adapter;
        List<OfflineSend> items = new List<OfflineSend>();
        MailStatusReceiver receiver;
        View View;

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            menu.Clear();
            base.OnCreateOptionsMenu(menu, inflater);
        }

        public override void CheckPermissions()
        {
        }

        public override string GetTag()
        {
            return Class.SimpleName;
        }

        public override string GetTitle()
        {
            return LanguageConstants.Label_Outbox;
        }

        public override bool OnBackPressed()
        {
            backHandlerInterface.PopBackStack();
            return true;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            if (View == null)
            {
                backHandlerInterface.DisplayMenu(this, false);
                View = inflater.Inflate(Resource.Layout.fragment_sentlocal, container, false);
                try
                {
                    Init();
                    Utility.UpdateHockey("Outbox Page View", Mail.CurrentUser.Address, true);
                }
                catch (Exception ex)
                {
                    Toast.MakeText(CompatActivity, ex.Message, ToastLength.Short).Show();
                    Utility.UpdateHockey("InitError", new Dictionary<string, string>() { { "Screen", "Fragment_SentLocal" }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }, { "Error", ex.Message } }, true);
                }
            }
            return View;
        }

        void Init()
        {
            listview = View.FindViewById<RecyclerView>(Resource.Id.listview);
            swipeRefreshLayout = View.FindViewById<SwipeRefreshLayout>(Resource.Id.swipeContainer);
            listview.HasFixedSize = true;
            listview.SetLayoutManager(new LinearLayoutManager(CompatActivity));
            swipeRefreshLayout.Refresh += SwipeRefreshLayout_Refresh;
            receiver = new MailStatusReceiver(status =>
            {
                if (status == "SentMails")
                {
                    RefreshData();
                }
            });
        }

        /// <summary>
        /// Pull-to-refresh also starts the send task, so queued mails go out now when online.
        /// </summary>
        private void SwipeRefreshLayout_Refresh(object sender, EventArgs e)
        {
            swipeRefreshLayout.Refreshing = false;
            TaskHelper.Run_SendTask(CompatActivity, false);
            RefreshData();
        }

        public void RefreshData()
        {
            TaskHelper.StartAsyncTaskinParallel(new RefreshTaskSentLocal(this), CompatActivity);
        }

        /// <summary>
        /// Rows from RefreshTaskSentLocal. A failed read gives null, shown like an empty outbox.
        /// </summary>
        public void SetMails(List<OfflineSend> results)
        {
            items = results ?? new List<OfflineSend>();
            if (items.Count < 1)
            {
                listview.SetAdapter(new EmptyViewAdapter(CompatActivity, LanguageConstants.NotFound_Mails));
                return;
            }
            adapter = new SentLocalAdapter(CompatActivity, items);
            adapter.ItemClick += Adapter_ItemClick;
            listview.SetAdapter(adapter);
        }

        /// <summary>
        /// The detail reads the row by its Uid from the long "Body" argument.
        /// </summary>
        void Adapter_ItemClick(object sender, int e)
        {
            var item = items[e];
            backHandlerInterface.ReplaceFragment(LanguageConstants.Label_ReadMail, backHandlerInterface.GetFragment(new Fragment_SentLocal_MailDetail(), new Dictionary<string, object>() { { "Body", item.Uid } }), true);
        }

        public override void SetLabels(bool init = false)
        {
        }

        public override void OnResume()
        {
            base.OnResume();
            backHandlerInterface.SetTitle(GetTitle());
            if (listview != null)
            {
                CompatActivity.RegisterReceiver(receiver, MailStatusReceiver.Filter());
                RefreshData();
            }
        }

        public override void OnPause()
        {
            base.OnPause();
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
