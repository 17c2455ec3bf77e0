/*
 * A full-height dialog that reports the state of the user's email account during setup. The
 * constructor inflates the layout and looks up its views, and OnCreate sets that view as the
 * content. Each ShowDialog method fills the title, the highlighted email subtitle, the logo and
 * the action before calling Show. The two Disabled methods grey out and disable the action while
 * work is in progress. The two Enabled methods enable it and attach the caller's handler.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Android.Support.V4.Content.Res;


namespace Shared.Sydero.Android
{
	public class InitSplashDialog_Email : Dialog
	{

		View view;
		TextView titletv, subtitletv, desctv, actiontv, canceltv;
		ImageView logoimg;
		LinearLayout layout;
		Context context;


		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(view);
		}



		public InitSplashDialog_Email(Context context) : base(context, Resource.Style.FullHeightDialog)
		{
			this.context = context;
			view = LayoutInflater.From(context).Inflate(Resource.Layout.init_dialog_email, null);
			titletv = view.FindViewById<TextView>(Resource.Id.tvTitle);
			subtitletv = view.FindViewById<TextView>(Resource.Id.tvSubTitle);
			desctv = view.FindViewById<TextView>(Resource.Id.tvDescription);
			actiontv = view.FindViewById<TextView>(Resource.Id.tvStartAction);
			canceltv = view.FindViewById<TextView>(Resource.Id.tv_init_cancel);
			logoimg = (view.FindViewById<ImageView>(Resource.Id.imgWOOWalletLogo));
			layout = view.FindViewById<LinearLayout>(Resource.Id.linearLayout);

			// Cancel finishes the host only when the context is an Activity. For any other context
			// the tap does nothing.
			canceltv.Click += (o, s) =>
			{
				if (context is Activity)
				{
					(context as Activity).Finish();
				}
			};


		}


		void SetTextColored(string before, string email, string after)
		{
			email = String.Format(" {0} ", email.Trim().ToUpper());
			var str = new SpannableStringBuilder();
			str.Append(before);
			str.Append(email);
			var start = str.Length() - email.Length;
			var end = str.Length();
			// StyleSpan takes the typeface's style flags from the loaded font, not the font
			// itself.
			str.SetSpan(new StyleSpan(ResourcesCompat.GetFont(context, Resource.Font.raleway_semibold).Style), start, end, SpanTypes.ExclusiveExclusive);
			str.SetSpan(new BackgroundColorSpan(Color.ParseColor("#0f4b74ff")), start, end, SpanTypes.ExclusiveExclusive);
			str.Append(after);
			subtitletv.SetText(str, TextView.BufferType.Spannable);
		}

		public static void setLineHeight(Context context, TextView textView, int lineHeight)
		{
			// Converts the dp value to pixels and adds it as extra line spacing with a multiplier
			// of 1.
			textView.SetLineSpacing(Utility.dpToPx(context, lineHeight), 1f);
		}
		public void ShowDialog_DisabledStatusOld(string email, string name)
		{
			logoimg.SetImageResource(Resource.Drawable.lorvodor_icon);
			titletv.Text = $"Hi {name}";
			SetTextColored("Updating your information on ", email, " Please wait for a while..");
			actiontv.SetTextColor(Color.ParseColor("#8C8C8C"));
			// The disabled variants leave desctv and the action text as they were and change only
			// the action's colour and enabled state.
			actiontv.Enabled = false;
			this.Show();
		}

		public void ShowDialog_DisabledStatusNew(string email, string name)
		{
			logoimg.SetImageResource(Resource.Drawable.lorvodor_icon);
			titletv.Text = $"Hi {name}";
			SetTextColored("Creating your email ID ", email, " Please wait for a while..");
			actiontv.SetTextColor(Color.ParseColor("#8C8C8C"));
			actiontv.Enabled = false;
			this.Show();
		}

		public void ShowDialog_EnabledStatusNewUser(string email, string name, EventHandler click)
		{
			logoimg.SetImageResource(Resource.Drawable.congrats_email);
			titletv.Text = $"Congratulations {name}";
			SetTextColored("Your new email address ", email, " is now active!");
			desctv.Text = "Easy to share, easy to remember!";
			actiontv.Text = "Get Started!";
			actiontv.SetTextColor(Color.ParseColor("#4466ec"));
			actiontv.Enabled = true;
			// Handlers are added with +=, so calling an Enabled method again on the same dialog
			// makes one tap run every handler added so far.
			actiontv.Click += click;
			this.Show();
		}

		public void ShowDialog_EnabledStatusOldUser(string email, string name, EventHandler click)
		{
			logoimg.SetImageResource(Resource.Drawable.lorvodor_icon);
			titletv.Text = $"Congratulations {name}";
			SetTextColored("Your email ID ", email, " is now active on this device.");
			desctv.Text = "Please click continue.";
			actiontv.Text = "Continue";
			actiontv.SetTextColor(Color.ParseColor("#4466ec"));
			actiontv.Enabled = true;
			actiontv.Click += click;
			this.Show();
		}
	}
}
