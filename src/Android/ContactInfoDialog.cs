/*
 * Shows a reusable confirm dialog with an icon, a title, a contact's name and address, and cancel
 * and confirm actions. The layout and Dialog are created once in the constructor, and each
 * ShowDialog call rebinds the same views and shows the dialog again. Cancel dismisses the dialog,
 * while confirm runs only the caller's handler.
 */
using System;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Lang;

namespace Shared.Sydero.Android
{
    public class ContactInfoDialog
    {
        private Activity context;
        private Typeface tfawesome;
        private Dialog builder;
        private View popup;
        /// <summary>
        /// These hold the last handler attached to each action, passed by reference to
        /// Utility.Rebind.
        /// </summary>
        private EventHandler cancelHandler;
        private EventHandler confirmHandler;

        public ContactInfoDialog(Activity context)
        {
            this.context = context;
            tfawesome = Fonts.Get_FontAwesome(context);
            popup = context.LayoutInflater.Inflate(Resource.Layout.Popup_ContactInfo, null);
            builder = new Dialog(context, Resource.Style.NoBackgroundDialog);
        }

        /// <summary>
        /// user must be non-null because both of its fields are read. click_confirm is bound as
        /// given and does not dismiss the dialog, so the caller must call DismissDialog if it
        /// should close.
        /// </summary>
        public void ShowDialog(string icon, string title, EmailDetail user, string cancel, string confirm, EventHandler click_confirm){
            
            TextView text_title = popup.FindViewById<TextView>(Resource.Id.title);
            TextView text_icon = popup.FindViewById<TextView>(Resource.Id.icon);
            TextView text_email_name = popup.FindViewById<TextView>(Resource.Id.text_email_name);
            TextView text_email = popup.FindViewById<TextView>(Resource.Id.input_email);
            TextView text_cancel = popup.FindViewById<TextView>(Resource.Id.action_cancel);
            TextView text_confirm = popup.FindViewById<TextView>(Resource.Id.action_confirm);

            //SET UP UI
            text_title.Text = title;
            text_email_name.Text = user.Email_Name;
            text_email.Text = user.Email_Address;
            text_cancel.Text = cancel;
            text_confirm.Text = confirm;
            // The icon text is drawn in the Font Awesome typeface. A null icon falls back to the
            // user glyph.
            text_icon.Text = icon != null ? icon : FontAwesomeManager.Awesomify(FontAwesomeIcon.User);

            //STYLE UI
            text_icon.Typeface = tfawesome;

            global::Android.Support.V4.Widget.TextViewCompat.SetTextAppearance(text_title, Resource.Style.TextTitle);
            global::Android.Support.V4.Widget.TextViewCompat.SetTextAppearance(text_email_name, Resource.Style.TextSmall);
            global::Android.Support.V4.Widget.TextViewCompat.SetTextAppearance(text_email, Resource.Style.Text);
            global::Android.Support.V4.Widget.TextViewCompat.SetTextAppearance(text_cancel, Resource.Style.TextTitle);
            global::Android.Support.V4.Widget.TextViewCompat.SetTextAppearance(text_confirm, Resource.Style.TextTitle);

            text_icon.SetTextColor(Color.ParseColor("#CCCCCC"));
            text_email.SetTextColor(Color.ParseColor("#444444"));
            text_title.SetTextColor(Color.ParseColor(ColorHelper.Color_Purple));
             
            text_cancel.SetBackgroundColor(Color.ParseColor(ColorHelper.Color_Purple));
            text_confirm.SetBackgroundColor(Color.ParseColor(ColorHelper.Color_Pink));

            // The cancel and confirm handlers replace those of the previous call.
            Utility.Rebind(text_cancel, ref cancelHandler, (object ob , EventArgs se) => {
                DismissDialog();
            });

            Utility.Rebind(text_confirm, ref confirmHandler, click_confirm);

            // The same popup view is set as content on every call.
            builder.SetContentView(popup);
            builder.SetCancelable(true);
            int width = (int)(context.Resources.DisplayMetrics.WidthPixels * 0.95);
            // The width is 95% of the screen (1080 pixels gives 1026), and the height wraps the
            // content.
            int height = ViewGroup.LayoutParams.WrapContent;
            builder.Window.SetLayout(width, height);
            builder.Window.Attributes.WindowAnimations = Resource.Style.PopupAnimation;
            builder.Show();
            
        }

        public void DismissDialog()
        {
            builder.Dismiss();
        }

    }
}
