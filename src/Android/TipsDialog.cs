/*
 * Shows notification content in one of five dialog styles. Createdialogue uses a stock
 * AlertDialog, while Createdialogue1 to Createdialogue4 inflate a layout into a themed Dialog,
 * fill it from the item, size its window against the screen and show it. Createdialogue3 and
 * Createdialogue4 read item.link as a comma-separated list: the first entry is the content URL,
 * and an optional second entry is an action link that GetText labels and ClickAct2 carries out.
 * The builder field is replaced on each custom dialog, so DismissDialogue closes only the most
 * recent one and needs one of Createdialogue1 to Createdialogue4 to have run first.
 */
using System;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Views;
using System.Linq;
using Android.Content;
using Android.Widget;
using Android.App;
using Android.Graphics;
using Android.Net;
using Android.Provider;
using Android.OS;
using Android.Support.V4.View;
using Android.Webkit;
using Com.Nostra13.Universalimageloader.Core;

namespace Shared.Sydero.Android
{
    public class TipsDialog
    {
        /// <summary>
        /// Activity used to inflate layouts, read display metrics, start activities and open the
        /// drawer.
        /// </summary>
        MainActivity context = null;
        /// <summary>
        /// Most recent custom dialog, overwritten by each of Createdialogue1 to Createdialogue4;
        /// Createdialogue never sets it.
        /// </summary>
        Dialog builder = null;
        View popup = null;
        ImageView logo = null;
                
        public TipsDialog(MainActivity context)
        {
            this.context = context;
        }

        //Style 1: Basic Dialogue
        public void Createdialogue(NotificationContent item)
        {
            var exitDialog = new global::Android.Support.V7.App.AlertDialog.Builder(context);
            exitDialog.SetTitle(item.title);
            exitDialog.SetMessage((item.message));
            // The handler is empty because an AlertDialog closes itself when a button is clicked.
            exitDialog.SetPositiveButton(LanguageConstants.Action_Close, delegate (object o, DialogClickEventArgs s) { });
            exitDialog.Show();
        }

        //Style 2: Dialogue with title, message and close button, no images
        public void Createdialogue1(NotificationContent item)
        {
            popup = context.LayoutInflater.Inflate(Resource.Layout.PostDialog1, null);
            builder = new Dialog(context, Resource.Style.DialogTheme1);
            var title = popup.FindViewById<TextView>(Resource.Id.alertTitle);
            var close = popup.FindViewById<TextView>(Resource.Id.buttonClose);
            var message = popup.FindViewById<TextView>(Resource.Id.alertMessage);
            title.Text = item.title;
            message.Text = item.message;
            close.Text = LanguageConstants.Action_Close;
            close.Click += (o, s) => DismissDialogue();
            builder.SetContentView(popup);
            builder.SetCancelable(true);
            // The width is 95% of the screen, so a 1080 px wide screen gives 1026 px; the height
            // wraps the content.
            int width = (int)(context.Resources.DisplayMetrics.WidthPixels * 0.95);
            int height = ViewGroup.LayoutParams.WrapContent;
            builder.Window.SetLayout(width, height);
            builder.Window.Attributes.WindowAnimations = Resource.Style.DialogAnimation;
            builder.Show();
        }

        //Style 3: Dialogue with title and image
        public void Createdialogue2(NotificationContent item, Bitmap image)
        {
            popup = context.LayoutInflater.Inflate(Resource.Layout.PostDialog2, null);
            builder = new Dialog(context, Resource.Style.DialogTheme1);
            var title = popup.FindViewById<TextView>(Resource.Id.alertTitle);
            logo = popup.FindViewById<ImageView>(Resource.Id.alertImage);
            title.Text = item.title;

            try
            {
                // A supplied bitmap is used directly; otherwise the image loader fetches
                // item.link, or item.url if link is empty, with options built from the logo
                // drawable.
                if (image != null)
                {
                    logo.SetImageBitmap(image);
                }
                else
                {
                    var imgloader = ImageLoader.Instance;
                    imgloader.HandleSlowNetwork(true);
                    if (!string.IsNullOrEmpty(item.link))
                    {
                        imgloader.DisplayImage(item.link, logo, Utility.ImageLoaderOptions(Resource.Drawable.logo));
                    }
                    else if (!string.IsNullOrEmpty(item.url)) //Without Large Image URL
                    {
                        imgloader.DisplayImage(item.url, logo, Utility.ImageLoaderOptions(Resource.Drawable.logo));
                    }
                    else
                    {
                        DismissDialogue();
                    }
                }
            }
            catch(Exception ex)
            {
                // A failure while setting the image only raises a short toast; the dialog is still
                // laid out and shown below.
                Toast.MakeText(context, ex.Message, ToastLength.Short).Show();
            }
            builder.SetContentView(popup);
            builder.SetCancelable(true);
            int width = (int)(context.Resources.DisplayMetrics.WidthPixels * 0.9);
            // The height is the width plus 50 dp; on a 1080 px screen at density 3.0 that is 972 +
            // 150 = 1122 px.
            int height = width + (int)global::Android.Util.TypedValue.ApplyDimension(global::Android.Util.ComplexUnitType.Dip, 50, context.Resources.DisplayMetrics);
            builder.Window.SetLayout(width, height);
            builder.Window.Attributes.WindowAnimations = Resource.Style.DialogAnimation;
            builder.Show();
        }

        /// <summary>
        /// Builds the action button label. '#' keywords are matched after ToLower, so "#Menu" gives
        /// "Open Menu", and links starting "http" give "Open Link". Empty links, unknown '#'
        /// keywords and any other text fall through to the literal "Close", whereas "#close" uses
        /// the localized constant.
        /// </summary>
        string GetText(string link)
        {
            if (!string.IsNullOrEmpty(link))
            {
                if (link.StartsWith("#"))
                {
                    switch (link.ToLower())
                    {
                        case "#compose":
                            return "Send Mail";
                        case "#inbox":
                            return "View Inbox";
                        case "#menu":
                            return "Open Menu";
                        case "#close":
                            return LanguageConstants.Action_Close;
                    }
                }
                else if (link.StartsWith("http"))
                {
                    return "Open Link";
                }
            }
            return "Close";
        }

        /// <summary>
        /// Carries out the action that GetText labelled. Every non-empty link except an unknown '#'
        /// keyword first dismisses the current dialog. An unknown keyword does nothing, and an
        /// empty link also leaves the dialog open.
        /// </summary>
        void ClickAct2(string link)
        {
            if (!string.IsNullOrEmpty(link))
            {
                if (link.StartsWith("#"))
                {
                    switch (link.ToLower())
                    {
                        case "#compose":
                            DismissDialogue();
                            Intent composeIntent = new Intent(context, typeof(SendMail));
                            context.StartActivity(composeIntent);

                            break;
                        case "#inbox":
                            // "#inbox" only dismisses the dialog; it starts no other screen.
                            DismissDialogue();

                            break;
                        case "#menu":
                            DismissDialogue();
                            context.OpenDrawer();
                            break;
                        case "#close":
                            DismissDialogue();
                            break;
                    }
                }
                else if (link.StartsWith("http"))
                {
                    DismissDialogue();
                    // This covers any link starting "http", including https, after the dialog is
                    // closed.
                    Utility.OpenUrl(context, link, false);
                }
                else
                {
                    DismissDialogue();
                }
            }
        }

        //Style 4: Dialogue with WebView
        public void Createdialogue3(NotificationContent item)
        {
            popup = context.LayoutInflater.Inflate(Resource.Layout.PostDialog3, null);
            builder = new Dialog(context, Resource.Style.DialogTheme1);
            var title = popup.FindViewById<TextView>(Resource.Id.alertTitle);
            var close = popup.FindViewById<TextView>(Resource.Id.buttonClose);
            var closelink = popup.FindViewById<TextView>(Resource.Id.buttonLink);
            var web = popup.FindViewById<WebView>(Resource.Id.webOne);

            title.Text = item.title;
            close.Text = LanguageConstants.Action_Close;
            close.Click += (o, s) =>
            {
                DismissDialogue();
            };
            var urlList = item.link.Split(',').ToList();
            if (urlList != null && urlList.Count > 0)
            {
                // Setting a WebViewClient keeps link navigation inside this WebView instead of
                // handing it to a browser.
                web.SetWebViewClient(new WebViewClient());
                web.SetWebChromeClient(new WebChromeClient());
                web.Settings.JavaScriptEnabled = true;
                web.LoadUrl(urlList[0]);
                if (urlList.Count > 1)
                {
                    var link = urlList[1];
                    // The link button is made visible only when a second entry exists.
                    closelink.Visibility = ViewStates.Visible;
                    closelink.Text = GetText(link);
                    closelink.Click += (o, s) =>
                    {
                        ClickAct2(link);
                    };
                }
                else
                {
                    // With a single entry, the link button just closes the dialog; its visibility
                    // is left as the layout defines it.
                    closelink.Text = LanguageConstants.Action_Close;
                    closelink.Click += (o, s) =>
                    {
                        DismissDialogue();
                    };
                }
            }
            builder.SetContentView(popup);
            builder.SetCancelable(true);
            int width = (int)(context.Resources.DisplayMetrics.WidthPixels * 0.9);
            // The window takes 90% of both screen dimensions, for example 972 × 1728 on a 1080 ×
            // 1920 screen, giving the page most of the screen.
            int height = (int)(context.Resources.DisplayMetrics.HeightPixels * 0.9);
            builder.Window.SetLayout(width, height);
            builder.Window.Attributes.WindowAnimations = Resource.Style.DialogAnimation;
            builder.Show();
        }

        //Style 5: Dialogue with 1 image 1 button
        public void Createdialogue4(NotificationContent item)
        {
            popup = context.LayoutInflater.Inflate(Resource.Layout.PostDialog4, null);
            builder = new Dialog(context, Resource.Style.DialogTheme1);
            var title = popup.FindViewById<TextView>(Resource.Id.alertTitle);
            var close = popup.FindViewById<TextView>(Resource.Id.buttonClose);
            var closelink = popup.FindViewById<TextView>(Resource.Id.buttonLink);
            var message = popup.FindViewById<TextView>(Resource.Id.alertMessage);
            var image = popup.FindViewById<ImageView>(Resource.Id.alertImage);
            title.Text = item.title;
            // Unlike Createdialogue1, the message goes through Utility.GetFormatted and is set as
            // formatted text.
            message.TextFormatted = Utility.GetFormatted(item.message);
            close.Click += (o, s) =>
            {
                DismissDialogue();
            };
            
            var urlList = item.link.Split(',').ToList();
            if (urlList != null && urlList.Count > 0)
            {
                var imgloader = ImageLoader.Instance;
                imgloader.HandleSlowNetwork(true);
                var strurl = urlList[0];
                // A link that starts with a comma leaves the image unloaded, but the buttons are
                // still wired below.
                if (!string.IsNullOrEmpty(strurl))
                {
                    imgloader.DisplayImage(strurl, image, Utility.ImageLoaderOptions(Resource.Drawable.logo));
                }
                if (urlList.Count > 1)
                {
                    var link = urlList[1];
                    closelink.Visibility = ViewStates.Visible;
                    closelink.Text = GetText(link);
                    closelink.Click += (o, s) =>
                    {
                        ClickAct2(link);
                    };
                }
                else
                {
                    closelink.Text = LanguageConstants.Action_Close;
                    closelink.Click += (o, s) =>
                    {
                        DismissDialogue();
                    };
                }
            }
            // The close button shows a white FontAwesome window-close glyph instead of the
            // localized text used by the other styles.
            Utility.SetTypeFaceandColor(close, Fonts.Get_FontAwesome(context), "#ffffff", FontAwesomeManager.Awesomify(FontAwesomeIcon.CloseWindow));
            builder.SetContentView(popup);
            builder.SetCancelable(true);
            int width = (int)(context.Resources.DisplayMetrics.WidthPixels * 0.95);
            int height = ViewGroup.LayoutParams.WrapContent;
            builder.Window.SetLayout(width, height);
            builder.Window.Attributes.WindowAnimations = Resource.Style.DialogAnimation;
            builder.Show();
        }

        public void DismissDialogue()
        {
            // Closes whatever dialog builder currently holds; alerts from Createdialogue are not
            // tracked here.
            builder.Dismiss();
        }
    }
}
