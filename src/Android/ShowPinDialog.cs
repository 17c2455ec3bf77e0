/*
 * Shows the current login Token in a dialog built from the CustomDialog_Edit_WebPin layout, along
 * with a tip about changing it. The view labelled with the pin-change text closes this dialog and
 * opens ChangeDialog's pin dialog. The view labelled close only dismisses it. The dialog fills the
 * screen width and wraps its content height.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Database;
using Android.Gms.Location;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using HockeyApp;
using HockeyApp.Android;
using Java.Lang;
using Java.Util;
using Newtonsoft.Json;
using Shared.Sydero.Android.Fragments;
using Shared.Sydero.Android.Utilities;
using System;
using System.IO;
using ActivityBase = Android.Support.V7.App.AppCompatActivity;
using DialogFragment = Android.Support.V4.App.DialogFragment;
using Environment = System.Environment;
using Exception = System.Exception;
using FragmentManager = Android.Support.V4.App.FragmentManager;
using StringWriter = System.IO.StringWriter;
using MimeKit;
using Console = System.Console;
using System.ServiceModel;
using System.Net.Mail;


namespace Shared.Sydero.Android
{
    /// <summary>
    /// Create with the hosting MainActivity, then call Createdialogue before DismissDialogue, which
    /// uses the builder it assigns.
    /// </summary>
    public class ShowPinDialog
    {
        MainActivity context;
        Dialog builder;
        View popup;

        public ShowPinDialog(MainActivity context)
        {
            this.context = context;
        }
        public void Createdialogue()
        {
            popup = context.LayoutInflater.Inflate(Resource.Layout.CustomDialog_Edit_WebPin, null);
            builder = new Dialog(context, Resource.Style.Custom_Dialog);

            var textview_title = popup.FindViewById<TextView>(Resource.Id.tv_titleAPP);
            var textview_close = popup.FindViewById<TextView>(Resource.Id.txtclose);
            var textview_name = popup.FindViewById<TextView>(Resource.Id.textview_name);
            var value = popup.FindViewById<TextView>(Resource.Id.textview_pin);
            var tip = popup.FindViewById<TextView>(Resource.Id.textview_pin_tip);

            textview_title.Text = LanguageConstants.UserDetail_YourPin;
            value.Text = Mail.CurrentUserLogin.Token;
            tip.Text = LanguageConstants.UserDetail_TipPinChange;
            // The txtclose view carries the pin-change label and the textview_name view carries
            // the close label, so each click handler below matches its label.
            textview_close.Text = LanguageConstants.UserDetail_YourPinChange;
            textview_name.Text = LanguageConstants.Action_Close;
            // This dialog is dismissed before the new one is built, so only one dialog is visible
            // at a time.
            textview_close.Click += delegate
            {
                DismissDialogue();
                // Passes the same activity on, so the pin-change result refreshes this activity's
                // menu.
                var d = new ChangeDialog(context);
                d.CreateDialogue_ChangePin();
            };
            textview_name.Click += delegate
            {
                DismissDialogue();
            };

            builder.SetContentView(popup);
            builder.SetCancelable(true);

            // -1 is Android's MATCH_PARENT and -2 is WRAP_CONTENT, so the dialog spans the full
            // width and takes the height of its content.
            int width = -1;
            int height = -2;

            builder.Window.SetLayout(width, height);
            builder.Window.Attributes.WindowAnimations = Resource.Style.dialog_animation;
            builder.Show();
        }
        public void DismissDialogue()
        {
            builder.Dismiss();
        }
    }
}
