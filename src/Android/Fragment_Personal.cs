/*
 * Shows the stored SMS exchange with one address and lets the user send a reply to it. The title
 * and address come from constructor arguments kept in the fragment's Bundle, so they are read
 * again on each OnCreateView. On the first view creation Init wires up the list and send button,
 * and SetData loads the messages on a background task and binds them on the UI thread.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Telephony;
using Android.Database;
using Android.Net;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Graphics;
using Android.Media;
using System.Threading.Tasks;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// Expects the "Title" and "Address" arguments; without them Address stays null for both the
    /// query and sending.
    /// </summary>
    public class Fragment_Personal : BaseFragment
    {
        RecyclerView listview;
        View View;
        string Title;
        string Address;
        MailSqlite sqlite;
        FloatingActionButton fab_send;
        EditText et_reply;
        RawSMSAdapter adapter;
        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            menu.Clear();
            base.OnCreateOptionsMenu(menu, inflater);
        }
        public override void SetLabels(bool complete = false)
        {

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
        public override string GetTitle()
        {
            return Title;
        }
        public override void OnResume()
        {
            base.OnResume();
            backHandlerInterface.SetTitle(GetTitle());
        }
        public override void OnDestroy()
        {
            base.OnDestroy();
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // The arguments are read before the cached-view check, so the fields are set again
            // even when the existing view is reused.
            if (Arguments != null)
            {
                Title = Arguments.GetString("Title");
                Address = Arguments.GetString("Address");
            }
            // The view is inflated and initialised once and then cached in the View field for
            // later calls.
            if (View == null)
            {
                backHandlerInterface.DisplayMenu(this,false);
                View = inflater.Inflate(Resource.Layout.activity_personal_sms, container, false);
                try
                {
                    Init();
                }
                catch (Exception ex)
                {
                    Toast.MakeText(CompatActivity, ex.Message, ToastLength.Short).Show();
                    Shared.Sydero.Android.Utility.UpdateHockey("InitError", new Dictionary<string, string>() { { "Screen", "Fragment_Personal" },{ "User",Shared.Sydero.Mail.CurrentUser!=null?Shared.Sydero.Mail.CurrentUser.Address:"Null"},{ "Error",ex.Message } }, true);
                }
            }
            return View;
        }
        /// <summary>
        /// The parameterless constructor lets the system recreate the fragment, which then gets its
        /// values from Arguments.
        /// </summary>
        public Fragment_Personal()
        {
        }
        /// <summary>
        /// Title and Address are also kept in the arguments, so they are restored if the system
        /// recreates the fragment.
        /// </summary>
        public Fragment_Personal(string Title, string Address)
        {
            this.Title = Title;
            this.Address = Address;
            var args = new Bundle();
            args.PutString("Title", Title);
            args.PutString("Address", Address);
            Arguments = args;
        }
        void Init()
        {
            sqlite = new MailSqlite();
            listview = View.FindViewById<RecyclerView>(Resource.Id.recyclerView1);
            listview.SetLayoutManager(new LinearLayoutManager(Activity));
            fab_send = View.FindViewById<FloatingActionButton>(Resource.Id.header_add);
            et_reply = View.FindViewById<EditText>(Resource.Id.editText_Reply);
            fab_send.Click += Fab_send_Click;
            SetData();
        }
        /// <summary>
        /// Sends the typed text to Address. On success it clears the box and names the recipient by
        /// Title, or by Address when Title is null. On failure it shows the result message, or the
        /// status name when no message is given. Empty text sends nothing and shows a prompt.
        /// </summary>
        void Fab_send_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(et_reply.Text))
            {
                var result = SmsNotificationHelper.sendSMS(Address, et_reply.Text, Activity);
                if (result.Status == EnumSendResult.Success)
                {
                    et_reply.Text = "";
                    Toast.MakeText(Activity, string.Format("SMS sent to {0}..", Title ?? Address), ToastLength.Short).Show();
                }
                else
                {
                    Toast.MakeText(Activity,String.Format("Error Sending SMS: {0}",result.Message??result.Status.ToString()) ,ToastLength.Short).Show();
                }

            }
            else
            {
                Toast.MakeText(Activity, string.Format("Please write something..", Address), ToastLength.Short).Show();
            }
        }
        /// <summary>
        /// Queries the accounts database for messages with Address on a thread-pool task, then
        /// binds the result on the UI thread. A non-empty result scrolls to the newest entry, while
        /// an empty result or a failure shows the empty-data view.
        /// </summary>
        void SetData()
        {
            try
            {
                Task.Factory.StartNew(() =>
                {
                    return sqlite.GetPersonalRaw(Shared.Sydero.Android.Folder.DataBasePath_Accounts_User(), Address);
                }).ContinueWith(x =>
                {
                    Activity.RunOnUiThread(() =>
                    {
                        // Exception is checked first because reading Result on a faulted task
                        // would throw again; the && stops that read.
                        if (x.Exception == null && x.Result.Count > 0)
                        {
                            adapter = new RawSMSAdapter(Activity, x.Result);
                            listview.SetAdapter(adapter);
                            adapter.NotifyDataSetChanged();
                            // The position is the count minus one, so the list opens at its last
                            // item.
                            listview.ScrollToPosition(listview.GetLayoutManager().ItemCount - 1);
                        }
                        else
                        {
                            listview.SetAdapter(new EmptyViewAdapter(Activity, LanguageConstants.Label_EmptyData));
                            // Only a real failure is reported; an empty result shows the empty
                            // view without reporting anything.
                            if (x.Exception != null)
                            {
                                Shared.Sydero.Android.Utility.UpdateHockey("PersonalSMSError", new Dictionary<string, string>() { { "Method", "SetData" }, { "Screen", "Fragment_Personal" }, { "User", Shared.Sydero.Mail.CurrentUser != null ? Shared.Sydero.Mail.CurrentUser.Address : "" }, { "Error", x.Exception.Message } }, true);
                            }
                        }
                    });
                });
            }
            catch(Exception ex)
            {
                Shared.Sydero.Android.Utility.UpdateHockey("PersonalSMSError", new Dictionary<string, string>() { { "Method", "SetData" }, { "Screen", "Fragment_Personal" }, { "User", Shared.Sydero.Mail.CurrentUser != null ? Shared.Sydero.Mail.CurrentUser.Address : "" }, { "Error", ex.Message } }, true);

            }
        }
    }
}
