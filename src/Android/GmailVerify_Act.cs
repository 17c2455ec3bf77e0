/*
 * An activity opened through a browsable deep link that carries a verification code back into the
 * app. It takes the code from the incoming URI with GmailConfig.GetCode and runs GmailLoginTask
 * with this activity. Any error during startup shows a toast, reports the error and closes the
 * activity.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Net;
using Android.Support.V7.App;
using System.Collections.Generic;
using Android.Widget;
using Android.Views.InputMethods;


namespace Shared.Sydero.Android
{
    /// <summary>
    /// SingleInstance launch mode and the browsable filter let a browser redirect land here in a
    /// task of its own.
    /// </summary>
    [Activity(Label = "Wondermail", AlwaysRetainTaskState = true,  LaunchMode = global::Android.Content.PM.LaunchMode.SingleInstance, HardwareAccelerated = true, ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait, WindowSoftInputMode = global::Android.Views.SoftInput.StateHidden | global::Android.Views.SoftInput.AdjustResize, Theme = "@style/Theme.AppCompat.Light.NoActionBar.FullScreen")]
    [IntentFilter(new[] { Intent.ActionView}, DataScheme ="wdmail",DataHost="s.mailapp.example",Categories = new[] {Intent.CategoryDefault,Intent.CategoryBrowsable})]
    public class GmailVerify_Act : AppCompatActivity
    {
        public bool IsGmailTaskRunning { get; set; }
       
        GmailLoginTask task;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            try
            {
                // When the activity is started without data, uri is null and ToString throws. The
                // catch below handles that.
                global::Android.Net.Uri uri = Intent.Data;
                var code = GmailConfig.GetCode(uri.ToString());

                task = new GmailLoginTask(this,code);
                TaskHelper.StartAsyncTaskinParallel(task, this);
            }
            catch(Exception ex)
            {
                Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
                // The report names the screen, the current user's address (or "Null" when nobody
                // is signed in) and the error text.
                Utility.UpdateHockey("InitError", new Dictionary<string, string>() { { "Screen", "GmailVerify_Act" }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }, { "Error", ex.Message } }, true);
                // Finishing on failure keeps an empty screen from staying open.
                Finish();
            }

        }

        public void hidekeyboard()
        {
            // The keyboard is hidden only when some view has focus, because its window token is
            // needed.
            var view = this.CurrentFocus;
            if (view != null)
            {
                var imm = (InputMethodManager)GetSystemService(Activity.InputMethodService);
                imm.HideSoftInputFromWindow(view.WindowToken, 0);
            }
        }

    }
}
