/*
 * Provides a retry dialog for the splash screen, with a title, subtitle, logo and two text
 * actions. The constructor inflates the layout and finds its views, so ShowDialog can fill them
 * before the dialog exists on screen. OnCreate attaches that view when the dialog is first shown.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using Com.Nostra13.Universalimageloader.Core;
using System;

namespace Shared.Sydero.Android
{
	public class InitSplashDialog_Retry : Dialog
	{
		View view;
        TextView titletv , subtitletv, action_ok , action_cancel;
        LinearLayout actionbar;
        ImageView logoimg;

        /// <summary>
        /// OnCreate runs when the dialog is first shown, so the view inflated in the constructor
        /// becomes the content only then.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(view);
        }

        public InitSplashDialog_Retry(Context context) : base(context, Resource.Style.AppTheme_Alert)
        {
            view = LayoutInflater.From(context).Inflate(Resource.Layout.Splash_Retry, null);

            titletv = view.FindViewById<TextView>(Resource.Id.splash_title);
            subtitletv = view.FindViewById<TextView>(Resource.Id.splash_subtitle);
            action_ok = view.FindViewById<TextView>(Resource.Id.item_ok);
            action_cancel = view.FindViewById<TextView>(Resource.Id.item_cancel);
            logoimg = view.FindViewById<ImageView>(Resource.Id.splash_logo);
            actionbar = view.FindViewById<LinearLayout>(Resource.Id.splash_actionbar);
        }

        public void ShowDialog(string title, string subtitle, int logo, string action_ok_text, string action_cancel_text, EventHandler ok, EventHandler cancel)
        {
            titletv.Text = title;
            subtitletv.Text = subtitle;
            action_ok.Text = action_ok_text;
            action_cancel.Text = action_cancel_text;
            logoimg.SetImageResource(logo);
            // Handlers are added on every call, so calling ShowDialog again stacks them. Neither
            // action dismisses the dialog here.
            action_ok.Click += ok;
            action_cancel.Click += cancel;
            Show();
        }
	}
}
