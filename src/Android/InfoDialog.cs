/*
 * Shows a titled information popup with a close icon. The constructor inflates the layout and
 * creates the Dialog once; createdialogue fills in the title, sizes the window and shows it, and
 * dismissdialogue closes the same Dialog.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Shared.Sydero.Android
{
    public class InfoDialog
    {
        private Activity context;
        private Typeface tfawesome;

        private Dialog builder;
        private View popup;

        public InfoDialog(Activity context)
        {
            this.context = context;

            tfawesome = Fonts.Get_FontAwesome(context);

            popup = context.LayoutInflater.Inflate(Resource.Layout.dialog_info, null);
            builder = new Dialog(context, Resource.Style.DialogTheme);
        }

        public void createdialogue(String title)
        {
            TextView mTitleText = popup.FindViewById<TextView>(Resource.Id.title_text);
            ImageView close_btn = popup.FindViewById<ImageView>(Resource.Id.status_btn);

            mTitleText.Text = title;

            // Applies the text style in code, overriding what the layout sets.
            TextViewCompat.SetTextAppearance(mTitleText, Resource.Style.RalewayAll);

            close_btn.Click += (sender, e) =>
            {
                dismissdialogue();
            };


            builder.SetContentView(popup);
            builder.SetCancelable(true);

            // Sets the width to 95% of the screen, for example 1080 px gives 1026; the height
            // wraps the content.
            int width = (int)(context.Resources.DisplayMetrics.WidthPixels * 0.95);
            int height = ViewGroup.LayoutParams.WrapContent;
            builder.Window.SetLayout(width, height);
            builder.Window.Attributes.WindowAnimations = Resource.Style.DialogInfoAnimation;

            builder.Show();
        }

        public void dismissdialogue()
        {
            builder.Dismiss();
        }
    }
}
