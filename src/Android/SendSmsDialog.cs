/*
 * Wraps one inflated confirmation layout and one full-screen-styled Dialog that are reused on
 * every call. createdialogue fills the title, formatted description and two action labels, binds
 * the confirm and cancel handlers, styles the text, sizes the window and shows it, and
 * dismissdialogue closes it. Because the same views persist, each call overwrites the previous
 * texts and handlers.
 */
using Android.App;
using Android.Graphics;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using System;

namespace Shared.Sydero.Android
{
    public class SendSmsDialog
    {
        private Activity context;
        private Typeface tfawesome;
        /// <summary>
        /// Created once and reused; each createdialogue call sets the same popup view as its
        /// content again.
        /// </summary>
        private Dialog builder;
        private View popup;
        private EventHandler lastconfirm;
        private EventHandler lastcancel;

        public SendSmsDialog(Activity context)
        {
            this.context = context;
            tfawesome = Fonts.Get_FontAwesome(context);
            popup = context.LayoutInflater.Inflate(Resource.Layout.senddialog, null);
            builder = new Dialog(context, Resource.Style.CustomFullscreenDialog);
        }

        public void createdialogue(string title, string description, string cancel, string confirm, EventHandler click_confirm, EventHandler click_cancel)
        {
            TextView textview_title = popup.FindViewById<TextView>(Resource.Id.textview_title);
            TextView textview_description = popup.FindViewById<TextView>(Resource.Id.textview_description);
            TextView textivew_right = popup.FindViewById<TextView>(Resource.Id.textview_action);
            TextView textview_left = popup.FindViewById<TextView>(Resource.Id.textview_action_cancel);
            textview_title.Text = title;
            textview_description.TextFormatted = Utility.GetFormatted(description);
            textivew_right.Text = confirm;
            textview_left.Text = cancel;
            // Handlers from an earlier call are detached before the new ones are attached.
            Utility.Rebind(textivew_right, ref lastconfirm, click_confirm);
            TextViewCompat.SetTextAppearance(textview_title, Resource.Style.TextView);
            TextViewCompat.SetTextAppearance(textview_description, Resource.Style.TextView);
            TextViewCompat.SetTextAppearance(textivew_right, Resource.Style.TextView);
            TextViewCompat.SetTextAppearance(textview_left, Resource.Style.TextView);
            textview_title.SetTextColor(Color.ParseColor(ColorHelper.Color_Purple));
            textview_description.SetTextColor(Color.ParseColor("#333333"));
            Utility.Rebind(textview_left, ref lastcancel, click_cancel);
            builder.SetContentView(popup);
            // Not cancelable, so back and outside taps do not close it; closing goes through the
            // action handlers or dismissdialogue.
            builder.SetCancelable(false);
            // 95% of the screen width, e.g. 1026 pixels on a 1080-pixel screen, with height
            // following the content.
            int width = (int)(context.Resources.DisplayMetrics.WidthPixels * 0.95);
            int height = ActionBar.LayoutParams.WrapContent;
            builder.Window.SetLayout(width, height);
            builder.Window.Attributes.WindowAnimations = Resource.Style.DialogAnimation;
            builder.Show();
        }

        public void dismissdialogue()
        {
            builder.Dismiss();
        }
    }
}
