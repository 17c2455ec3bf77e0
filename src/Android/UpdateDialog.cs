/*
 * Shows a dialog with an optional icon, a title, a description and one action text that runs a
 * caller-supplied handler. Each create method inflates a new layout and makes a new Dialog,
 * replacing the fields, so DismissDialogue closes only the most recent one. One of the create
 * methods must run before DismissDialogue, because builder stays null until then.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;

namespace Shared.Sydero.Android
{
    public class UpdateDialog
    {
        private Activity context;

        private Dialog builder;
        private View popup;

        public UpdateDialog(Activity context)
        {
            this.context = context;
        }

        /// <summary>
        /// An icon of 0 hides the icon view; any other value is used as a drawable resource id.
        /// This dialog fills the width, wraps its height and can be cancelled.
        /// </summary>
        public void Createdialogue(int icon, String title, String desc, String actiontext, EventHandler click)
        {
            popup = context.LayoutInflater.Inflate(Resource.Layout.dialog_update, null);
            builder = new Dialog(context, Resource.Style.DialogTheme);

            TextView mTitleText = popup.FindViewById<TextView>(Resource.Id.title_text);
            TextView mActionText = popup.FindViewById<TextView>(Resource.Id.wifibypassText);
            TextView mDescText = popup.FindViewById<TextView>(Resource.Id.desc_text);
            ImageView mIcon = popup.FindViewById<ImageView>(Resource.Id.icon);
            mTitleText.Text = title;
            mDescText.Text = desc;
            if (icon == 0)
            {
                mIcon.Visibility = ViewStates.Gone;
            }
            else
            {
                mIcon.SetImageResource(icon);
            }
            mActionText.Text = actiontext;
            // Nothing here dismisses the dialog on this tap; the handler must call DismissDialogue
            // if the dialog should close.
            mActionText.Click += click;


            builder.SetContentView(popup);
            builder.SetCancelable(true);
            int width = ViewGroup.LayoutParams.FillParent;
            int height = ViewGroup.LayoutParams.WrapContent;
            builder.Window.SetLayout(width, height);
            builder.Window.Attributes.WindowAnimations = Resource.Style.DialogInfoAnimation;

             
            builder.Show();
        }

        /// <summary>
        /// Like Createdialogue, but with a different theme, no explicit window size (the theme
        /// decides it) and no cancelling by back press or outside touch, so the action handler is
        /// the way out.
        /// </summary>
        public void CreatedialogueFull(int icon,String title, String desc, String actiontext, EventHandler click)
        {
            popup = context.LayoutInflater.Inflate(Resource.Layout.dialog_update, null);
            builder = new Dialog(context, Resource.Style.DialogDisplayTheme);

            TextView mTitleText = popup.FindViewById<TextView>(Resource.Id.title_text);
            TextView mActionText = popup.FindViewById<TextView>(Resource.Id.wifibypassText);
            TextView mDescText = popup.FindViewById<TextView>(Resource.Id.desc_text);
            ImageView mIcon = popup.FindViewById<ImageView>(Resource.Id.icon);
            mTitleText.Text = title;
            mDescText.Text = desc;
            mActionText.Text = actiontext;
            mActionText.Click += click;
            if (icon == 0)
            {
                mIcon.Visibility = ViewStates.Gone;
            }
            else
            {
                mIcon.SetImageResource(icon);
            }
            builder.SetContentView(popup);
            // Without cancelling, the user can leave only through the action, so that handler
            // needs to close the dialog or move on.
            builder.SetCancelable(false);
            builder.Window.Attributes.WindowAnimations = Resource.Style.DialogInfoAnimation;
            
            builder.Show();
        }

        public void DismissDialogue()
        {
            builder.Dismiss();
        }
    }
}
