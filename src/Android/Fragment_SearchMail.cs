using Android.OS;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// Searches the stored mails of the folder (argument "FolderName", default Inbox) by sender and
    /// subject as the user types; a tap opens the mail.
    /// </summary>
    public class Fragment_SearchMail : BaseFragment
    {
        RecyclerView listview;
        EditText search_text;
        MailInboxAdapterAlter adapter;
        List<SMailTable> items = new List<SMailTable>();
        string FolderName;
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
            return LanguageConstants.Label_SearchMails;
        }

        public override bool OnBackPressed()
        {
            backHandlerInterface.ShowHideKeyBoard(false);
            backHandlerInterface.PopBackStack();
            return true;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Inflated once; coming back from a mail keeps the query and the results.
            if (View == null)
            {
                backHandlerInterface.DisplayMenu(this, false);
                View = inflater.Inflate(Resource.Layout.fragment_searchmail, container, false);
                try
                {
                    Init();
                    Utility.UpdateHockey("Search Page View", Mail.CurrentUser.Address, true);
                }
                catch (Exception ex)
                {
                    Toast.MakeText(CompatActivity, ex.Message, ToastLength.Short).Show();
                    Utility.UpdateHockey("InitError", new Dictionary<string, string>() { { "Screen", "Fragment_SearchMail" }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }, { "Error", ex.Message } }, true);
                }
            }
            return View;
        }

        void Init()
        {
            FolderName = GetBundleString("FolderName");
            if (string.IsNullOrEmpty(FolderName))
            {
                FolderName = "Inbox";
            }
            listview = View.FindViewById<RecyclerView>(Resource.Id.listview);
            search_text = View.FindViewById<EditText>(Resource.Id.search_text);
            listview.HasFixedSize = true;
            listview.SetLayoutManager(new LinearLayoutManager(CompatActivity));
            SetLabels();
            search_text.TextChanged += Search_text_TextChanged;
        }

        private void Search_text_TextChanged(object sender, TextChangedEventArgs e)
        {
            Search();
        }

        /// <summary>
        /// The stored fields are compared in lower case, so the query is lowered too; an empty
        /// query lists the whole folder.
        /// </summary>
        public void Search()
        {
            var filter = (search_text.Text ?? string.Empty).Trim().ToLower();
            TaskHelper.StartAsyncTaskinParallel(new RefreshTaskLocalSearch(this, listview, filter), CompatActivity);
        }

        /// <summary>
        /// Results of RefreshTaskLocalSearch; no match shows the empty message.
        /// </summary>
        public void Mails(List<SMailTable> results)
        {
            items = results ?? new List<SMailTable>();
            if (items.Count < 1)
            {
                listview.SetAdapter(new EmptyViewAdapter(CompatActivity, LanguageConstants.NotFound_Mails));
                return;
            }
            adapter = new MailInboxAdapterAlter(CompatActivity, items, FolderName, false);
            adapter.ItemClick += Adapter_ItemClick;
            listview.SetAdapter(adapter);
        }

        void Adapter_ItemClick(object sender, int e)
        {
            var item = items[e];
            backHandlerInterface.ShowHideKeyBoard(false);
            backHandlerInterface.ReplaceFragment(LanguageConstants.Label_ReadMail, backHandlerInterface.GetFragment(new Fragment_MailDetail(), new Dictionary<string, object>() { { "email", Mail.CurrentUser.Address }, { "Body", item.Uuid } }), true);
        }

        public override void SetLabels(bool init = false)
        {
            search_text.Hint = LanguageConstants.Label_SearchMails;
        }

        /// <summary>
        /// Searches again on every return, so a mail deleted meanwhile drops out of the results.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            backHandlerInterface.SetTitle(GetTitle());
            if (search_text != null)
            {
                Search();
            }
        }
    }
}
