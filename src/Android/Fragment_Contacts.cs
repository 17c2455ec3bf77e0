using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using MimeKit;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// The stored contacts with a search box. Pull-to-refresh imports the device's contacts again;
    /// the first visit with nothing stored imports them by itself. Tapping a contact starts a mail
    /// to it.
    /// </summary>
    public class Fragment_Contacts : BaseFragment
    {
        private View view;
        private RecyclerView list_contacts;
        private SwipeRefreshLayout swipeRefreshLayout;
        private EditText inputSearch;
        private ContactsShareAdapter adapter;
        private List<Contact> contacts = new List<Contact>();
        private bool imported = false;

        public override string GetTag()
        {
            return base.Class.SimpleName;
        }

        public override string GetTitle()
        {
            return LanguageConstants.Label_Contacts;
        }

        public override bool OnBackPressed()
        {
            backHandlerInterface.PopBackStack();
            return true;
        }

        public override void CheckPermissions()
        {
            //contacts are read by the import task; no runtime check here
        }

        public override void OnResume()
        {
            base.OnResume();
            backHandlerInterface.SetTitle(GetTitle());
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            if (view == null)
            {
                backHandlerInterface.DisplayMenu(this, false);
                view = inflater.Inflate(Resource.Layout.Activity_Contacts, container, false);
                try
                {
                    Init();
                }
                catch (Exception e)
                {
                    Toast.MakeText(CompatActivity, e.Message, ToastLength.Short).Show();
                    Utility.UpdateHockey("InitError", new Dictionary<string, string>() { { "Screen", "ContactsActivity" }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }, { "Error", e.Message } }, true);
                }
            }
            return view;
        }

        private void Init()
        {
            list_contacts = view.FindViewById<RecyclerView>(Resource.Id.ContactsListView);
            swipeRefreshLayout = view.FindViewById<SwipeRefreshLayout>(Resource.Id.swipe_refresh_layout);
            inputSearch = view.FindViewById<EditText>(Resource.Id.inputSearch);

            list_contacts.SetLayoutManager(new LinearLayoutManager(CompatActivity, LinearLayoutManager.Vertical, false));
            adapter = new ContactsShareAdapter(CompatActivity, contacts, false);
            adapter.ItemClick += Adapter_ItemClick;
            list_contacts.SetAdapter(adapter);

            swipeRefreshLayout.Refresh += SwipeRefreshLayout_Refresh;
            inputSearch.TextChanged += InputSearch_TextChanged;

            SetLabels();
            TaskHelper.StartAsyncTaskinParallel(new ContactTaskLocal(this, list_contacts, string.Empty), CompatActivity);
        }

        public override void SetLabels(bool complete = false)
        {
            if (inputSearch != null)
            {
                inputSearch.Hint = LanguageConstants.Label_Contacts;
            }
        }

        private void SwipeRefreshLayout_Refresh(object sender, EventArgs e)
        {
            Import();
        }

        private void Import()
        {
            imported = true;
            TaskHelper.StartAsyncTaskinParallel(new ContactTask(this, swipeRefreshLayout), CompatActivity);
        }

        /// <summary>
        /// The filter is never null: an empty box lists everything.
        /// </summary>
        private void InputSearch_TextChanged(object sender, global::Android.Text.TextChangedEventArgs e)
        {
            TaskHelper.StartAsyncTaskinParallel(new ContactTaskLocal(this, list_contacts, inputSearch.Text ?? string.Empty), CompatActivity);
        }

        /// <summary>
        /// Shows the list a contact task hands back. An empty store on the first visit starts the
        /// device import once.
        /// </summary>
        public void Contacts(List<Contact> items)
        {
            contacts.Clear();
            if (items != null)
            {
                contacts.AddRange(items);
            }
            // No contact (or none matching the search) shows the empty message in the list.
            if (contacts.Count == 0)
                list_contacts.SetAdapter(new EmptyViewAdapter(CompatActivity, LanguageConstants.NotFound_Contacts));
            else if (list_contacts.GetAdapter() != adapter)
                list_contacts.SetAdapter(adapter);
            adapter.NotifyDataSetChanged();

            if (contacts.Count == 0 && !imported && string.IsNullOrEmpty(inputSearch.Text))
            {
                Import();
            }
        }

        private void Adapter_ItemClick(object sender, int e)
        {
            try
            {
                var contact = contacts[e];
                Intent intent = new Intent(CompatActivity, typeof(SendMail));
                intent.PutExtra("To", new MailboxAddress(contact.Name ?? contact.Email, contact.Email).ToString());
                StartActivity(intent);
            }
            catch (Exception ex)
            {
                Toast.MakeText(CompatActivity, ex.Message, ToastLength.Short).Show();
            }
        }
    }
}
