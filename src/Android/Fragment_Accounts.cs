/*
 * Shows the stored mail accounts in a RecyclerView and lets the user add, select or delete
 * accounts. OnCreateView inflates and initialises the layout once. Init loads one UserLogin from
 * the accounts database as Account_Selected and starts AccountsTaskLocal, and Accounts(result)
 * fills the list when given the account rows. Tapping the add card builds a provider menu from the
 * Gmail and Outlook accounts already present, while tapping an account stores it in
 * Account_Selected and opens a menu for its provider. Select and delete actions run as parallel
 * tasks on Account_Selected, and delete runs only after a confirmation dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Java.IO;
using Shared.Sydero.Android.Utilities;
using Android.Graphics.Drawables;

namespace Shared.Sydero.Android
{
    public class Fragment_Accounts : BaseFragment
    {
        /// <summary>
        /// Records which providers already have an account: 0 neither, 1 Outlook only, 2 Gmail
        /// only, 3 both. Add_Accounts_Menu reads it, so Card_Click must set it before a menu is
        /// built.
        /// </summary>
        private int accs = 0;
        private ContextDialog dialog_menu;
        private ContextDialog dialog_addacc;
        private RecyclerView list_accounts;
        private TextView add_account;
        private global::Android.Graphics.Typeface tfawesome;
        private AccountsTaskLocal setlocal;

        private List<UserLogin> get_accounts;
        private AccountsRecAdapter adapter;

        private UserLogin Account_Selected;
        public CardView card;
        private CustomDialog custdial;
        /// <summary>
        /// Cached root view. OnCreateView inflates and initialises only while it is null, and
        /// returns the same view afterwards.
        /// </summary>
        private View View;
        MailSqlite sqlite;

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            // Removes all existing items, so this screen starts with an empty options menu.
            menu.Clear();
            base.OnCreateOptionsMenu(menu, inflater);
        }

        public override void CheckPermissions()
        {
            //no permission handling required here
        }


        public override string GetTag()
        {
            return base.Class.SimpleName;
        }

        public override bool OnBackPressed()
        {
            backHandlerInterface.PopBackStack(); // if you want to get one level back just call pop back stack
            return true;
        }

        public override string GetTitle()
        {
            return LanguageConstants.Label_Accounts;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Reapplies the title every time the fragment resumes, not only when it is first
            // shown.
            backHandlerInterface.SetTitle(GetTitle());
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            if (View == null)
            {
                backHandlerInterface.DisplayMenu(this, false);
                View = inflater.Inflate(Resource.Layout.Layout_AccountsHome, container, false);
                try
                {
                    // A failure in Init is shown as a short toast and reported, and the partly
                    // set-up view is still returned.
                    Init();

                }
                catch (Exception e)
                {
                    Toast.MakeText(CompatActivity, e.Message, ToastLength.Short).Show();
                    Utility.UpdateHockey("InitError", new Dictionary<string, string>() { { "Screen", "AccountsActivity" }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }, { "Error", e.Message } }, true);
                }


            }
            return View;
        }

        private void Init()
        {
            sqlite = new MailSqlite();
            get_accounts = new List<UserLogin>();

            tfawesome = Fonts.Get_FontAwesome(CompatActivity);

            list_accounts = View.FindViewById<RecyclerView>(Resource.Id.list_accounts);
            card = View.FindViewById<CardView>(Resource.Id.cardlayout_addaccount);
            add_account = View.FindViewById<TextView>(Resource.Id.textExt_add_acc);

            // SetLabels needs add_account and tfawesome, so it runs after both are assigned.
            SetLabels(false);
            var User_DataBase_Path = Folder.DataBasePath_Accounts_User();
            // Runs only when at least one login is stored. One login is then taken as
            // Account_Selected and passed to AccountsTaskLocal; with no logins the list stays
            // empty.
            if (sqlite.FindCount_UserLogin(User_DataBase_Path) > 0)
            {
                Account_Selected = sqlite.GetSingle_UserLogin(User_DataBase_Path);
                CallSettings();
            }

            list_accounts.HasFixedSize = true;
            ViewCompat.SetNestedScrollingEnabled(list_accounts, false);

            card.Click += Card_Click;

            custdial = new CustomDialog(CompatActivity);
        }

        private void Card_Click(object sender, EventArgs e)
        {
            var gmail_c = get_accounts.Where(x => AppConfig.GmailDomains.Any(y => x.Email.ToLower().Contains(y))).ToList()?.FirstOrDefault() != null;
            var outlook_c = get_accounts.Where(x => AppConfig.OutlookDomains.Any(y => x.Email.ToLower().Contains(y))).ToList()?.FirstOrDefault() != null;

            // The four cases are exclusive. With both providers present, no menu is shown and the
            // Wondermail flow opens directly (accs 3).
            if (!gmail_c && !outlook_c)
            {
                accs = 0;
                dialog_addacc = new ContextDialog(CompatActivity, Add_Accounts_Menu());
                dialog_addacc.CreateMenu("Add Account", OnAddClick, false, true);
            }

            if (!gmail_c && outlook_c)
            {
                accs = 1;
                dialog_addacc = new ContextDialog(CompatActivity, Add_Accounts_Menu());
                dialog_addacc.CreateMenu("Add Account", OnAddClick, false, true);
            }

            if (gmail_c && !outlook_c)
            {
                accs = 2;
                dialog_addacc = new ContextDialog(CompatActivity, Add_Accounts_Menu());
                dialog_addacc.CreateMenu("Add Account", OnAddClick, false, true);
            }

            if (gmail_c && outlook_c)
            {
                accs = 3;
                AddWondermail(CompatActivity);
            }


        }

        public static void AddWondermail(Activity context)
        {
            // ClearTask together with NewTask restarts MainActivity in a fresh task that carries
            // the "AddAccount" extra, and the current activity is finished first.
            Intent newAcc = new Intent(context, typeof(MainActivity));
            newAcc.PutExtra("AddAccount", "AddAccount");
            newAcc.SetFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
            context.Finish();
            context.StartActivity(newAcc);
        }

        public static void AddGmail(AppCompatActivity context)
        {
            // Does nothing when the activity is null or destroyed. Otherwise it opens the Gmail
            // authorisation URL and pops the back stack when the activity implements
            // BackHandlerInterface.
            if (context != null && !context.IsDestroyed)
            {
                Utility.OpenUrl(context, GmailConfig.GetAuthUrl(), true);
                if (context is BackHandlerInterface)
                {
                    ((BackHandlerInterface)context).PopBackStack();
                }
            }
        }

        public static void AddOutlook(AppCompatActivity context)
        {
            if (context != null && !context.IsDestroyed)
            {
                Intent newAcc = new Intent(context, typeof(OutlookVerify_Act));
                context.StartActivity(newAcc);
                if (context is BackHandlerInterface)
                {
                    ((BackHandlerInterface)context).PopBackStack();
                }
            }

        }

        public override void SetLabels(bool init = false)
        {
            // The UserPlus glyph renders only because the FontAwesome typeface is set on the same
            // TextView.
            add_account.Text = FontAwesomeManager.Awesomify(FontAwesomeIcon.UserPlus) + $" {LanguageConstants.Action_Account_Add}";
            add_account.Typeface = tfawesome;
        }

        private void OnClick_Wondermail(object sender, int e)
        {
            // The menu list is rebuilt and indexed by the clicked position, which matches the
            // dialog because the builder returns the same two items in the same order. Id 1 starts
            // AccountsTaskLocalChanged for Account_Selected, and id 2 asks for delete
            // confirmation.
            Menu item = Get_Dialog_Menu_Wondermail()[e];
            if (item.Id == 1)
                TaskHelper.StartAsyncTaskinParallel(new AccountsTaskLocalChanged(this, Account_Selected), CompatActivity);
            else if (item.Id == 2)
                confirm(LanguageConstants.Toast_Account_Data_Remove);

            dialog_menu.CloseMenu();
        }

        private void OnClick_Gmail(object sender, int e)
        {
            var item = Get_Dialog_Menu_Gmail()[e];
            // Gmail and Outlook menus hold only the delete item (id 2).
            if (item.Id == 2)
                confirm(LanguageConstants.Toast_Account_Data_Remove);

            dialog_menu.CloseMenu();
        }

        private void OnClick_Outlook(object sender, int e)
        {
            var item = Get_Dialog_Menu_Outlook()[e];
            if (item.Id == 2)
                confirm(LanguageConstants.Toast_Account_Data_Remove);
            dialog_menu.CloseMenu();
        }

        private void OnAddClick(object sender, int e)
        {
            // The list is rebuilt from the same accs as the open dialog, so position e maps to the
            // item shown. For example, with accs 2 the list is Wondermail, Outlook, and position 1
            // is id 3 (Outlook).
            var item = Add_Accounts_Menu()[e];
            if (item.Id == 1)
                AddWondermail(CompatActivity);
            else if (item.Id == 2)
                AddGmail(CompatActivity);
            else if (item.Id == 3)
                AddOutlook(CompatActivity);


            dialog_addacc.CloseMenu();
        }

        public List<Menu> Add_Accounts_Menu()
        {
            List<Menu> items = new List<Menu>();
            // Each case lists only the providers not yet present. Case 3 and any other value give
            // an empty list, and Card_Click opens no menu for 3.
            switch (accs)
            {
                case 0:
                    items.Add(new Menu() { Id = 1, Title = $"Wondermail", ImageIcon = Resource.Drawable.wondermail });
                    items.Add(new Menu() { Id = 2, Title = $"Gmail", ImageIcon = Resource.Drawable.gmail });
                    items.Add(new Menu() { Id = 3, Title = $"Outlook", ImageIcon = Resource.Drawable.outlook });
                    return items;
                case 2:
                    items.Add(new Menu() { Id = 1, Title = $"Wondermail", ImageIcon = Resource.Drawable.wondermail });
                    items.Add(new Menu() { Id = 3, Title = $"Outlook", ImageIcon = Resource.Drawable.outlook });
                    return items;
                case 1:
                    items.Add(new Menu() { Id = 1, Title = $"Wondermail", ImageIcon = Resource.Drawable.wondermail });
                    items.Add(new Menu() { Id = 2, Title = $"Gmail", ImageIcon = Resource.Drawable.gmail });
                    return items;
                default:
                    return items;
            }
        }

        public List<Menu> Get_Dialog_Menu_Wondermail()
        {
            List<Menu> items = new List<Menu>();
            items.Add(new Menu() { Id = 1, Title = LanguageConstants.Dialogue_Account_Select, Icon = FontAwesomeManager.Awesomify(FontAwesomeIcon.Check), Icon_Color = ColorHelper.Color_Green });
            items.Add(new Menu() { Id = 2, Title = LanguageConstants.Dialogue_Account_Delete, Icon = FontAwesomeManager.Awesomify(FontAwesomeIcon.Delete), Icon_Color = ColorHelper.Color_Red });
            return items;
        }

        public List<Menu> Get_Dialog_Menu_Gmail()
        {
            List<Menu> items = new List<Menu>();
            items.Add(new Menu() { Id = 2, Title = LanguageConstants.Dialogue_Account_Delete, Icon = FontAwesomeManager.Awesomify(FontAwesomeIcon.Delete), Icon_Color = ColorHelper.Color_Red });
            return items;
        }

        public List<Menu> Get_Dialog_Menu_Outlook()
        {
            List<Menu> items = new List<Menu>();
            items.Add(new Menu() { Id = 2, Title = LanguageConstants.Dialogue_Account_Delete, Icon = FontAwesomeManager.Awesomify(FontAwesomeIcon.Delete), Icon_Color = ColorHelper.Color_Red });
            return items;
        }
        #region Background Work

        private void CallSettings()
        {
            setlocal = new AccountsTaskLocal(this, Account_Selected);
            TaskHelper.StartAsyncTaskinParallel(setlocal, CompatActivity);
        }

        #endregion

        public void confirm(string description)
        {
            // The delete target is not passed here; ConfirmDelete reads Account_Selected when the
            // user confirms.
            EventHandler listener = new EventHandler(ConfirmDelete);
            custdial.createdialogue(LanguageConstants.Dialogue_Account_Delete_Title, description, LanguageConstants.Dialogue_Account_Delete_Cancel, LanguageConstants.Dialogue_Account_Delete_Confirm, listener);
        }

        protected void ConfirmDelete(object sender, EventArgs eArgs)
        {
            custdial.dismissdialogue();
            // Uses whatever account is in Account_Selected at confirm time, which
            // Adapter_ItemClick set before opening the menu.
            TaskHelper.StartAsyncTaskinParallel(new AccountsTaskLocalDelete(this, Account_Selected), CompatActivity);
        }

        public void Accounts(IEnumerable<UserLogin> result)
        {
            // A null result is ignored, and the current list stays as it was.
            if (result != null)
            {
                get_accounts = result.ToList();

                // A new adapter and layout manager are created on every call, and ItemClick is
                // attached to the new adapter only.
                adapter = new AccountsRecAdapter(CompatActivity, get_accounts);
                ScrollingLinearLayoutManager mLayoutManager = new ScrollingLinearLayoutManager(CompatActivity, LinearLayoutManager.Vertical, false, 1000);

                list_accounts.SetLayoutManager(mLayoutManager);
                adapter.ItemClick += Adapter_ItemClick;
                
                list_accounts.SetAdapter(adapter);
                adapter.NotifyDataSetChanged();
                //just a simple hack to handle whether to call onitemclickfunction
                PerformClick();

            }
        }

        private void PerformClick()
        {
            try
            {
                // A non-empty "Click" bundle value makes the add-account menu open once. The key
                // is removed right after the simulated card click, so later list refreshes do not
                // reopen it, and any exception here is swallowed.
                string key = "Click";
                var clk = GetBundleString(key);
                if (!string.IsNullOrEmpty(clk))
                {
                    card.PerformClick();
                    RemoveBundleKey(key);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Stores the tapped row first, so the menu handlers and ConfirmDelete act on it. The three
        /// provider checks are independent and case-sensitive, and the current Wondermail account
        /// gets no Wondermail menu. If an email matched several lists, dialog_menu keeps the last
        /// dialog created.
        /// </summary>
        private void Adapter_ItemClick(object sender, int e)
        {
            var item = get_accounts[e];
            Account_Selected = item;
            if (!item.Is_Current && AppConfig.WondermailDomains.Any(x => item.Email.Contains(x)))
            {
                dialog_menu = new ContextDialog(CompatActivity, Get_Dialog_Menu_Wondermail());
                dialog_menu.CreateMenu(Account_Selected.Email, OnClick_Wondermail, false, false);
            }

            if (AppConfig.GmailDomains.Any(x => item.Email.Contains(x)))
            {
                dialog_menu = new ContextDialog(CompatActivity, Get_Dialog_Menu_Gmail());
                dialog_menu.CreateMenu(Account_Selected.Email, OnClick_Gmail, false, false);
            }

            if (AppConfig.OutlookDomains.Any(x => item.Email.Contains(x)))
            {
                dialog_menu = new ContextDialog(CompatActivity, Get_Dialog_Menu_Outlook());
                dialog_menu.CreateMenu(Account_Selected.Email, OnClick_Outlook, false, false);
            }
        }
    }
}
