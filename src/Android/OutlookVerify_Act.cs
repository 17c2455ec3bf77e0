/*
 * Runs a three-step sign-in form that shows one step at a time: email address, then password, then
 * display name. currentpos tracks the step. The action button validates and advances, and Back
 * returns to the previous step. At the last step the keyboard is hidden and an OutlookLoginTask is
 * started with the three inputs.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Com.Nostra13.Universalimageloader.Core;
using Java.Net;
using Java.Util;
using MailKit;
using MimeKit;
using System;
using System.Collections.Generic;
using System.Linq;
using TaskStackBuilder = Android.Support.V4.App.TaskStackBuilder;

namespace Shared.Sydero.Android
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, AlwaysRetainTaskState = true, Theme = "@style/Theme.AppCompat.Light.NoActionBar.FullScreen",
        LaunchMode = LaunchMode.SingleInstance, Label = "Wondermail", WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateHidden, HardwareAccelerated = true)]
    public class OutlookVerify_Act : AppCompatActivity
    {
        private OutlookLoginTask task;
        private TextView heading_email, heading_pass, heading_name, action;
        private EditText input_email, input_pass, input_name;
        /// <summary>
        /// The current step: 0 is email, 1 is password and 2 is name. Each value shows exactly one
        /// of the three layouts.
        /// </summary>
        private int currentpos;

        LinearLayout layout_email, layout_pass, layout_name;
        public bool IsOutlookTaskRunning { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            
            // Any setup failure is toasted and reported through UpdateHockey with the screen name
            // and the user address, or "Null" when there is no current user.
            try
            {
                SetContentView(Resource.Layout.Act_OutlookVerify);

                //LOGIN
                layout_email = FindViewById<LinearLayout>(Resource.Id.layout_login_email);
                layout_name = FindViewById<LinearLayout>(Resource.Id.layout_login_name);
                layout_pass = FindViewById<LinearLayout>(Resource.Id.layout_login_pass);
                
                heading_email = FindViewById<TextView>(Resource.Id.text_login_email);
                input_email = FindViewById<EditText>(Resource.Id.input_login_email);

                heading_name = FindViewById<TextView>(Resource.Id.text_login_name);
                input_name = FindViewById<EditText>(Resource.Id.input_login_name);

                heading_pass = FindViewById<TextView>(Resource.Id.text_login_pass);
                input_pass = FindViewById<EditText>(Resource.Id.input_login_pass);

                action = FindViewById<TextView>(Resource.Id.action);

                layout_email.Visibility = ViewStates.Visible;
                layout_pass.Visibility = ViewStates.Gone;
                layout_name.Visibility = ViewStates.Gone;
                currentpos = 0;

                action.Click += Action_Click;
                // The name field is prefilled from the current user. If Mail.CurrentUser is null
                // or not an InternetAddress, the cast yields null and the exception lands in the
                // catch below.
                input_name.Text = (Mail.CurrentUser as InternetAddress).Name;
            }
            catch(System.Exception e)
            {
                Toast.MakeText(this, e.Message, ToastLength.Short).Show();
                Utility.UpdateHockey("InitError", new Dictionary<string, string>() { { "Screen", "OutlookVerify_Act" }, { "User", Mail.CurrentUser != null ?  Mail.CurrentUser.Address : "Null" }, { "Error", e.Message } }, true);
            }
        }

        private void Action_Click(object sender, EventArgs e)
        {
            switch(currentpos)
            {
                //VALIDATE EMAIL ID
                case 0:
                    if (AppConfig.OutlookDomains.Any(x => input_email.Text.Contains(x)))
                    {
                        layout_email.Visibility = ViewStates.Gone;
                        layout_pass.Visibility = ViewStates.Visible;
                        layout_name.Visibility = ViewStates.Gone;
                        currentpos = 1;
                    }
                    else
                    {
                        // The Snackbar stays for 5000 ms and lists the allowed domains separated
                        // by commas.
                        var snackbar = Snackbar.Make(layout_email, string.Format("You can add only emails from {0}", string.Join(",", AppConfig.OutlookDomains)) , 5000);
                        var sbview = snackbar.View;
                        var text_title = sbview.FindViewById<TextView>(Resource.Id.snackbar_text);
                        var text_subtitle = sbview.FindViewById<TextView>(Resource.Id.snackbar_action);

                        text_title.SetTextColor(Color.White);
                        snackbar.Show();
                    }
                    break;

                // The password is not checked here, so any input advances to the name step.
                case 1:
                    layout_email.Visibility = ViewStates.Gone;
                    layout_pass.Visibility = ViewStates.Gone;
                    layout_name.Visibility = ViewStates.Visible;
                    currentpos = 2;
                    break;

                case 2:
                    hidekeyboard();
                    login();
                    break;
            }
        }

        /// <summary>
        /// On steps 1 and 2, Back moves one step back and returns true to consume the key. On step
        /// 0 it falls through to the default handling.
        /// </summary>
        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Back)
            {
                switch (currentpos)
                {
                    case 0:
                        break;

                    case 1:
                        layout_email.Visibility = ViewStates.Visible;
                        layout_pass.Visibility = ViewStates.Gone;
                        layout_name.Visibility = ViewStates.Gone;
                        currentpos = 0;
                        return true;

                    case 2:
                        layout_email.Visibility = ViewStates.Gone;
                        layout_pass.Visibility = ViewStates.Visible;
                        layout_name.Visibility = ViewStates.Gone;
                        currentpos = 1;
                        return true;
                }
            }
            return base.OnKeyDown(keyCode, e);
        }

        public void hidekeyboard()
        {
            // The keyboard is hidden only when some view has focus.
            View view = this.CurrentFocus;
            if (view != null)
            {
                InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
                imm.HideSoftInputFromWindow(view.WindowToken, 0);
            }
        }

        /// <summary>
        /// Each submit creates and starts a new task, so pressing the action again at step 2 starts
        /// another one.
        /// </summary>
        private void login()
        {
            task = new OutlookLoginTask(this, input_name.Text, input_email.Text, input_pass.Text);
            TaskHelper.StartAsyncTaskinParallel(task, this);
        }
    }
}
