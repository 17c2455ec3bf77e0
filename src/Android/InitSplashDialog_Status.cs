/*
 * Presents a fixed set of onboarding screens in a ViewPager inside a themed dialog, with a tab
 * indicator and left/right text actions for paging. Selecting the last page swaps the navigation
 * for a progress bar and a finish action, whose opacity reflects IsEnabled. Callers show it
 * through one of the two Show methods, and the enabled one also attaches the finish handler.
 * SetProgress can push progress values while the dialog is open.
 */
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;

namespace Shared.Sydero.Android
{
    public class InitSplashDialog_Status : Dialog
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(view);
        }

        /// <summary>
        /// Read by SetPager to fade the finish action to half opacity when false; set by the two
        /// Show methods.
        /// </summary>
        public bool IsEnabled = false;

        View view;
        TextView action_left, action_right, action_finish;
        ProgressBar progbar;
        ViewPager pager;
        LinearLayout layout;
        TabLayout tab_layout;
        public InitSplashDialog_Status(Activity context) : base(context, Resource.Style.SplashDialogTheme)
        {
            this.view = LayoutInflater.From(context).Inflate(Resource.Layout.splash_status, null);
            this.pager = view.FindViewById<ViewPager>(Resource.Id.viewpager);
            this.progbar = view.FindViewById<ProgressBar>(Resource.Id.progressBar);
            this.tab_layout = view.FindViewById<TabLayout>(Resource.Id.tab_layout);
            this.action_left = view.FindViewById<TextView>(Resource.Id.action_left);
            this.action_right = view.FindViewById<TextView>(Resource.Id.action_right);
            this.action_finish = view.FindViewById<TextView>(Resource.Id.action_finish);
            this.layout = view.FindViewById<LinearLayout>(Resource.Id.layout);

            // Keeping every page off-screen alive means all seven screens stay created while
            // paging rather than being rebuilt.
            List<StatusScreen> list = GetItems();
            pager.OffscreenPageLimit = list.Count;
            PagerAdapter adapter = new StatusPagerAdapter(context, list);
            this.pager.Adapter = adapter;
            adapter.NotifyDataSetChanged();

            // The adapter is attached first so the tab layout can build one tab per page from it.
            this.tab_layout.SetupWithViewPager(pager);
       
            this.pager.Enabled = false;

            action_left.Click += Action_left_Click;
            action_right.Click += Action_right_Click;

            // Page changes drive SetPager, so the last-page layout appears only after a selection
            // event, not at construction.
            this.pager.PageSelected += Pager_PageSelected;

            this.tab_layout.Enabled = false;
        }

        public void SetProgress(int progress)
        {
            progbar.Progress = progress;
        }
        private void Pager_PageSelected(object sender, ViewPager.PageSelectedEventArgs e)
        {
            SetPager();
        }

        private void SetPager()
        {
            // Applies only on the last page, index Count−1, which is 6 with seven screens.
            if (pager.CurrentItem == pager.Adapter.Count - 1)
            {
                tab_layout.Visibility = ViewStates.Gone;
                progbar.Visibility = ViewStates.Visible;
                action_left.Visibility = ViewStates.Invisible;
                action_right.Visibility = ViewStates.Gone;
                action_finish.Visibility = ViewStates.Visible;

                // Half opacity marks the finish action as not yet usable; the enabled Show path
                // sets it to 1 directly because the last page may already be selected.
                if (IsEnabled)
                {
                    action_finish.Alpha = 1;
                }
                else
                {
                    action_finish.Alpha = 0.5F;
                }
            }
        }

        private void Action_right_Click(object sender, System.EventArgs e)
        {
            swipeRight(pager.CurrentItem);
        }

        private void Action_left_Click(object sender, System.EventArgs e)
        {
            swipeLeft(pager.CurrentItem);
        }

        /// <summary>
        /// Advances one page while x is below the page count; x comes from pager.CurrentItem when
        /// triggered by the right action.
        /// </summary>
        public void swipeRight(int x)
        {
            if (x < pager.Adapter.Count)
            {
                pager.SetCurrentItem(x + 1, true);
            }
        }

        /// <summary>
        /// Steps back one page except on the first, so position 0 stays put.
        /// </summary>
        public void swipeLeft(int x)
        {
            if (x > 0)
            {
                pager.SetCurrentItem(x - 1, true);
            }
        }
        /// <summary>
        /// Builds the screens in display order; Id values are strings, and Layout is passed to the
        /// adapter as is, 0 for the first five entries and 1 for the last two.
        /// </summary>
        public List<StatusScreen> GetItems()
        {
            List<StatusScreen> items = new List<StatusScreen>();
            items.Add(new StatusScreen()
            {
                Id = "1",
                Image = Resource.Drawable.status_1,
                Title = "Send Email To Any Mobile Number",
                SubTitle = "We will deliver the email. SMS will be sent from your phone to the recipient with a link to view the email.",
                Layout = 0,
            });

            items.Add(new StatusScreen()
            {
                Id = "2",
                Image = Resource.Drawable.status_2,
                Title = "Spam Free Emails & SMS",
                SubTitle = "Business Dashboard automatically organises SMSs, Emails and Files by Businesses relevant to you.",
                Layout = 0,
            });

            items.Add(new StatusScreen()
            {
                Id = "3",
                Image = Resource.Drawable.status_3,
                Title = "Your Business Manager",
                SubTitle = "Manage all interactions (SMS, Emails and more) with any organization in one place.",
                Layout = 0,
            });

            items.Add(new StatusScreen()
            {
                Id = "4",
                Image = Resource.Drawable.status_4,
                Title = "Smart Reminders & Coupons",
                SubTitle = "Never miss an important event. Track your bills, travel tickets,coupons and many more from your SMS",
                Layout = 0,
            });

            items.Add(new StatusScreen()
            {
                Id = "5",
                Image = Resource.Drawable.status_5,
                Title = "Bank Statements",
                SubTitle = "Organize information from your SMS to see your bank balance and transaction statements",
                Layout = 0,
            });

            items.Add(new StatusScreen()
            {
                Id = "7",
                Image = Resource.Drawable.status_7,
                Title = "Link Existing Email Accounts",
                SubTitle = "Linking your Gmail account will let you manage SMS and Email for more businesses in one place",
                Layout = 1,
            });

            items.Add(new StatusScreen()
            {
                Id = "8",
                Image = Resource.Drawable.status_8,
                Title = "Organizing Email and SMS data…",
                SubTitle = "Our systems are busy fetching your email and SMS data and organizing them for you…",
                Layout = 1,
            });
            return items;

        }

        /// <summary>
        /// Shows with the finish action faded once the last page is reached; no finish handler is
        /// attached here.
        /// </summary>
        public void ShowDialog_DisabledStatus()
        {
            IsEnabled = false;
            Show();
        }
        /// <summary>
        /// Adds click to the finish action's Click event and sets full opacity before showing, so
        /// the state is right even if the last page is already current.
        /// </summary>
        public void ShowDialog_EnabledStatus(System.EventHandler click)
        {
            IsEnabled = true;
            action_finish.Click += click;
            action_finish.Alpha = 1;
            Show();
        }
    }
}
