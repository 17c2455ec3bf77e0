/*
 * Dialog with a logo, a title, a subtitle and a single action button. The constructor inflates the
 * layout and looks up its views, so ShowDialog can fill them before the window exists. OnCreate,
 * which Dialog runs on first show, installs that view as the content.
 */
using System;
using Android.App;
using Android.Widget;
using Android.OS;

namespace Shared.Sydero.Android
{
	public class InitSplashDialog_OtpError : Dialog
	{
		global::Android.Views.View view;
		TextView titletv, subtitletv, action_ok;
		LinearLayout actionbar;
		ImageView logoimg;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			SetContentView(view);
		}
		public InitSplashDialog_OtpError(global::Android.Content.Context context)
			: base(context, Resource.Style.goneDialog_anim)
		{
			view = global::Android.Views.LayoutInflater.From(context).Inflate(Resource.Layout.layout_init_splash_sms, null);

			titletv = view.FindViewById<TextView>(Resource.Id.tt);
			subtitletv = view.FindViewById<TextView>(Resource.Id.ts);
			action_ok = view.FindViewById<TextView>(Resource.Id.tok);
			logoimg = view.FindViewById<ImageView>(Resource.Id.logoImg);
			actionbar = view.FindViewById<LinearLayout>(Resource.Id.actionbar);
		}

		public void ShowDialog(int logo, string title, string subtitle, string action_ok_text, EventHandler ok)
		{
			titletv.Text = title;
			subtitletv.Text = subtitle;
			action_ok.Text = action_ok_text;
			logoimg.SetImageResource(logo);

			// Handlers add up because each call appends ok, so after two calls a single tap runs
			// both handlers.
			action_ok.Click += ok;

			Show();
		}
	}
}
