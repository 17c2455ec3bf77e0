/*
 * Builds a full-screen splash dialog with a heading, subheading and status line over a colored
 * panel. The constructor inflates the layout and finds its views, but the view becomes the content
 * only in OnCreate, which runs on the first Show. ShowDialog_DisabledStatus shows a busy state: a
 * grey, disabled panel with the progress bar showing. ShowDialog_EnabledStatus shows the ready
 * state: a colored, clickable panel with no progress bar, running the given handler when tapped.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Shared.Sydero.Android
{
    public class InitSplashDialog_Gmail : Dialog
    {
        private View view;

        private TextView heading_tv;
        private TextView title_tv;
        private TextView status_tv;
        private ImageView logo;
        private ProgressBar pb;
        private LinearLayout layout;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Uses the view inflated in the constructor, so all the Show methods edit the same
            // views that appear here.
            SetContentView(view);
        }

        public InitSplashDialog_Gmail(Context context)
               : base(context, Resource.Style.DialogTheme_NoActionBar)
        {
            view = LayoutInflater.From(context).Inflate(Resource.Layout.dialog_initsplash_gmail, null);

            title_tv = view.FindViewById<TextView>(Resource.Id.title_text);
            heading_tv = view.FindViewById<TextView>(Resource.Id.heading_tv);
            pb = view.FindViewById<ProgressBar>(Resource.Id.pb_3);
            logo = view.FindViewById<ImageView>(Resource.Id.logo_iv);
            status_tv = view.FindViewById<TextView>(Resource.Id.status_tv);
            layout = view.FindViewById<LinearLayout>(Resource.Id.hotmail_llayout);
        }

        public void ShowDialog_DisabledStatus(String heading, String subheading, String status)
        {
            heading_tv.Text = heading;
            title_tv.Text = subheading;
            status_tv.Text = status;
            // The same colour is used for the status text here and for the panel background in the
            // enabled state.
            status_tv.SetTextColor(Color.ParseColor("#D34537"));
            layout.SetBackgroundColor(Color.ParseColor("#E2E2E2"));
            pb.Visibility = ViewStates.Visible;
            // Disabling the panel keeps it from reacting to taps while the progress bar is
            // showing.
            layout.Enabled = false;
            Show();
        }

        public void ShowDialog_EnabledStatus(String heading, String subheading, string status, EventHandler click)
        {
            heading_tv.Text = heading;
            title_tv.Text = subheading;
            status_tv.Text = status;
            status_tv.SetTextColor(Color.White);
            layout.SetBackgroundColor(Color.ParseColor("#D34537"));
            pb.Visibility = ViewStates.Gone;
            layout.Enabled = true;
            // The caller's handler is added to the panel's Click event each time this runs.
            layout.Click += click;
            Show();
        }
    }
}
