/*
 * Shows a near full-screen dialog that lists the SMS messages collected for one business, with its
 * logo and title. The constructor inflates the layout and creates the Dialog. CreateDialogue then
 * looks up the views, sets up the list, loads the logo, fills the list through setItems and the
 * status banner through setTitle, and shows the window. setItems and setTitle use view fields that
 * are assigned in CreateDialogue, so they work only after CreateDialogue has looked those views
 * up.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Com.Nostra13.Universalimageloader.Core;
using Java.Lang;

namespace Shared.Sydero.Android
{
	public class CommunitySmsDialog
	{
		AppCompatActivity context;
		Dialog builder;
		View popup;

		BusinessMail item;

		RecyclerView list_sms;

		ImageView logo;
		TextView title, action;

		TextView text_sms_title, text_sms_subtitle;

		List<BusinessMessage> items;
		BusinessSmsAdapter adapter;

		CardView layout_sms_title, layout_sms_subtitle;

		ImageLoader imageLoader;

		public CommunitySmsDialog (AppCompatActivity context, BusinessMail item, List<BusinessMessage> items)
		{
			this.context = context;

			this.popup = this.context.LayoutInflater.Inflate (Resource.Layout.layout_sms_dialog_community, null);
			this.builder = new Dialog (this.context, Resource.Style.dialog_light_with_fs_fresh_landingpage);

			this.item = item;
			this.items = items;

			// ImageLoader.Instance is shared, so turning on slow-network handling here also
			// affects every other user of the loader.
			imageLoader = ImageLoader.Instance;
			imageLoader.HandleSlowNetwork (true);
		}

		public void setItems ()
		{
			adapter = new BusinessSmsAdapter (context, items);
			list_sms.SetAdapter (adapter);
		}

		/// <summary>
		/// Hides the title card and colours the subtitle card by result. When items holds any
		/// message the card is purple with a "Showing SMS from" line, and when items is empty it is
		/// red with a "No SMS found" line; item.Title is shown in bold through
		/// Utility.GetFormatted.
		/// </summary>
		public void setTitle ()
		{
			layout_sms_title.Visibility = ViewStates.Gone;


			if (items.Count > 0) {

				text_sms_subtitle.TextFormatted = Utility.GetFormatted (string.Format ("Showing SMS from <b>{0}</b>", item.Title));
				layout_sms_subtitle.SetCardBackgroundColor (Color.ParseColor (ColorHelper.Color_Purple));

			} else {

				text_sms_subtitle.TextFormatted = Utility.GetFormatted (string.Format ("No SMS found from <b>{0}</b> since Last 3 Months", item.Title));
				layout_sms_subtitle.SetCardBackgroundColor (Color.ParseColor (ColorHelper.Color_Red));
			}
		}

		/// <summary>
		/// ActionDial opens the dialer with the number filled in rather than placing the call. The
		/// dialog is dismissed first, and any exception, such as no app handling the intent, is
		/// shown as a short toast.
		/// </summary>
		private void DialNumber (string number)
		{
			try {
				DismissDialogue ();
				var intent = new Intent (Intent.ActionDial);
				intent.SetData (global::Android.Net.Uri.Parse ("tel:" + number));
				context.StartActivity (intent);
			} catch (System.Exception e) {
				Toast.MakeText (context, e.Message, ToastLength.Short).Show ();
			}
		}

		public void CreateDialogue ()
		{
			logo = popup.FindViewById<ImageView> (Resource.Id.dialogue_title_logo);

			list_sms = popup.FindViewById<RecyclerView> (Resource.Id.list_sms);

			layout_sms_title = popup.FindViewById<CardView> (Resource.Id.layout_sms_title);
			layout_sms_subtitle = popup.FindViewById<CardView> (Resource.Id.layout_sms_subtitle);

			title = popup.FindViewById<TextView> (Resource.Id.dialogue_title);
			action = popup.FindViewById<TextView> (Resource.Id.dialogue_title_action_close);

			text_sms_title = popup.FindViewById<TextView> (Resource.Id.text_sms_title);
			text_sms_subtitle = popup.FindViewById<TextView> (Resource.Id.text_sms_subtitle);

			// Stops the list from taking part in nested scrolling with its parent.
			ViewCompat.SetNestedScrollingEnabled (list_sms, false);

			LinearLayoutManager linear_list = new LinearLayoutManager (context);
			list_sms.SetLayoutManager (linear_list);

			title.Text = item.Title;

			action.Text = LanguageConstants.Action_Close;

			global::Android.Support.V4.Widget.TextViewCompat.SetTextAppearance (title, Resource.Style.default_headerTitle);
			global::Android.Support.V4.Widget.TextViewCompat.SetTextAppearance (action, Resource.Style.default_nonTitle);

			// A failed logo load is shown as a toast and does not stop the dialog from being
			// built.
			try {
				imageLoader.DisplayImage (item.Logo, logo, Utility.ImageLoaderOptions (Resource.Drawable.indicator_icon_notavailable));
			} catch (System.Exception e) {
				Toast.MakeText (context, e.Message, ToastLength.Short).Show ();
			}

			setItems ();

			action.Click += delegate {
				DismissDialogue ();
			};

			setTitle ();

			builder.SetContentView (popup);
			builder.SetCancelable (true);
			// The window is sized from the screen. On 1080x1920 pixels it becomes 1026 wide
			// (1080*0.95) and 1728 tall (1920*0.9), and the int casts drop any fraction.
			var width = (int)((context.Resources.DisplayMetrics.WidthPixels) * 0.95);
			var height = (int)((context.Resources.DisplayMetrics.HeightPixels) * 0.9);
			builder.Window.SetLayout (width, height);
			builder.Window.Attributes.WindowAnimations = Resource.Style.dialog_animation;

			builder.Show ();
		}

		public void DismissDialogue ()
		{
			builder.Dismiss ();
		}
	}
}
