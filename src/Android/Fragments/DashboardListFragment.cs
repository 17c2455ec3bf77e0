/*
 * Shows a list of business mail summaries in a RecyclerView and turns taps on a row into
 * navigation to a business detail screen. The view and adapter are built once, on the first
 * OnCreateView, from the list and flag given to the constructor. All four adapter click events
 * funnel into HandleClick with a tab key. HandleClick stores the tapped item in
 * Mail.Current_Business and replaces the current fragment with a Fragment_BusinessDetail opened on
 * that tab. ReadUpdate may then mark the item's analyzer as read in the database on a background
 * task and update the dashboard adapter back on the UI thread.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using static Android.Support.V7.Widget.RecyclerView;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Support.V4.View;
using Android.Views.InputMethods;
using Android.Content.PM;
using HockeyApp.Android.Metrics;
using Android.Support.V7.App;
using System.Threading.Tasks;
using System.Web;
using Android.Telephony;
using Android.Net;
using Mail = Shared.Sydero.Mail;
using static Taldabex.Controls.MultiAutoCompleteTextView;
using Taldabex.Controls;
using Shared.Sydero.Dashboard;

namespace Shared.Sydero.Android.Fragments
{
    public class DashboardListFragment : BaseFragment_Inner
    {
        /// <summary>
        /// Rows supplied by the caller, handed unchanged to the adapter when the view is first
        /// created.
        /// </summary>
        List<BusinessMailWithCounts> Items = null;
        /// <summary>
        /// When true, taps on rows whose Analyzer has a nonzero Status can open the SMS tab and
        /// trigger the database read update in ReadUpdate.
        /// </summary>
        bool ishome = false;
        MailBusinessAdapter adapter_mails_business;
        /// <summary>
        /// Cached root view, kept across OnCreateView calls so the adapter and its event handlers
        /// are set up only once per fragment instance.
        /// </summary>
        View View;
        MailSqlite sqlite;

        public DashboardListFragment(List<BusinessMailWithCounts> Items, bool ishome)
        {
            this.Items = Items;
            this.ishome = ishome;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Inflate only the first time; later calls return the same RecyclerView, so the click
            // handlers are never attached a second time.
            if (View == null)
            {
                sqlite = new MailSqlite();

                // The layout's root is the RecyclerView itself, hence the direct cast below.
                View = inflater.Inflate(Resource.Layout.Child_RecycleView, container, false);
                RecyclerView mRecyclerView = (RecyclerView)View;

                // With nested scrolling off, this list does not dispatch nested scroll events to a
                // scrolling parent.
                ViewCompat.SetNestedScrollingEnabled(mRecyclerView, false);

                adapter_mails_business = new MailBusinessAdapter(Activity, Items,ishome);

                mRecyclerView.SetLayoutManager(new LinearLayoutManager(Activity));

                // Each gesture maps to a tab key for Fragment_BusinessDetail: Action1 gives "0",
                // Action2 gives "3", Action3 gives "1", and Label picks "0" or "1" by analyzer
                // type.
                adapter_mails_business.Click_Action1 += Adapter_mails_business_Click_Action1;
                adapter_mails_business.Click_Action2 += Adapter_mails_business_Click_Action2;
                adapter_mails_business.Click_Action3 += Adapter_mails_business_Click_Action3;
                adapter_mails_business.Click_Label += Adapter_mails_business_Click_Label;

                mRecyclerView.SetAdapter(adapter_mails_business);
                adapter_mails_business.NotifyDataSetChanged();
            }


            return View;
        }


        /// <summary>
        /// Opens the SMS dialog for one business; the hosting Activity must be an AppCompatActivity
        /// or the cast throws.
        /// </summary>
        public void DisplaySmsDialog(List<BusinessMessage> results, BusinessMail item)
        {
            var dialog = new BusinessSmsDialog((AppCompatActivity)Activity, item, results);
            dialog.CreateDialogue();
        }

        /// <summary>
        /// Label taps open the SMS tab ("1") only on the home list, and only when the item has an
        /// analyzer with nonzero Status whose Type equals the SMS analyzer type; every other case
        /// opens tab "0". Example: with ishome false the result is "0" whatever the analyzer holds.
        /// </summary>
        private void Adapter_mails_business_Click_Label(object sender, ViewClick item)
        {
            var it = ((BusinessMailWithCounts)item.Item);
            if (ishome && it.Analyzer != null && it.Analyzer.Status != 0)
            {
                if (it.Analyzer.Type == Shared.Sydero.Dashboard.DataAnalyzer.GetType(DAType.SMS))
                {
                    HandleClick(item.Position, it, "1");
                }
                else
                {
                    HandleClick(item.Position, it, "0");
                }
            }
            else
            {
                HandleClick(item.Position, it, "0");
            }

        }

        private void Adapter_mails_business_Click_Action1(object sender, ViewClick item)
        {
            HandleClick(item.Position, ((BusinessMailWithCounts)item.Item), "0");
        }

        private void Adapter_mails_business_Click_Action2(object sender, ViewClick item)
        {
            HandleClick(item.Position, ((BusinessMailWithCounts)item.Item), "3");
        }

        private void Adapter_mails_business_Click_Action3(object sender, ViewClick item)
        {
            HandleClick(item.Position, ((BusinessMailWithCounts)item.Item), "1");
            // Records an SMS page view for the current user; Mail.CurrentUser is dereferenced here
            // without a null check.
            Utility.UpdateHockey("SMS Page View", Mail.CurrentUser.Address, true);
        }

        /// <summary>
        /// Marks the row for this organisation id as read in the adapter; does nothing while the
        /// list or adapter is missing or empty, as before OnCreateView has run.
        /// </summary>
        public void ListUpdateRead(string orgid)
        {
            if (Items != null && Items.Count > 0 && adapter_mails_business != null && adapter_mails_business.ItemCount > 0)
            {
                adapter_mails_business.SetRead(orgid);
            }
        }

        /// <summary>
        /// Acts only for home-list items with an active analyzer. It persists the read flag on a
        /// background task, then updates the dashboard tab's adapter on the UI thread. Exceptions
        /// thrown inside that task are not caught by this try/catch; a faulted or cancelled task
        /// simply skips the UI update.
        /// </summary>
        private void ReadUpdate(int pos, BusinessMailWithCounts item)
        {
            try
            {

                if (ishome && item != null && item.Analyzer != null && item.Analyzer.Status != 0)

                {
                    Task.Factory.StartNew(delegate
                    {
                        var dbfilename = Folder.DataBasePath_Accounts_User();
                        sqlite.SetReadDataAnalyzer(dbfilename, item.Business.OrgId);
                    }).ContinueWith(x =>
                    {
                        if (!(x.IsFaulted || x.IsCanceled))
                        {
                            Activity.RunOnUiThread(() =>
                            {
                                // The dashboard is refreshed only when the host is MainActivity
                                // and its Dashboard tab fragment and adapter exist; otherwise the
                                // read state changes only in the database.
                                if (Activity is MainActivity)
                                {

                                    MainActivity e = Activity as MainActivity;
                                    Fragment_Dashboard dashboard = e.GetFragmentByTag<Fragment_Dashboard>(HomeTabs.Dashboard);
                                    if (dashboard != null && dashboard.adapter != null)
                                    {
                                        dashboard.adapter.UpdateReadAll(item.Business.BType, item.Business.OrgId);
                                    }
                                }

                            });


                        }
                    });


                }

            }
            catch (Exception ex)
            {
                // Reports the failure as a telemetry event, substituting "Null" or an empty string
                // where the user, org or inner exception is absent.
                Utility.UpdateHockey("BusinessError", new Dictionary<string, string>
                {
                    { "Method", "ReadUpdate" },
                    { "Screen", "DashboardListFragment" },
                    { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" },
                    { "Error", ex.Message },
                    {"Org",item!=null && item.Business!=null?item.Business.OrgId:"" },
                    { "InnerError", ex.InnerException != null ? ex.InnerException.Message : "Null" }
                }, true);
            }
        }

        /// <summary>
        /// pos is only passed on to ReadUpdate; position is the detail screen's tab key, not a list
        /// index. Every tap overwrites the shared Mail.Current_Business before the fragment swap.
        /// </summary>
        private void HandleClick(int pos, BusinessMailWithCounts item, string position)
        {
            Mail.Current_Business = item;
            backHandlerInterface.ReplaceFragment(item.Business.Title, backHandlerInterface.GetFragment(new Fragment_BusinessDetail(), new Dictionary<string, object>() { { "Tab", position } }));
            ReadUpdate(pos, item);
        }
    }
}
