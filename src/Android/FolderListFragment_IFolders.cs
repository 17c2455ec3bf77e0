/*
 * Shows the mail list of one folder in a RecyclerView and keeps it in step with background refresh
 * tasks. On first view creation it reads the folder, title and account from the arguments and
 * builds an InboxPageViewModel. It then either loads stored mails through RefreshTaskLocal or,
 * when none are stored, starts a network refresh. Those tasks call back into AddMailsToTop,
 * AddMailsToBottom, SetMails and AddItemNotify, which change model_inbox.Mails and notify the
 * adapter of the exact ranges. Pull-to-refresh fetches newer mail, reaching the bottom through
 * IFScrollListener fetches older mail, and swiping a row deletes it after a confirmation dialog.
 */
using Android.OS;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Support.V4.App;
using Android.Content;
using Java.Util;
using Android.Support.V7.Widget.Helper;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// The fragment serves as its own SwipeListener and IMailUpdate, so the swipe helper and the
    /// refresh tasks call straight back into this instance.
    /// </summary>
    public class Fragment_IFolders : BaseFragment, SwipeListener, IMailUpdate
    {
        RecyclerView listview;
        RefreshTaskLocal rtlocal;
        public SwipeRefreshLayout swipeRefreshLayout;
        public MailInboxAdapterAlter adapter;
        ScrollingLinearLayoutManager manager;
        public InboxPageViewModel model_inbox;
        string email;
        string Title;
        global::Android.Support.Design.Widget.Snackbar netbar;
        MailSqlite sqlite;
        global::Android.Support.Design.Widget.FloatingActionButton fab;
        /// <summary>
        /// The inflated root is kept in this field so that a later OnCreateView returns the same
        /// view without inflating it or running Init again.
        /// </summary>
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
            return this.Class.SimpleName;
        }
        public override bool OnBackPressed()
        {
            backHandlerInterface.PopBackStack();
            return true;
        }
        public bool isloading { get; set; }
        int scrollpos = 0;
        /// <summary>
        /// Set while LoadMore checks the last mail, so IFScrollListener does not start a second
        /// downward load from the same scroll event.
        /// </summary>
        public bool CheckingLoadMore = false;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Only the first creation inflates and initialises; returning from the back stack
            // reuses the existing list and model.
            if (View == null)
            {
                backHandlerInterface.DisplayMenu(this,true);
                View = inflater.Inflate(Resource.Layout.activity_mails, container, false);
                // An Init failure is shown as a toast and reported with the screen and the user,
                // or "Null" when no user is set, instead of crashing the activity.
                try
                {
                    GetFolder();
                    Init();
                    Shared.Sydero.Android.Utility.UpdateHockey("IFolder Page View", Shared.Sydero.Mail.CurrentUser.Address, true);
                }
                catch (Exception ex)
                {
                    Toast.MakeText(CompatActivity, ex.Message, ToastLength.Short).Show();
                    Shared.Sydero.Android.Utility.UpdateHockey("InitError", new Dictionary<string, string>() { { "Screen", "Fragment_IFolders" },{ "User",Shared.Sydero.Mail.CurrentUser!=null?Shared.Sydero.Mail.CurrentUser.Address:"Null" },{ "Error",ex.Message  } }, true);
                }
            }
            return View;
        }
        /// <summary>
        /// Builds the list and model: it reads the bundle values, resolves the account database
        /// path, wires the refresh and scroll handlers, and then fills the list from local storage
        /// or the network.
        /// </summary>
        public void Init()
        {
            sqlite = new MailSqlite();
            listview = View.FindViewById<RecyclerView>(Resource.Id.listview);
            fab = View.FindViewById<global::Android.Support.Design.Widget.FloatingActionButton>(Resource.Id.header_add);
            swipeRefreshLayout = View.FindViewById<SwipeRefreshLayout>(Resource.Id.swipeContainer);
            listview.HasFixedSize = true;
            ViewCompat.SetNestedScrollingEnabled(listview, false);
            manager = new ScrollingLinearLayoutManager(CompatActivity, LinearLayoutManager.Vertical, false, 1000);
            string storedTitle = GetBundleString("Title");
            string from = GetBundleString("From");
            string storedemail = GetBundleString("email");
            // The stored title or email replaces the field only when the bundle holds a non-empty
            // string.
            if (!string.IsNullOrEmpty(storedTitle) || !string.IsNullOrWhiteSpace(storedTitle))
            {
                Title = storedTitle;
            }
            if (!string.IsNullOrEmpty(storedemail) || !string.IsNullOrWhiteSpace(storedemail))
            {
                email = storedemail;
            }
            // With no email in the arguments, the current user's address picks the database, so
            // the list shows that user's mail.
            email = email ?? Mail.CurrentUser.Address;
            var dbPath = Shared.Sydero.Android.Folder.DataBasePath_Current_User(email);
            fab.Click += headadd_Click;
            SetLabels();
			swipeRefreshLayout.Refresh += SwipeRefreshLayout_Refresh; 
            swipeRefreshLayout.SetColorSchemeColors(global::Android.Graphics.Color.ParseColor(ColorHelper.Color_Pink), global::Android.Graphics.Color.ParseColor(ColorHelper.Color_Purple), global::Android.Graphics.Color.ParseColor(ColorHelper.Color_Green), global::Android.Graphics.Color.ParseColor(ColorHelper.Color_Yellow));
            listview.AddOnScrollListener(new IFScrollListener(this));
            // The model takes the folder from GetFolder, the shared accounts database and this
            // user's database, so GetFolder must run before Init.
            model_inbox = new InboxPageViewModel(CurrentFolder, Shared.Sydero.Android.Folder.DataBasePath_Accounts_User(), dbPath , string.Empty,string.Empty);
            rtlocal = new RefreshTaskLocal(this, this, model_inbox);
            getlocalmails();
            // Pull-to-refresh starts disabled; IFScrollListener enables it once a scroll stops at
            // the top of the list.
            swipeRefreshLayout.Enabled = false;
        }
        void Listview_ScrollChange(object sender, View.ScrollChangeEventArgs e)
        {
            if (!listview.CanScrollVertically(-1))
            {
                swipeRefreshLayout.Enabled = true;
            }
            if (!listview.CanScrollVertically(1))
            {
                swipeRefreshLayout.Enabled = false;
                LoadMore();
            }
        }
        public string CurrentFolder { get; set; }
        public IItemTouchUIUtil SwipeTouchUIUtil { get; set; }
        /// <summary>
        /// An absent or empty "FolderName" argument falls back to "Inbox".
        /// </summary>
        public void GetFolder()
        {
            string storedfoldername = GetBundleString("FolderName");
            if (!string.IsNullOrEmpty(storedfoldername))
            {
                CurrentFolder = storedfoldername;
            }
            else
            {
                CurrentFolder = "Inbox";
            }
        }
        void Refreshcard_Click(object sender, EventArgs e)
        {
            Refresh();
        }
        /// <summary>
        /// Syncs the spinner with the foreground refresh task. It shows the spinner while an upward
        /// refresh runs, keeps it hidden during a downward load-more, and hides it when no task
        /// runs. Exceptions are ignored, so a call made before Init has no effect.
        /// </summary>
        public void ChangeVisibilityCard()
        {
            try
            {
                if (!TaskHelper.Is_ForeGroundRefreshTaskRunning)
                {
                    swipeRefreshLayout.Refreshing = false;
                }
                else
                {
                    if (!TaskHelper.loadmore)
                    {
                        swipeRefreshLayout.Refreshing = true;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Asks for older mail after the last loaded one, using its Uuid as the anchor. Nothing is
        /// requested when the list is empty, when the last mail is flagged IsLast, or when its Uid
        /// is "1".
        /// </summary>
        public void LoadMore()
        {
            CheckingLoadMore = true;
            var lastmail = model_inbox.Mails.LastOrDefault();
            if (lastmail != null && !lastmail.IsLast && !lastmail.Uid.Equals("1"))
            {
                if (((App)global::Android.App.Application.Context).IsInternetWorking)
                {
                    TaskHelper.Run_ForeGround_RefreshTask_Downwards(this, this, lastmail.Uuid);
                }
                else
                {
                    // When offline, a snackbar offers Retry, which dismisses the bar and runs
                    // LoadMore again.
                    showSnackNoInternet(ob =>
                    {
                        if (netbar != null && netbar.IsShown)
                        {
                            netbar.Dismiss();
                        }
                        LoadMore();
                    });
                }
            }
            // The flag drops as soon as the task is handed off, so it only guards the check
            // itself, not the running load.
            CheckingLoadMore = false;
        }
        /// <summary>
        /// Detects the bottom when the last child's bottom edge is exactly at the list's scrolled
        /// height. For example, Bottom 1200 with Height 1000 and ScrollY 200 gives diff 0, which
        /// requests older mail. Pull-to-refresh is enabled only when ScrollY is 0. Any exception is
        /// shown as a toast.
        /// </summary>
        public void OnScrollChanged()
        {
            try
            {
                scrollpos = listview.ScrollY;
                View view = (View)listview.GetChildAt(listview.ChildCount - 1);
                int diff = (view.Bottom - (listview.Height + listview.ScrollY));
                if (diff == 0 && adapter.items.LastOrDefault() != null) // It means we have reached to bottom
                {
                    var lastmail = model_inbox.Mails.LastOrDefault();
                    // This test lets a fetch through unless the last mail is both IsLast and has
                    // Uid "1".
                    if (lastmail != null && (!lastmail.IsLast || !lastmail.Uid.Equals("1")))
                    {
                        if (((App)global::Android.App.Application.Context).IsInternetWorking)
                        {
                            TaskHelper.Run_ForeGround_RefreshTask_Downwards(this, this, lastmail.Uuid);
                        }
                        else
                        {
                            showSnackNoInternet(ob =>
                            {
                                if (netbar != null && netbar.IsShown)
                                {
                                    netbar.Dismiss();
                                }
                                OnScrollChanged();
                            });
                        }
                    }
                }
                swipeRefreshLayout.Enabled = (listview.ScrollY == 0);
            }
            catch (Exception ex)
            {
                Toast.MakeText(CompatActivity, ex.Message, ToastLength.Short).Show();
            }
        }
        /// <summary>
        /// The clicked index points into model_inbox.Mails, and the mail's Uuid goes to the detail
        /// fragment under the "Body" key together with the account email.
        /// </summary>
        void Adapter_ItemClick(object sender, int e)
        {
            var item = model_inbox.Mails[e];
            backHandlerInterface.ReplaceFragment(LanguageConstants.Label_ReadMail, backHandlerInterface.GetFragment(new Fragment_MailDetail(), new Dictionary<string, object>() { { "email", email }, { "Body", item.Uuid } }), true);
        }
        /// <summary>
        /// Fetches newer mail for CurrentFolder when online. When offline it shows a Retry snackbar
        /// and stops the spinner straight away, since no task will clear it.
        /// </summary>
        public void Refresh()
        {
            if (((App)global::Android.App.Application.Context).IsInternetWorking)
            {
                TaskHelper.Run_ForeGround_RefreshTask_Upwards(CompatActivity.ApplicationContext, CurrentFolder, this);
            }
            else
            {
                showSnackNoInternet(ob =>
                {
                    if (netbar != null && netbar.IsShown)
                    {
                        netbar.Dismiss();
                    }
                    Refresh();
                });
                swipeRefreshLayout.Refreshing = false;
            }

        }
        void SwipeRefreshLayout_Refresh(object sender, EventArgs e)
        {
            Refresh();
        }
        public override void SetLabels(bool init = false)
        {
        }
        void Header_action_Click(object sender, EventArgs e)
        {
            Refresh();
        }
        public override void OnDestroy()
        {
            base.OnDestroy();
        }
        public override string GetTitle()
        {
            // Falls back to the localized inbox label while CurrentFolder is still unset.
            return CurrentFolder ?? LanguageConstants.Label_Inbox;
        }
        public override void OnResume()
        {
            base.OnResume();
            // Re-syncing the spinner on resume covers refresh tasks that started or finished while
            // the fragment was in the background.
            backHandlerInterface.SetTitle(GetTitle());
            ChangeVisibilityCard();
        }
        void headadd_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(CompatActivity, typeof(SendMail));
            StartActivity(intent);
        }
        /// <summary>
        /// With no stored mails, an empty-state adapter fills the list and a network refresh
        /// starts. Otherwise RefreshTaskLocal loads them in parallel and later calls back to fill
        /// the list.
        /// </summary>
        void getlocalmails()
        {
            if (model_inbox.MailCount < 1)
            {
                listview.SetLayoutManager(manager);
                listview.SetAdapter(new EmptyViewAdapter(CompatActivity, LanguageConstants.NotFound_Mails));
                Refresh();
            }
            else
            {
                TaskHelper.StartAsyncTaskinParallel(rtlocal, CompatActivity);
            }
        }
        /// <summary>
        /// Shows a 3000 ms no-internet bar whose Retry action runs the given callback. The bar is
        /// kept in netbar so the callback can dismiss it before retrying. Any failure while
        /// building the bar is ignored.
        /// </summary>
        public void showSnackNoInternet(Action<View> click)
        {
            try
            {
                netbar = global::Android.Support.Design.Widget.Snackbar.Make(listview, LanguageConstants.Toast_Internet_NotWorking, 3000);
                netbar.SetAction(LanguageConstants.Action_Retry, click);
                View sbView = netbar.View;
                TextView textView = sbView.FindViewById<TextView>(global::Android.Support.Design.Resource.Id.snackbar_text);
                TextView txt_action = sbView.FindViewById<TextView>(global::Android.Support.Design.Resource.Id.snackbar_action);
                textView.SetTextColor(global::Android.Graphics.Color.White);
                netbar.Show();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Rebuilds the adapter over model_inbox.Mails, attaches left and right swipe handling, and
        /// subscribes to row clicks. If the list is empty, the empty-state adapter is swapped in
        /// while the mail adapter stays in the field for later inserts.
        /// </summary>
        public void SetMails()
        {
            if (model_inbox.Mails != null)
            {
                adapter = new MailInboxAdapterAlter(CompatActivity, model_inbox.Mails, CurrentFolder,false);
                listview.SetLayoutManager(manager);
                SwipeHelper mItemTouchHelper = new SwipeHelper(0, ItemTouchHelper.Left | ItemTouchHelper.Right, this);
                new ItemTouchHelper(mItemTouchHelper).AttachToRecyclerView(listview); //set swipe to recylcerview
                adapter.ItemClick += Adapter_ItemClick;
                listview.SetAdapter(adapter);
                adapter.NotifyDataSetChanged();
                if (model_inbox.Mails.Count < 1)
                {
                    listview.SwapAdapter(new EmptyViewAdapter(CompatActivity, LanguageConstants.NotFound_Mails), true);
                }
            }
        }
        /// <summary>
        /// Both swipe directions lead to the same delete path; an exception shows a toast instead
        /// of breaking the gesture.
        /// </summary>
        public void onSwiped(RecyclerView.ViewHolder viewHolder, int direction, int position)
        {
            try
            {
                if (direction == ItemTouchHelper.Left)
                {
                    DeleteOnSwipe(position); // swipe left for delete
                }
                else if (direction == ItemTouchHelper.Right)
                {
                    DeleteOnSwipe(position);
                }
            }
            catch (Exception ex)
            {
                Toast.MakeText(CompatActivity, ex.Message, ToastLength.Short).Show();
            }
        }
        /// <summary>
        /// Confirm starts the offline delete for the captured Uuid. Cancel puts the item back at
        /// its old position, so the row only disappears for good after confirmation.
        /// </summary>
        public void confirmdelete(SMailTable item, int pos)
        {
            var uuid = item.Uuid;
            CustomDialog custdial = new CustomDialog(CompatActivity);
            custdial.createdialogue(LanguageConstants.Dialogue_Delete_Title, LanguageConstants.Dialogue_Delete_Description, LanguageConstants.Dialogue_Delete_Cancel, LanguageConstants.Dialogue_Delete_Confirm, (object o, EventArgs s) =>
            {
                custdial.dismissdialogue();
                ConfirmDelete(uuid);
            }, (object Listener, EventArgs y) =>
            {
                custdial.dismissdialogue();
                adapter.RestoreItem(item, pos);               
            });
        }
        protected void ConfirmDelete(string uuid)
        {
            TaskHelper.StartAsyncTaskinParallel(new DeleteTaskOffline_List(CompatActivity, uuid), CompatActivity);
        }
        /// <summary>
        /// The mail is read from the model before the adapter removes the row, so the dialog can
        /// still restore or delete that exact item.
        /// </summary>
        public void DeleteOnSwipe(int pos)
        {
            var item = model_inbox.Mails[pos];
            adapter.RemoveItem(pos);
            confirmdelete(item, pos);
        }
        /// <summary>
        /// This callback and the three after it pass only the row's view_foreground layout to
        /// SwipeTouchUIUtil. The foreground slides with the finger while the rest of the row stays
        /// in place.
        /// </summary>
        public void OnSelectedChanged(RecyclerView.ViewHolder viewHolder, int actionState)
        {
            if (viewHolder != null)
            {
                View foregroundView = viewHolder.ItemView.FindViewById<LinearLayout>(Resource.Id.view_foreground);
                this.SwipeTouchUIUtil.OnSelected(foregroundView);
            }
        }
        public void OnChildDrawOver(global::Android.Graphics.Canvas c, RecyclerView recyclerView,
                                    RecyclerView.ViewHolder viewHolder, float dX, float dY,
                                    int actionState, bool isCurrentlyActive)
        {
            if (viewHolder != null)
            {
                View foregroundView = viewHolder.ItemView.FindViewById<LinearLayout>(Resource.Id.view_foreground);

                SwipeTouchUIUtil.OnDrawOver(c, recyclerView, foregroundView, dX, dY,
                        actionState, isCurrentlyActive);
            }
        }
        public void ClearView(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            if (viewHolder != null)
            {
                View foregroundView = viewHolder.ItemView.FindViewById<LinearLayout>(Resource.Id.view_foreground);
                SwipeTouchUIUtil.ClearView(foregroundView);
            }
        }
        public void OnChildDraw(global::Android.Graphics.Canvas c,
                                RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder,
                                float dX, float dY, int actionState, bool isCurrentlyActive)
        {
            if (viewHolder != null)
            {
                View foregroundView = viewHolder.ItemView.FindViewById<LinearLayout>(Resource.Id.view_foreground);
                SwipeTouchUIUtil.OnDraw(c, recyclerView, foregroundView, dX, dY,
                        actionState, isCurrentlyActive);
            }
        }

        /// <summary>
        /// Only notifies the adapter; the caller must already have changed the list at that
        /// position.
        /// </summary>
        public void NotifyItemInserted(int position,bool isadded)
        {
            if (isadded)
            {
                adapter.NotifyItemInserted(position);
            }
            else
            {
                adapter.NotifyItemRemoved(position);
            }
        }
        /// <summary>
        /// Appending adds a null entry at the end and notifies its index. Removing drops the last
        /// entry and notifies the old last index. For example, with 10 entries the null is added at
        /// 9; on removal the count drops back to 9, and index 9 is notified as removed.
        /// </summary>
        public void AddItemNotify(bool isadded)
        {
            if (isadded)
            {
                model_inbox.Mails.Add(null);
                adapter.NotifyItemInserted(model_inbox.Mails.Count - 1);
            }
            else
            {
                model_inbox.Mails.RemoveAt(model_inbox.Mails.Count - 1);
                adapter.NotifyItemRemoved(model_inbox.Mails.Count);
            }
        }
        /// <summary>
        /// New mails go in at index 0 and only that range is notified, which keeps the current rows
        /// and scroll position. Before the adapter exists, the list becomes the model's mails and
        /// SetMails builds the view.
        /// </summary>
        public void AddMailsToTop(List<SMailTable> list)
        {
            if (list != null && list.Count > 0)
            {
                if (model_inbox != null && model_inbox.Mails != null && adapter != null && adapter.items != null)
                {
                    model_inbox.Mails.InsertRange(0, list);
                    adapter.NotifyItemRangeInserted(0, list.Count);
                }
                else
                {
                    model_inbox.Mails = list;
                    SetMails();
                }

            }

        }
        /// <summary>
        /// Older mails are appended after the existing ones. For example, with 20 loaded and 5
        /// arriving, the range from 20 for 5 items is notified.
        /// </summary>
        public void AddMailsToBottom(List<SMailTable> list)
        {
            if (list != null && list.Count > 0)
            {
                if (model_inbox != null && model_inbox.Mails != null && adapter != null && adapter.items != null)
                {
                   var starti = model_inbox.Mails.Count;
                    model_inbox.Mails.AddRange(list);
                    adapter.NotifyItemRangeInserted(starti, list.Count);
                }
                else
                {
                    model_inbox.Mails = list;
                    SetMails();
                }

            }

        }
    }
    /// <summary>
    /// Acts when a scroll changes state. At the top it enables pull-to-refresh; at the bottom it
    /// disables it and requests older mail, unless a downward load is running or LoadMore is still
    /// checking. Exceptions are reported with the user's address instead of being shown.
    /// </summary>
    public class IFScrollListener : RecyclerView.OnScrollListener
    {
        Fragment_IFolders context;
        public IFScrollListener(Fragment_IFolders context)
        {
            this.context = context;
        }
        public override void OnScrollStateChanged(RecyclerView listview, int newState)
        {
            base.OnScrollStateChanged(listview, newState);
            //after stopping the scroll:
            try
            {
                if (!listview.CanScrollVertically(-1))
                {
                    if (context != null)
                    {
                        context.swipeRefreshLayout.Enabled = true;
                    }
                }
                if (!listview.CanScrollVertically(1))
                {
                    if (context != null)
                    {
                        context.swipeRefreshLayout.Enabled = false;
                        if (!TaskHelper.loadmore&&!context.CheckingLoadMore)
                        {
                            context.LoadMore(); //we are at bottom, load more

                        }
                    }
                    //end of list is reached
                }
            }
            catch (Exception ex)
            {
                Shared.Sydero.Android.Utility.UpdateHockey("LoadMoreException", new Dictionary<string, string>() {{ "User", Shared.Sydero.Mail.CurrentUser != null ? Shared.Sydero.Mail.CurrentUser.Address : "Null" },{"Message",ex.Message } }, true);
            
            }
        }
    }
}
