/*
 * Shows the terms page in a dialog. The constructor inflates the layout and creates the Dialog
 * once. CreateDialogue sets up a WebView that loads an HTML file bundled in the app's assets,
 * fills in the heading and close text, sizes the window and shows it. DismissDialogue closes it.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Android.Graphics.Drawables;
using System;
using Java.Interop;
using Java.Util;
using Android.Text;
using Newtonsoft.Json;
using Android.OS;

namespace Shared.Sydero.Android
{
    public class PrivacyDialog
    {
        private Activity context;
        private Typeface tfawesome;

        private Dialog builder;
        private View popup;

        public PrivacyDialog(Activity context)
        {
            this.context = context;
            tfawesome = Fonts.Get_FontAwesome(context);
            popup = context.LayoutInflater.Inflate(Resource.Layout.dialog_tc, null);
            builder = new Dialog(context, Resource.Style.DialogTheme);
        }

        public void CreateDialogue()
        {
            TextView heading = popup.FindViewById<TextView>(Resource.Id.heading);
            TextView close = popup.FindViewById<TextView>(Resource.Id.close);
            WebView webView = popup.FindViewById<WebView>(Resource.Id.webView);
            webView.Settings.JavaScriptEnabled = true;
            webView.Settings.BuiltInZoomControls = true;
            webView.Settings.CacheMode = CacheModes.Default;
            // A plain WebViewClient makes links open inside this WebView rather than handing them
            // to a browser.
            webView.SetWebViewClient(new WebViewClient());
            webView.LoadUrl("file:///android_asset/tc.html");
            heading.Text = LanguageConstants.Screen_Privacy_Title;
            close.Text = LanguageConstants.Action_Close;

            close.Click += (object sender, EventArgs e) => { DismissDialogue(); };
            builder.SetContentView(popup);
            builder.SetCancelable(true);
            // Sizes the window to 95% of the screen width and 90% of its height, for example
            // 1080x1920 gives 1026x1728.
            int width = (int)(context.Resources.DisplayMetrics.WidthPixels * 0.95);
            int height = (int)(context.Resources.DisplayMetrics.HeightPixels * 0.9);
            builder.Window.SetLayout(width, height);
            builder.Window.Attributes.WindowAnimations = Resource.Style.DialogInfoAnimation;
            builder.Show();
        }

        public void DismissDialogue()
        {
            builder.Dismiss();
        }
    }
}
