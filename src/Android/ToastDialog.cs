/*
 * Shows toast-like messages in a reusable full-screen-styled Dialog built from one inflated
 * layout. Each message has an icon glyph drawn in the typeface from Fonts.Get_FontAwesome,
 * formatted title text and one or two actions on a colored background. Each show method rebinds
 * handlers through BindShow, which also counts shows. ShowDismissToast uses that count so its
 * timed dismissal is skipped once a later toast has replaced it, and DismissToast closes whichever
 * toast is current.
 */
using System;
using Android;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;

namespace Shared.Sydero.Android
{
    public class ToastDialog
    {
        Activity context;
        Typeface tfawesome;
        Dialog builder;
        View popup;
        EventHandler action_handler;
        EventHandler cancel_handler;
        /// <summary>
        /// Counts shows made through BindShow; ShowDismissToast compares against it to tell whether
        /// its toast is still the latest.
        /// </summary>
        int show_count;
        public ToastDialog(Activity context)
        {
            this.context = context;
            tfawesome = Fonts.Get_FontAwesome(context);
            popup = context.LayoutInflater.Inflate(Resource.Layout.toastdialog, null);
            builder = new Dialog(context, Resource.Style.CustomFullscreenDialog);
        }

        /// <summary>
        /// icon is text drawn in tfawesome; iconcolor and actioncolor must be strings
        /// Color.ParseColor accepts, as they are parsed for the background and action text.
        /// </summary>
        public void ShowStickyToast(string icon, string iconcolor, string title, string action, string actioncolor, EventHandler click_action)
        {
            TextView textview_icon = popup.FindViewById<TextView>(Resource.Id.textview_icon);
            TextView textview_title = popup.FindViewById<TextView>(Resource.Id.textview_title);
            TextView textview_action = popup.FindViewById<TextView>(Resource.Id.textview_action);
            TextView textview_action_cancel = popup.FindViewById<TextView>(Resource.Id.textview_action_cancel);
            LinearLayout layout_root = popup.FindViewById<LinearLayout>(Resource.Id.layout_root);
            textview_title.TextFormatted = Utility.GetFormatted(title);
            textview_icon.Typeface = tfawesome;
            textview_icon.Text = icon;
            textview_action.Text = action;
            textview_action_cancel.Text = LanguageConstants.SendMail_Toast_Action_Cancel;
            // The cancel action always dismisses the shared dialog, whatever the primary action
            // does. Handlers of earlier shows are detached from the same views.
            BindShow(textview_action, textview_action_cancel, click_action, (ob, se) => { DismissToast(); });
            TextViewCompat.SetTextAppearance(textview_title, Resource.Style.TextView);
            TextViewCompat.SetTextAppearance(textview_action, Resource.Style.TextView);
            TextViewCompat.SetTextAppearance(textview_action_cancel, Resource.Style.TextView);
            layout_root.SetBackgroundColor(Color.ParseColor(iconcolor));
            textview_action.SetTextColor(Color.ParseColor(actioncolor));
            textview_action_cancel.SetTextColor(Color.ParseColor(actioncolor));
            builder.SetContentView(popup);
            // Cancelable, so back or an outside tap also closes it without either action handler
            // running.
            builder.SetCancelable(true);
            // 95% of the screen width, e.g. 1026 pixels on a 1080-pixel screen, with height
            // following the content.
            int width = (int)(context.Resources.DisplayMetrics.WidthPixels * 0.95);
            int height = ActionBar.LayoutParams.WrapContent;
            builder.Window.SetLayout(width, height);
            builder.Window.Attributes.WindowAnimations = Resource.Style.PauseDialogAnimation;
            builder.Show();
        }

        /// <summary>
        /// Two-action variant: unlike ShowStickyToast, the cancel view gets the caller's
        /// cancel_action instead of an automatic dismiss, so the caller decides whether it closes.
        /// </summary>
        public void ShowStickyToast_Duo(string icon, string iconcolor, string title, string action_cancel, string action_confirm, string actioncolor, EventHandler cancel_action, EventHandler confirm_action)
        {
            TextView textview_icon = popup.FindViewById<TextView>(Resource.Id.textview_icon);
            TextView textview_title = popup.FindViewById<TextView>(Resource.Id.textview_title);
            TextView textview_action = popup.FindViewById<TextView>(Resource.Id.textview_action);
            TextView textview_action_cancel = popup.FindViewById<TextView>(Resource.Id.textview_action_cancel);
            LinearLayout layout_root = popup.FindViewById<LinearLayout>(Resource.Id.layout_root);
            textview_title.TextFormatted = Utility.GetFormatted(title);
            textview_icon.Typeface = tfawesome;
            textview_icon.Text = icon;
            textview_action.Text = action_confirm;
            textview_action_cancel.Text = action_cancel;
            BindShow(textview_action, textview_action_cancel, confirm_action, cancel_action);
            TextViewCompat.SetTextAppearance(textview_title, Resource.Style.TextView);
            TextViewCompat.SetTextAppearance(textview_action, Resource.Style.TextView);
            TextViewCompat.SetTextAppearance(textview_action_cancel, Resource.Style.TextView);
            layout_root.SetBackgroundColor(Color.ParseColor(iconcolor));
            textview_action.SetTextColor(Color.ParseColor(actioncolor));
            textview_action_cancel.SetTextColor(Color.ParseColor(actioncolor));
            builder.SetContentView(popup);
            builder.SetCancelable(true);
            int width = (int)(context.Resources.DisplayMetrics.WidthPixels * 0.95);
            int height = ActionBar.LayoutParams.WrapContent;
            builder.Window.SetLayout(width, height);
            builder.Window.Attributes.WindowAnimations = Resource.Style.PauseDialogAnimation;
            builder.Show();
        }

        /// <summary>
        /// time is the delay in milliseconds before the automatic dismiss.
        /// </summary>
        public void ShowDismissToast(int time, string icon, string iconcolor, string title, string action, string actioncolor, EventHandler click_action)
        {
            ShowStickyToast(icon, iconcolor, title, action, actioncolor, click_action);
            // Created on the calling thread's looper, so this must run on a thread that has one,
            // normally the UI thread, where the dismiss then also runs.
            Handler handler = new Handler();
            // The delayed dismiss only applies if no later toast was shown through the same
            // instance.
            int shown = show_count;
            handler.PostDelayed(() =>
            {
                // E.g. toast A records 1; if toast B is shown before A's delay ends, the count is
                // 2, so A's timer leaves B open.
                if (shown == show_count)
                    DismissToast();
            }, time);
        }

        private void BindShow(TextView action_view, TextView cancel_view, EventHandler on_action, EventHandler on_cancel)
        {
            // Incremented before rebinding so every show, sticky, two-action or timed, invalidates
            // pending timed dismissals of earlier ones.
            show_count++;
            Utility.Rebind(action_view, ref action_handler, on_action);
            Utility.Rebind(cancel_view, ref cancel_handler, on_cancel);
        }

        /// <summary>
        /// Dismisses the shared dialog regardless of which show method opened it.
        /// </summary>
        public void DismissToast()
        {
            builder.Dismiss();
        }
    }
}
