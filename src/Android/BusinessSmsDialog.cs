/*
 * Builds a near-full-screen dialog that lists a sender's SMS messages under its logo and name. The
 * constructor only inflates the layout and creates the dialog. CreateDialogue must run before
 * setItems or setTitle, because it looks up the views those methods write to, and it then calls
 * both itself before showing. The close label and DismissDialogue dismiss the shared Dialog.
 */
using Android.App;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Com.Nostra13.Universalimageloader.Assist;
using Com.Nostra13.Universalimageloader.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Sydero.Android
{
	public class BusinessSmsDialog
	{
		private AppCompatActivity context;
		private Dialog builder;
		private View popup;
		private BusinessMail item;
		private RecyclerView list_sms;
		private ImageView logo;
		private TextView title, action, text_sms_title,text_sms_subtitle;
		private List<BusinessMessage> items;
		private BusinessSmsAdapter adapter;
		private CardView layout_sms_title, layout_sms_subtitle;
		ImageLoader imageLoader;

		public BusinessSmsDialog(AppCompatActivity context, BusinessMail item, List<BusinessMessage> items)
		{
			this.context = context;
			popup = context.LayoutInflater.Inflate(Resource.Layout.Popup_BusinessSms, null);
			builder = new Dialog(context, Resource.Style.NoBackgroundDialog);
			this.item = item;
            this.items = items;
			imageLoader = ImageLoader.Instance;
			imageLoader.HandleSlowNetwork(true);
		}

		/// <summary>
		/// Wraps the current items list in a new adapter, replacing any earlier one. This needs
		/// list_sms to have been found by CreateDialogue.
		/// </summary>
		public void setItems()
		{
			adapter = new BusinessSmsAdapter(context, items);
			list_sms.SetAdapter(adapter);
		}

		/// <summary>
		/// Always hides the title card and picks the subtitle by item count. A non-empty list gets
		/// a purple card with "Showing SMS from", and an empty list gets a red "No SMS found" card.
		/// The &lt;b&gt; markup bolds the sender title, and a null items list throws here.
		/// </summary>
		public void setTitle()
		{
			layout_sms_title.Visibility = ViewStates.Gone;

			if (items.Count > 0)
			{
				text_sms_subtitle.TextFormatted = Utility.GetFormatted(string.Format("Showing SMS from <b>{0}</b>", item.Title));
				layout_sms_subtitle.SetCardBackgroundColor(Color.ParseColor(ColorHelper.Color_Purple));
			}
			else
			{
                text_sms_subtitle.TextFormatted = Utility.GetFormatted(string.Format("No SMS found from <b>{0}</b> since Last 3 Months", item.Title));
				layout_sms_subtitle.SetCardBackgroundColor(Color.ParseColor(ColorHelper.Color_Red));
			}
		}


		/// <summary>
		/// Dismisses the dialog first and then opens the dialer with the number prefilled through a
		/// tel: URI. ActionDial does not place the call. Any failure is shown as a toast.
		/// </summary>
		private void DialNumber(string number)
		{
			try
			{
				DismissDialogue();
				global::Android.Content.Intent callIntent = new global::Android.Content.Intent(global::Android.Content.Intent.ActionDial);
				callIntent.SetData(global::Android.Net.Uri.Parse("tel:" + number));
				context.StartActivity(callIntent);
			}
			catch(Exception e)
			{
				Toast.MakeText(context, e.Message, ToastLength.Short).Show();
			}
		}

		public void CreateDialogue()
		{
			logo = popup.FindViewById<ImageView>(Resource.Id.item_image);
			list_sms = popup.FindViewById<RecyclerView>(Resource.Id.list_sms);
			layout_sms_title = popup.FindViewById<CardView>(Resource.Id.layout_sms_title);
            layout_sms_subtitle = popup.FindViewById<CardView>(Resource.Id.layout_sms_subtitle);
			title = popup.FindViewById<TextView>(Resource.Id.item_sent);
			action = popup.FindViewById<TextView>(Resource.Id.item_subject);
			text_sms_title = popup.FindViewById<TextView>(Resource.Id.text_sms_title);
			text_sms_subtitle = popup.FindViewById<TextView>(Resource.Id.text_sms_subtitle);

            // Keeps the list out of nested scrolling with an enclosing scrolling parent.
            ViewCompat.SetNestedScrollingEnabled(list_sms, false);
            // The single-argument LinearLayoutManager constructor lays items out vertically.
            LinearLayoutManager horizontallayoutmanager = new LinearLayoutManager(context);
            list_sms.SetLayoutManager(horizontallayoutmanager);

            title.Text = item.Title;
            action.Text = LanguageConstants.Action_Close;
            TextViewCompat.SetTextAppearance(title, Resource.Style.TextSmall);
            TextViewCompat.SetTextAppearance(action, Resource.Style.TextTitle);
            // A logo load failure only shows a toast, so the dialog still opens.
            try
            {
                imageLoader.DisplayImage(item.Logo, logo, Utility.ImageLoaderOptions(Resource.Drawable.placeholder, false));
            }
            catch(System.Exception e)
            {
                Toast.MakeText(context, e.Message, ToastLength.Short).Show();
            }

            setItems();

            // Each CreateDialogue call adds one more close handler to the same view.
            action.Click += delegate (object o, EventArgs s){
                DismissDialogue();
            };

            setTitle();
            builder.SetContentView(popup);
            builder.SetCancelable(true);
            // The window is 95% of screen width and 90% of height. For example, 1080 × 1920 gives
            // 1026 × 1728.
            int width = (int)(context.Resources.DisplayMetrics.WidthPixels * 0.95);
            int height = (int)(context.Resources.DisplayMetrics.HeightPixels * 0.9);
            builder.Window.SetLayout(width, height);
            builder.Window.Attributes.WindowAnimations = Resource.Style.PopupAnimation;
            builder.Show();
        }

        public void DismissDialogue()
        {
            builder.Dismiss();
        }
   	}
}
