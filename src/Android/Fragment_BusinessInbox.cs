using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// Business mail inbox for one address, loaded from that address's local database. The address
    /// is read from the "email" bundle value, or taken from the current user when absent.
    /// </summary>
    public class Fragment_BusinessInbox : BaseFragment
    {

        private string email;
        private RecyclerView recyclerView;
        private LoadingDialog dialog;
        private int icon = 0;
        private List<object> items;
        private BusinessMailAdapter adapter;
        MailSqlite sqlite;
        /// <summary>
        /// Cached so that returning from a mail detail reuses the filled list without reloading
        /// from the database.
        /// </summary>
        View View;
        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            // Clearing the menu removes option items left by the previous fragment, since this
            // screen shows none.
            menu.Clear();
            base.OnCreateOptionsMenu(menu, inflater);
        }

        public override string GetTitle()
        {
            return LanguageConstants.Label_Inbox;
        }
        public override void OnResume()
        {
            base.OnResume();
            backHandlerInterface.SetTitle(GetTitle());
        }

        public override void CheckPermissions()
        { 

        }
        public override string GetTag()
        {
            return this.Class.SimpleName;
        }

        public override bool OnBackPressed()
        {
            backHandlerInterface.PopBackStack();
            return true;
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {

            base.OnCreateView(inflater, container, savedInstanceState);
            if (View == null) { 
                // Everything below runs once per fragment instance. Any setup exception is shown
                // as a toast and reported, leaving an empty view.
                backHandlerInterface.DisplayMenu(this, false);
                View = inflater.Inflate(Resource.Layout.Fragment_BusinessInbox, container, false);
                try
                {
                    sqlite = new MailSqlite();
                    recyclerView = View.FindViewById<RecyclerView>(Resource.Id.recyclerView);

                    SetLabels();
                    dialog = new LoadingDialog(CompatActivity);

                    email = GetBundleString("email") ?? Mail.CurrentUser.Address;

                    seticon();

                    items = new List<object>();

                    GetmailAsync();
                }
                catch (Exception ex)
                {
                    Toast.MakeText(CompatActivity, ex.Message, ToastLength.Short).Show();
                    Utility.UpdateHockey("InitError", new Dictionary<string, string>() { { "Screen", "BusinessMailInbox" }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }, { "Error", ex.Message } });
                }
            }
            return View;
        }

        private void seticon()
        {
            // The checks run in sequence with no else, so when an address matches several domain
            // lists, the last match wins. With no match, icon stays 0.
            if (AppConfig.GmailDomains.Any(x => email.Contains(x)))
            {
                icon = Resource.Drawable.gmailnew;
            }
            if (AppConfig.OutlookDomains.Any(x => email.Contains(x)))
            {
                icon = Resource.Drawable.outlook;
            }
            if (AppConfig.WondermailDomains.Any(x => email.Contains(x)))
            {
                icon = Resource.Drawable.wondermail;
            }
        }

        private async void GetmailAsync()
        {
            try
            {
                dialog.Show(LanguageConstants.Toast_Loading_General, false, false);

                // BgProcess catches its own exceptions, so the continuation always runs and hides
                // the loading dialog.
                await Task.Factory.StartNew(() => BgProcess()).ContinueWith(re);
            }
            catch (Exception ex)
            {
                Utility.UpdateHockey("BMailInb Error", new Dictionary<string, string>() { { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }, { "Error", ex.Message } });
            }

        }

        private void afterget()
        {
            SetSubItems();
            dialog.Hide();
        }

        private void Adapter_ItemClick(object sender, int e)
        {
            try
            {
                // The index is into items, whose first entry is the address string. Only
                // AMailTable rows open a mail, so tapping the header does nothing.
                var Object = items[e];
                if (Object is AMailTable)
                {
                    var mail = (Object as AMailTable).Mail;
                    backHandlerInterface.ReplaceFragment(LanguageConstants.Label_ReadMail,
                                                backHandlerInterface.GetFragment(new Fragment_BusinessMailDetail(), new Dictionary<string, object>()
                                                {{"email" , email},
                                                    {"inbox" , true},
                                                    {"Body" , mail.Uuid }
                                                }), true);
                }

            }
            catch (Exception)
            {

            }
        }

        public override void SetLabels(bool init = false)
        {
        }

        public void SetSubItems()
        {
            // items always holds at least the address header once BgProcess succeeds, so an empty
            // inbox still takes this branch and shows only the header.
            if (items != null && items.Count > 0)
            {
                // The adapter gets a copied list, so later changes to items do not reach the
                // displayed rows.
                adapter = new BusinessMailAdapter(CompatActivity, items.Select(x => x).ToList());

                var linearLayoutManager = new LinearLayoutManager(CompatActivity, LinearLayoutManager.Vertical, false);

                recyclerView.SetLayoutManager(linearLayoutManager);
                recyclerView.SetAdapter(adapter);

                adapter.NotifyDataSetChanged();
                // The handler is attached after the adapter is created on each call. Calling this
                // more than once attaches it only to the newest adapter.
                adapter.ItemClick += Adapter_ItemClick;
            }
            else
            {
                var message = $"No mails found from <b>{email}</b>";
                recyclerView.SwapAdapter(new EmptyViewAdapter(CompatActivity, message), true);
            }

        }

        private void BgProcess()
        {
            try
            {
                var mailaddress = email;

                // The path is built from email, which means each account has its own database
                // file.
                var path = Folder.DataBasePath_Current_User(email);

                var mails = sqlite.GetList_MailsOrDocsBusiness(path, "Inbox", null, false);

                // The address goes in first as a header row, ahead of the mails, and
                // Adapter_ItemClick relies on this order.
                items.Add(mailaddress);
                // Every row carries the icon chosen in seticon, so seticon must run before loading
                // starts.
                items.AddRange(mails.Select(x => new AMailTable() { Account = email, Icon = icon, Mail = x }).ToList());
                return;
            }
            catch (Exception)
            {
                return;
            }
        }

        private void re(Task task)
        {
            // afterget touches views and the dialog, so it must run on the UI thread rather than
            // the task thread.
            Activity.RunOnUiThread(() => afterget());
        }
        private void from()
        {
            afterget();
        }
    }
}
