/*
 * Builds and shows modal dialogs for push-notification content (a web page, an image, or an image
 * with title and text) and for referral and address sharing, and routes the taps on their buttons.
 * Each Createdialogue_* method inflates a layout, stores the view and the new Dialog in the popup
 * and builder fields, wires click handlers, sizes the window against the screen and shows it.
 * Notification dialogs split the comma-separated item.link into parts whose count decides the
 * button label and action; an action tap logs an event and goes through ClickAct2, which dismisses
 * the current dialog and navigates inside MainActivity or opens a URL. Share handlers build
 * Android intents or a Facebook share dialog, and write images into a shared external folder
 * through GetRefPath when an intent needs a file stream. Because builder holds only the last
 * dialog created, DismissDialogue acts on that one, and ClickAct2 opens follow-up referral dialogs
 * on fresh instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Com.Nostra13.Universalimageloader.Core;
using MimeKit;
using Android.Support.V4.Content;
using Android.Support.V4.App;
using System.Net.Mail;
using Android.Support.Design.Widget;
using Android.Provider;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// Every method inflates views, shows dialogs or starts activities, which Android allows only
    /// on the UI thread, so callers must invoke them from there.
    /// </summary>
    public class RichDialogs
    {
        /// <summary>
        /// Activity used for inflation, resources, starting activities and in-app navigation; every
        /// method dereferences it, so it must not be null.
        /// </summary>
        MainActivity context;
        /// <summary>
        /// Dialog from the latest Createdialogue_* call on this instance; each such call replaces
        /// the reference, so DismissDialogue can only reach the newest dialog.
        /// </summary>
        Dialog builder;
        /// <summary>
        /// Root view inflated for the current dialog, replaced on each Createdialogue_* call in the
        /// same way as builder.
        /// </summary>
        View popup;

        /// <summary>
        /// Package name used both for the installation check and to aim share intents straight at
        /// that app.
        /// </summary>
        private const string package_whatsapp = "com.whatsapp";

        /// <summary>
        /// Share-target codes handed to ReferId, whose switch tests the literals 0 to 3 rather than
        /// these names, so a changed value here needs the same change there.
        /// </summary>
        private const int type_whatsapp = 0;
        private const int type_sms = 1;
        private const int type_others = 2;
        private const int type_fb = 3;

        public RichDialogs(MainActivity context)
        {
            this.context = context;
        }

        /// <summary>
        /// Picks the button label for an action link: known '#' keys get fixed text, links starting
        /// with "http" get "Open Link", and everything else falls through to "Close".
        /// </summary>
        string GetText(string link)
        {
            if (!string.IsNullOrEmpty(link))
            {
                if (link.StartsWith("#"))
                {
                    // Lower-casing makes the '#' keys case-insensitive, so "#INBOX" gives "View
                    // Inbox"; a '#' key not listed leaves the switch and returns "Close".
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
                else if(link.StartsWith("http"))
                    return "Open Link";
            }

            return "Close";
        }

        /// <summary>
        /// Performs the action behind a dialog button: '#' keys are matched case-insensitively
        /// against in-app destinations, "http" links open in a browser, and other non-empty text
        /// only closes the dialog. Null or empty input does nothing, and an unlisted '#' key also
        /// does nothing, leaving the dialog open.
        /// </summary>
        public void ClickAct2(string link)
        {
            if (!string.IsNullOrEmpty(link))
            {
                if (link.StartsWith("#"))
                {
                    // Most cases dismiss first so the dialog is gone before the new screen or
                    // activity appears; "#explore", "#outlook", "#hotmail" and "#gmail" skip the
                    // dismiss and leave it open.
                    switch (link.ToLower())
                    {
                        case "#mysms":
                            DismissDialogue();

                            // The trailing true is passed to every ReplaceTabFragment and
                            // ReplaceFragment call in this switch.
                            context.ReplaceTabFragment(HomeTabs.MySMS, null, true);
                            break;

                        case "#dashboard":
                            DismissDialogue();

                            context.ReplaceTabFragment(HomeTabs.Dashboard, null, true);
                            break;

                        case "#compose":
                            DismissDialogue();

                            // Starts SendMail with no extras, unlike the share paths below, which
                            // pass MessageType, PushSubject and PushBody.
                            var read = new Intent(context, typeof(SendMail));
                            context.StartActivity(read);
                            break;

                        case "#inbox":
                            // "#inbox" only closes the dialog and opens no screen.
                            DismissDialogue();
                            break;

                        case "#settings":
                            DismissDialogue();

                            // Settings, accounts, contacts and outbox open with an empty argument
                            // dictionary; search and sent add folder arguments.
                            context.ReplaceFragment(LanguageConstants.Label_Settings, context.GetFragment(new Fragment_Settings(), new Dictionary<string, object>
                            {
                            }), true);
                            break;

                        case "#accounts":
                            DismissDialogue();

                            context.ReplaceFragment(LanguageConstants.Label_Accounts, context.GetFragment(new Fragment_Accounts(), new Dictionary<string, object>
                            {
                            }), true);
                            break;

                        case "#contacts":
                            DismissDialogue();

                            context.ReplaceFragment(LanguageConstants.Label_Contacts, context.GetFragment(new Fragment_Contacts(), new Dictionary<string, object>
                            {
                            }), true);
                            break;

                        case "#search":
                            DismissDialogue();

                            // Search is opened scoped to the folder named "Inbox".
                            context.ReplaceFragment(LanguageConstants.Label_SearchMails, context.GetFragment(new Fragment_SearchMail(), new Dictionary<string, object>
                            {
                                { "FolderName", "Inbox" }
                            }), true);
                            break;

                        case "#sent":
                            DismissDialogue();

                            // Sent items reuse the generic folder fragment and get their title and
                            // folder name through the argument dictionary.
                            context.ReplaceFragment(LanguageConstants.Label_SentMails, context.GetFragment(new Fragment_IFolders(), new Dictionary<string, object>
                                                  {
                                                      { "Title", LanguageConstants.Label_SentMails },
                                                      { "FolderName", "Sent Items" }
                                                  }), true);
                            break;

                        case "#outbox":
                            DismissDialogue();

                            context.ReplaceFragment(LanguageConstants.Label_Outbox, context.GetFragment(new Fragment_SentLocal(), new Dictionary<string, object>
                            {
                            }), true);
                            break;

                        case "#business":
                            DismissDialogue();

                            // "#business" goes to the same Dashboard tab as "#dashboard".
                            context.ReplaceTabFragment(HomeTabs.Dashboard, null, true);
                            break;

                        case "#menu":
                            DismissDialogue();
                            // The drawer opens only after the dialog is dismissed, so it is not
                            // covered by the dialog.
                            context.OpenDrawer();
                            break;

                        case "#refer":
                            DismissDialogue();

                            // A fresh instance holds the new dialog so this instance's builder,
                            // already dismissed, is not overwritten; ClickAct2 passes an empty
                            // action text.
                            RichDialogs rich1 = new RichDialogs(context);
                            rich1.Createdialogue_Refer("");
                            break;

                        case "#shareid":
                            DismissDialogue();

                            RichDialogs rich2 = new RichDialogs(context);
                            // The address-sharing dialog also gets its own instance and fields.
                            rich2.Createdialogue_ReferID();
                            break;

                        case "#close":
                            DismissDialogue();
                            break;

                        case "#explore":
                            // No dismiss here, so the current dialog stays showing.
                            Utility.Explore(context);
                            break;

                        case "#outlook":
                        case "#hotmail":
                            // Outlook and Hotmail keys share one handler; like "#gmail" it leaves
                            // the dialog open.
                            Fragment_Accounts.AddOutlook(context);
                            break;

                        case "#gmail":
                            Fragment_Accounts.AddGmail(context);
                            break;
                    }
                }
                else if (link.StartsWith("http"))
                {
                    // Any link starting with "http" closes the dialog and hands the full link to
                    // Utility.OpenUrl.
                    DismissDialogue();
                    Utility.OpenUrl(context, link);
                }
                else
                {
                    // Non-empty text that is neither '#' nor "http", such as "mailto:x", only
                    // closes the dialog.
                    DismissDialogue();
                }
            }
        }        

        #region Dialogs        
        /// <summary>
        /// Shows a web page from item.link in a WebView covering 90% of the screen, with a button
        /// whose label and action come from the further parts of the link.
        /// </summary>
        public void Createdialogue_Link(NotificationContent item)
        {
            // Inflating with a null root leaves the layout's own root parameters unapplied; the
            // dialog window size set below decides the final size.
            popup = context.LayoutInflater.Inflate(Resource.Layout.popup_web, null);
            builder = new Dialog(context, Resource.Style.DialogSlideAnim);

            var action_close = popup.FindViewById<FloatingActionButton>(Resource.Id.action_close);
            var diag_btn_tv = popup.FindViewById<TextView>(Resource.Id.diag_btn_tv);
            var browser1 = popup.FindViewById<WebView>(Resource.Id.browser1);
            diag_btn_tv.Text = LanguageConstants.Action_Close;

            // The floating close button always dismisses, whatever the link parts are.
            action_close.Click += delegate
            {
                DismissDialogue();
            };

            // Empty parts are dropped before counting, so "u,,Go" gives two parts and "Go" is
            // treated as the action link, not as the label.
            var uriParams = item.link.Split(',').Where(x => !string.IsNullOrEmpty(x)).ToList(); //0 - Web url, 1 - Action url, 2 - Action text
            if (uriParams != null && uriParams.Count > 0)
            {
                // A plain WebViewClient keeps link navigation inside this WebView; the
                // WebChromeClient handles browser callbacks such as JavaScript alerts.
                browser1.SetWebViewClient(new WebViewClient());
                browser1.SetWebChromeClient(new WebChromeClient());
                browser1.Settings.JavaScriptEnabled = true;
                browser1.LoadUrl(uriParams[0]);

                // Logs a "PushView" event with the notification type, page URL and the current
                // user's address, or the text "Null" when no user is signed in.
                Utility.UpdateHockey("PushView", new Dictionary<string, string> { { "Type", item.type }, { "Url", uriParams[0] }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" } }, true);

                // Counts above three match no case, so the button keeps the Close text set earlier
                // and gets no click handler.
                switch (uriParams.Count)
                {
                    case 1:
                        // With only a page URL the button is a second way to close.
                        diag_btn_tv.Text = LanguageConstants.Action_Close;
                        diag_btn_tv.Click += delegate
                        {
                            DismissDialogue();
                        };
                        break;

                    case 2:
                        // The link is copied into a local so the click delegate captures this
                        // value rather than looking into the list later.
                        var link = uriParams[1];

                        diag_btn_tv.Visibility = ViewStates.Visible;
                        diag_btn_tv.Text = GetText(link);

                        diag_btn_tv.Click += delegate
                        {
                            // The click is logged before routing, so it is recorded even when
                            // ClickAct2 does nothing for an unlisted key.
                            Utility.UpdateHockey("PushActionClick", new Dictionary<string, string> { { "Type", item.type }, { "Url", link }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" } }, true);
                            ClickAct2(link);
                        };
                        break;

                    case 3:
                        var href = uriParams[1];
                        var action = uriParams[2];

                        diag_btn_tv.Visibility = ViewStates.Visible;
                        // Explicit label text from the third part wins; GetText is only a
                        // fallback.
                        diag_btn_tv.Text = !string.IsNullOrEmpty(action) ? action : GetText(href);

                        diag_btn_tv.Click += delegate
                        {
                            Utility.UpdateHockey("PushActionClick", new Dictionary<string, string> { { "Type", item.type }, { "Url", href }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" } }, true);
                            ClickAct2(href);
                        };
                        break;
                }
            }

            builder.SetContentView(popup);
            // Cancelable lets the back key close the dialog without any button.
            builder.SetCancelable(true);
            // Window is 90% of the screen in each direction, e.g. 1080x1920 pixels gives 972x1728.
            var width = (int)(context.Resources.DisplayMetrics.WidthPixels * 0.90);
            var height = (int)(context.Resources.DisplayMetrics.HeightPixels * 0.90);
            builder.Window.SetLayout(width, height);
            // Window animation style is set on the window attributes just before Show.
            builder.Window.Attributes.WindowAnimations = Resource.Style.DialogAnimation;
            builder.Show();
        }
        
        /// <summary>
        /// Shows a remote image from item.link in a dialog 90% of the screen wide, with the same
        /// button rules as Createdialogue_Link.
        /// </summary>
        public void Createdialogue_Img(NotificationContent item)
        {
            popup = context.LayoutInflater.Inflate(Resource.Layout.popup_img, null);
            builder = new Dialog(context, Resource.Style.DialogSlideAnim);

            var action_close = popup.FindViewById<FloatingActionButton>(Resource.Id.action_close);
            var diag_btn_tv = popup.FindViewById<TextView>(Resource.Id.diag_btn_tv);            
            var imgUser = popup.FindViewById<ImageView>(Resource.Id.imgUser);
            diag_btn_tv.Text = LanguageConstants.Action_Close;

            action_close.Click += delegate
            {
                DismissDialogue();
            };

            var uriParams = item.link.Split(',').Where(x => !string.IsNullOrEmpty(x)).ToList(); //0 - Image url, 1 - Action url, 2 - Action text
            if (uriParams != null && uriParams.Count > 0)
            {
                // ImageLoader is a shared singleton; HandleSlowNetwork(true) is applied to it
                // before loading.
                var imageloader = ImageLoader.Instance;
                imageloader.HandleSlowNetwork(true);

                var imgurl = uriParams[0];
                if (!string.IsNullOrEmpty(imgurl))
                {
                    // DisplayImage loads asynchronously into imgUser, using the options built
                    // around the ic_face_white drawable.
                    imageloader.DisplayImage(imgurl, imgUser, Utility.ImageLoaderOptions(Resource.Drawable.ic_face_white));
                    Utility.UpdateHockey("PushView", new Dictionary<string, string> { { "Type", item.type }, { "Url", imgurl }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" } }, true);
                }

                // Same part-count rules as Createdialogue_Link: one part closes, two use GetText,
                // three use the given label, more leave the button unwired.
                switch (uriParams.Count)
                {
                    case 1:
                        diag_btn_tv.Text = LanguageConstants.Action_Close;
                        diag_btn_tv.Click += delegate
                        {
                            DismissDialogue();
                        };
                        break;

                    case 2:
                        var link = uriParams[1];

                        diag_btn_tv.Visibility = ViewStates.Visible;
                        diag_btn_tv.Text = GetText(link);

                        diag_btn_tv.Click += delegate
                        {
                            Utility.UpdateHockey("PushActionClick", new Dictionary<string, string> { { "Type", item.type }, { "Url", link }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" } }, true);
                            ClickAct2(link);
                        };
                        break;

                    case 3:
                        var href = uriParams[1];
                        var action = uriParams[2];

                        diag_btn_tv.Visibility = ViewStates.Visible;
                        diag_btn_tv.Text = !string.IsNullOrEmpty(action) ? action : GetText(href);

                        diag_btn_tv.Click += delegate
                        {
                            Utility.UpdateHockey("PushActionClick", new Dictionary<string, string> { { "Type", item.type }, { "Url", href }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" } }, true);
                            ClickAct2(href);
                        };
                        break;
                }
            }

            builder.SetContentView(popup);
            builder.SetCancelable(true);
            var width = (int)(context.Resources.DisplayMetrics.WidthPixels * 0.90);

            var max_height = (int)(context.Resources.DisplayMetrics.HeightPixels * 0.90);
            // WrapContent is the platform constant -2, so for any positive screen height the
            // comparison picks it and the dialog height follows its content.
            var wrap_height = LinearLayout.LayoutParams.WrapContent;
            var height = max_height > wrap_height ? wrap_height : max_height;
            builder.Window.SetLayout(width, height);
            builder.Window.Attributes.WindowAnimations = Resource.Style.DialogAnimation;
            builder.Show();
        }

        /// <summary>
        /// Shows a notification with title, message and image, and with four link parts also offers
        /// sharing the content by mail or WhatsApp.
        /// </summary>
        public void Createdialogue_TImg(NotificationContent item)
        {
            popup = context.LayoutInflater.Inflate(Resource.Layout.popup_timg, null);
            builder = new Dialog(context, Resource.Style.DialogSlideAnim);

            var lbl_title = popup.FindViewById<TextView>(Resource.Id.lbl_title);
            var lbl_msg = popup.FindViewById<TextView>(Resource.Id.lbl_msg);
            var action_close = popup.FindViewById<FloatingActionButton>(Resource.Id.action_close);
            var diag_btn_tv = popup.FindViewById<TextView>(Resource.Id.diag_btn_tv);
            var imgUser = popup.FindViewById<ImageView>(Resource.Id.imgUser);
            var diag_wdmail_tv = popup.FindViewById<TextView>(Resource.Id.diag_wdmail_tv);
            var diag_whatsapp_tv = popup.FindViewById<TextView>(Resource.Id.diag_whatsapp_tv);
            var ll_social = popup.FindViewById<LinearLayout>(Resource.Id.ll_social);
            var view_dv = popup.FindViewById<View>(Resource.Id.view_dv);
            var view_wa = popup.FindViewById<View>(Resource.Id.view_wa);

            // Title and message come straight from the notification; only the image and the button
            // use item.link.
            lbl_title.Text = item.title;
            lbl_msg.Text = item.message;
            diag_btn_tv.Text = LanguageConstants.Action_Close;
            diag_wdmail_tv.Text = LanguageConstants.Share_Wdmail;
            diag_whatsapp_tv.Text = LanguageConstants.Share_Whatsapp;          

            action_close.Click += delegate
            {
                DismissDialogue();
            };

            var uriParams = item.link.Split(',').Where(x => !string.IsNullOrEmpty(x)).ToList(); //0 - Image url, 1 - Action url, 2 - Action text
            if (uriParams != null && uriParams.Count > 0)
            {
                var imageloader = ImageLoader.Instance;
                imageloader.HandleSlowNetwork(true);

                var imgurl = uriParams[0];
                if (!string.IsNullOrEmpty(imgurl))
                {
                    imageloader.DisplayImage(imgurl, imgUser, Utility.ImageLoaderOptions(Resource.Drawable.ic_face_white));                    
                }

                // Unlike Createdialogue_Img, the view event is logged here whatever the image URL
                // holds.
                Utility.UpdateHockey("PushView", new Dictionary<string, string> { { "Type", item.type }, { "Url", imgurl }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" } }, true);

                switch (uriParams.Count)
                {
                    case 1:
                        diag_btn_tv.Visibility = ViewStates.Visible;
                        diag_btn_tv.Text = LanguageConstants.Action_Close;
                        diag_btn_tv.Click += delegate
                        {
                            DismissDialogue();
                        };
                        // With one to three parts the sharing row is hidden; only case 4 can show
                        // it.
                        ll_social.Visibility = ViewStates.Gone;
                        break;

                    case 2:
                        var link = uriParams[1];

                        diag_btn_tv.Visibility = ViewStates.Visible;
                        ll_social.Visibility = ViewStates.Gone;
                        diag_btn_tv.Text = GetText(link);

                        diag_btn_tv.Click += delegate
                        {
                            Utility.UpdateHockey("PushActionClick", new Dictionary<string, string> { { "Type", item.type }, { "Url", link }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" } }, true);
                            ClickAct2(link);
                        };
                        break;

                    case 3:
                        var href = uriParams[1];
                        var action = uriParams[2];

                        ll_social.Visibility = ViewStates.Gone;
                        diag_btn_tv.Visibility = ViewStates.Visible;
                        diag_btn_tv.Text = !string.IsNullOrEmpty(action) ? action : GetText(href);

                        diag_btn_tv.Click += delegate
                        {
                            Utility.UpdateHockey("PushActionClick", new Dictionary<string, string> { { "Type", item.type }, { "Url", href }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" } }, true);
                            ClickAct2(href);
                        };
                        break;

                    // Four parts are image URL, action link, button label and a show-sharing flag;
                    // an empty flag part would be dropped by the split, making the count three.
                    case 4:
                        var url = uriParams[1];
                        var diagbtntxt = uriParams[2];
                        // bool.Parse accepts "true" or "false" in any letter case; other text
                        // throws FormatException, which this method does not catch.
                        var showSocial = !string.IsNullOrEmpty(uriParams[3]) ? bool.Parse(uriParams[3]) : true;

                        ll_social.Visibility = showSocial ? ViewStates.Visible : ViewStates.Gone;
                        diag_btn_tv.Visibility = ViewStates.Visible;                        
                        diag_btn_tv.Text = !string.IsNullOrEmpty(diagbtntxt) ? diagbtntxt : GetText(url);
                        // The WhatsApp option needs both the flag and an installed app; the mail
                        // option follows only the row's visibility.
                        view_wa.Visibility = showSocial && appInstalledOrNot(package_whatsapp) ? ViewStates.Visible : ViewStates.Gone;

                        view_dv.Click += delegate
                        {
                            // Shares the notification title, message and image URL as a mail body.
                            ShareWdmail(item.title, item.message, imgurl);
                        };

                        view_wa.Click += delegate
                        {
                            // Sends the notification with a locally saved copy of the image.
                            OpenWhatsapp(item.title, item.message, imgurl);
                        };

                        diag_btn_tv.Click += delegate
                        {
                            Utility.UpdateHockey("PushActionClick", new Dictionary<string, string> { { "Type", item.type }, { "Url", url }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" } }, true);
                            // The action link is routed the same way as in the shorter cases.
                            ClickAct2(url);
                        };
                        break;
                }
            }

            builder.SetContentView(popup);
            builder.SetCancelable(true);
            var width = (int)(context.Resources.DisplayMetrics.WidthPixels * 0.90);
            var max_height = (int)(context.Resources.DisplayMetrics.HeightPixels * 0.90);
            var wrap_height = LinearLayout.LayoutParams.WrapContent;
            var height = max_height > wrap_height ? wrap_height : max_height;
            builder.Window.SetLayout(width, height);
            builder.Window.Attributes.WindowAnimations = Resource.Style.DialogAnimation;
            builder.Show();
        }

        /// <summary>
        /// Returns the remote image used in mailed invitations; 0 picks the first of each pair in
        /// these four helpers, any other value the second, so they must stay in step.
        /// </summary>
        public string GetImageReferUrl()
        {
            return LanguageConstants.Dialogue_Refer_Icon == 0 ? "https://www.mailapp.example/images/share_invite_eng.png" : "https://www.mailapp.example/images/share_invite_hi.png";
        }

        public string GetImageReferName()
        {
            // File name under which the share image is saved for WhatsApp; it must match the asset
            // chosen by the other helpers.
            return LanguageConstants.Dialogue_Refer_Icon == 0 ? "share_invite_eng.png" : "share_invite_hi.png";
        }

        public int GetImageReferDrawableDisp()
        {
            // Drawable shown inside the referral dialog.
            return LanguageConstants.Dialogue_Refer_Icon == 0 ? Resource.Drawable.invite_english : Resource.Drawable.invite_hindi;
        }

        public int GetImageReferDrawableShare()
        {
            // Drawable decoded and shared as an image file; it differs from the one shown in the
            // dialog.
            return LanguageConstants.Dialogue_Refer_Icon == 0 ? Resource.Drawable.invite_english_p : Resource.Drawable.invite_hindi_p;
        }

        /// <summary>
        /// Shows the referral dialog with the invite image and share options for mail, WhatsApp and
        /// a system chooser; actiontext becomes the button text.
        /// </summary>
        public void Createdialogue_Refer(string actiontext)
        {
            popup = context.LayoutInflater.Inflate(Resource.Layout.popup_refer, null);
            builder = new Dialog(context, Resource.Style.DialogSlideAnim);

            var lbl_title = popup.FindViewById<TextView>(Resource.Id.lbl_title);
            var lbl_msg = popup.FindViewById<TextView>(Resource.Id.lbl_msg);
            var action_close = popup.FindViewById<FloatingActionButton>(Resource.Id.action_close);
            var diag_btn_tv = popup.FindViewById<TextView>(Resource.Id.diag_btn_tv);
            var imgUser = popup.FindViewById<ImageView>(Resource.Id.imgUser);
            var diag_wdmail_tv = popup.FindViewById<TextView>(Resource.Id.diag_wdmail_tv);
            var diag_whatsapp_tv = popup.FindViewById<TextView>(Resource.Id.diag_whatsapp_tv);
            var diag_fb_tv = popup.FindViewById<TextView>(Resource.Id.diag_fb_tv);
            var diag_others_tv = popup.FindViewById<TextView>(Resource.Id.diag_others_tv);
            var ll_social = popup.FindViewById<LinearLayout>(Resource.Id.ll_social);
            var view_dv = popup.FindViewById<View>(Resource.Id.view_dv);
            var view_wa = popup.FindViewById<View>(Resource.Id.view_wa);
            var view_fb = popup.FindViewById<View>(Resource.Id.view_fb);
            var view_others = popup.FindViewById<View>(Resource.Id.view_others);
            
            // A Gone view takes no space and gets no touches, so the Facebook handler wired below
            // only runs if this visibility changes.
            view_fb.Visibility = ViewStates.Gone;
            // WhatsApp is offered only when its package is installed.
            view_wa.Visibility = appInstalledOrNot(package_whatsapp) ? ViewStates.Visible : ViewStates.Gone;
            lbl_title.Text = LanguageConstants.Dialogue_Refer_Title;
            diag_btn_tv.Text = LanguageConstants.Action_Close;
            diag_wdmail_tv.Text = LanguageConstants.Refer_Wdmail;
            diag_whatsapp_tv.Text = LanguageConstants.Refer_Whatsapp;
            diag_fb_tv.Text = LanguageConstants.Refer_Fb;
            diag_others_tv.Text = LanguageConstants.Refer_Others;

            // The display drawable is shown now; the share drawable is captured for the WhatsApp
            // and Facebook handlers.
            var drawable_disp = GetImageReferDrawableDisp();
            var drawable_share = GetImageReferDrawableShare();
            imgUser.SetImageResource(drawable_disp);            

            action_close.Click += delegate
            {
                DismissDialogue();
            };
            
            // Replaces the Close label set above with the caller's text; no click handler is
            // attached to this button here.
            diag_btn_tv.Text = actiontext;

            // Logs a "ReferView" event each time the dialog opens.
            Utility.UpdateHockey("ReferView", new Dictionary<string, string> { { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" } }, true);

            string ref_title = LanguageConstants.Dialogue_Refer_Share_Title;
            string ref_desc = LanguageConstants.Dialogue_Refer_Share_Desc;
            // Link appended to every invitation message below.
            string downloadurl = "https://link.example/mailapp";
            string ref_imgurl = GetImageReferUrl();
            string ref_imgname = GetImageReferName();

            view_dv.Click += delegate
                {
                    // Mail gets the remote image URL, not a local file, because the body is HTML
                    // that references it.
                    ReferToWdmail(ref_imgurl, ref_title, ref_desc, downloadurl);
                };

            view_wa.Click += delegate
                {
                    // WhatsApp gets the drawable and file name so the image can be written to a
                    // file and attached.
                    ReferToWhatsapp(drawable_share, ref_imgname, ref_title, ref_desc, downloadurl);
                };

            view_fb.Click += delegate
                {
                    ReferToFacebook(drawable_share, ref_desc, ref_imgurl, downloadurl);
                };

            view_others.Click += delegate
            {
                // The chooser path sends text only.
                ReferToOthers(drawable_share, ref_imgname, ref_title, ref_desc, downloadurl);
            };

            builder.SetContentView(popup);
            builder.SetCancelable(true);
            // Full width minus 10%, height from content.
            var width = (int)(context.Resources.DisplayMetrics.WidthPixels * 0.90);
            var wrap_height = LinearLayout.LayoutParams.WrapContent;
            builder.Window.SetLayout(width, wrap_height);
            builder.Window.Attributes.WindowAnimations = Resource.Style.DialogAnimation;
            builder.Show();
        }

        /// <summary>
        /// Opens the Facebook share dialog with the given drawable as a photo, caption as its
        /// caption and url as the content link; failures show the exception message in a toast.
        /// </summary>
        public void ReferToFacebook(int drawable, string caption, string url, string appurl)
        {
            try
            {
                Utility.UpdateHockey("ReferClick", new Dictionary<string, string> { { "Type", "Facebook" }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" } }, true);

                // The drawable is decoded to a bitmap because the photo is built from a Bitmap,
                // not a resource id.
                var photo = new Xamarin.Facebook.Share.Model.SharePhoto.Builder()
                .SetBitmap(BitmapFactory.DecodeResource(context.Resources, drawable))
                .SetCaption(caption).Build();
                var content = new Xamarin.Facebook.Share.Model.SharePhotoContent.Builder();
                content.SetContentUrl(global::Android.Net.Uri.Parse(url));
                content.AddPhoto(photo);
                content.Build();

                var shareDialog = new Xamarin.Facebook.Share.Widget.ShareDialog(context);
                // Mode.Native asks for the installed Facebook app's share screen.
                shareDialog.Show(content.Build(), Xamarin.Facebook.Share.Widget.ShareDialog.Mode.Native);
            }
            catch (Exception exc)
            {
                Toast.MakeText(context, exc.Message, ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// Opens the in-app composer with an invitation subject and HTML body holding the title,
        /// message, download link and image.
        /// </summary>
        void ReferToWdmail(string url, string title, string msg, string appurl)
        {
            try
            {
                try
                {
                    Utility.UpdateHockey("ReferClick", new Dictionary<string, string> { { "Type", "Galvevel" }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" } }, true);

                    // Body example: title "T", msg "Join", appurl "L" gives T in bold, then "Join
                    // <a href='L'>L</a>", then the image at full width.
                    var content = string.Format(@"<div style='text-align:left;padding:5px'><p><b>{1}</b></p><p>{2}</p><img src='{0}' style='width:100%;' /></div>", url, title, string.Format("{0} <a href='{1}'>{1}</a>", msg, appurl));

                    var read = new Intent(context, typeof(SendMail));
                    // SendMail reads these three extras; "PushString" marks the body as supplied
                    // HTML text.
                    read.PutExtra("MessageType", "PushString");
                    read.PutExtra("PushSubject", string.Format("{0}", title));
                    read.PutExtra("PushBody", content);
                    context.StartActivity(read);
                }
                catch (Exception exc)
                {
                    Toast.MakeText(context, exc.Message, ToastLength.Short).Show();
                }
            }
            catch (Exception exc)
            {
                Toast.MakeText(context, exc.Message, ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// Sends the invite to WhatsApp with the image saved as a PNG file plus text, aimed at that
        /// package alone.
        /// </summary>
        void ReferToWhatsapp(int icon, string filename, string title, string msg, string appurl)
        {
            try
            {
                Utility.UpdateHockey("ReferClick", new Dictionary<string, string> { { "Type", "Whatsapp" }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" } }, true);

                // Writes the drawable to the shared folder, or reuses an existing file of that
                // name.
                string ImagePath = GetRefPath(icon, filename);
                global::Android.Net.Uri uri = global::Android.Net.Uri.Parse(ImagePath);
                Intent share = new Intent();
                share.SetAction(Intent.ActionSend);
                share.SetPackage(package_whatsapp);
                share.PutExtra(Intent.ExtraSubject, title);
                // Message and link are joined with no separator, so any spacing must already be in
                // msg.
                var text = string.Format("{0}{1}", msg, appurl);
                share.PutExtra(Intent.ExtraText, text);
                share.PutExtra(Intent.ExtraStream, uri);
                // The wildcard type lets one intent carry both the text and the image stream.
                share.SetType("*/*");
                context.StartActivity(share);
            }
            catch (Exception exc)
            {
                Toast.MakeText(context, exc.Message, ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// Shares the invitation as plain text through the system chooser; no image is sent.
        /// </summary>
        void ReferToOthers(int icon, string filename, string title, string msg, string appurl)
        {
            try
            {
                Utility.UpdateHockey("ReferClick", new Dictionary<string, string> { { "Type", "Others" }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" } }, true);

                Intent sharingIntent = new Intent(Intent.ActionSend);
                sharingIntent.SetType("text/plain");
                sharingIntent.PutExtra(Intent.ExtraSubject, title);
                var text = string.Format("{0}{1}", msg, appurl);
                sharingIntent.PutExtra(Intent.ExtraText, text);
                // The chooser lets the user pick any app that handles text sends.
                context.StartActivity(Intent.CreateChooser(sharingIntent, "Select an Option"));
            }
            catch (Exception exc)
            {
                Toast.MakeText(context, exc.Message, ToastLength.Short).Show();
            }            
        }

        /// <summary>
        /// Saves a bitmap as a PNG in the shared external folder and returns its path, creating the
        /// folder when needed; on any failure it toasts and returns an empty string.
        /// </summary>
        public string GetRefPath(Bitmap bitmap, string filename)
        {
            try
            {
                // The directory is created on first use so FileStream below can create the file.
                var f = Folder.GetExternal(Folder.Folders.shared);
                if (!System.IO.Directory.Exists(f))
                {
                    System.IO.Directory.CreateDirectory(f);
                }

                var path = System.IO.Path.Combine(f, filename);
                // An existing file is returned unchanged, so a later call with the same name but a
                // different bitmap gets the earlier image.
                if (!System.IO.File.Exists(path))
                {
                    using (var stream = new System.IO.FileStream(System.IO.Path.Combine(f, filename), System.IO.FileMode.Create, System.IO.FileAccess.Write))
                    {
                        // PNG output at quality 100; the stream is closed by the using block
                        // before the path is returned.
                        bitmap.Compress(Bitmap.CompressFormat.Png, 100, stream);
                    }

                    return path;
                }
                
                return path;
            }
            catch (Exception exc)
            {
                Toast.MakeText(context, exc.Message, ToastLength.Short).Show();
                return string.Empty;
            }
        }

        /// <summary>
        /// Decodes a drawable resource and hands it to the Bitmap overload; decode failures toast
        /// and give an empty string.
        /// </summary>
        public string GetRefPath(int drawable, string filename)
        {
            try
            {
                Bitmap bitmap = BitmapFactory.DecodeResource(context.Resources, drawable);
                return GetRefPath(bitmap, filename);
            }
            catch (Exception exc)
            {
                Toast.MakeText(context, exc.Message, ToastLength.Short).Show();
                return string.Empty;
            }
        }

        /// <summary>
        /// Shares a notification to WhatsApp: fetches the image, saves it under its URL file name,
        /// then sends it with formatted text.
        /// </summary>
        public void OpenWhatsapp(string title, string msg, string url)
        {
            try
            {
                var imageloader = ImageLoader.Instance;
                // LoadImageSync waits for the download, so the calling thread, here the click
                // handler, is held until the image arrives.
                var bitmap = imageloader.LoadImageSync(url, Utility.ImageLoaderOptions(Resource.Drawable.ic_face_white));

                // File name is the URL's last segment, e.g. ".../images/promo.png" gives
                // "promo.png", so URLs ending in the same name share one cached file.
                var ImagePath = GetRefPath(bitmap, System.IO.Path.GetFileName(url));                
                global::Android.Net.Uri uri = global::Android.Net.Uri.Parse(ImagePath);

                Utility.UpdateHockey("PushActionClick", new Dictionary<string, string> { { "Type", "Whatsapp" }, { "Url", url }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" } }, true);
                Intent share = new Intent();
                share.SetAction(Intent.ActionSend);
                share.SetPackage(package_whatsapp);
                share.PutExtra(Intent.ExtraSubject, title);
                // Text is bold title, message, italic "via" line and the app link, each on its own
                // line, e.g. "*Offer*\nSave now\n_via_\nlink".
                var text = string.Format("*{0}*\n{1}\n_{2}_\n{3}", title, msg, LanguageConstants.Share_Whatsapp_Via, "https://www.mailapp.example/app");
                share.PutExtra(Intent.ExtraText, text);                
                share.PutExtra(Intent.ExtraStream, uri);
                share.SetType("*/*");
                context.StartActivity(share);
            }
            catch (ActivityNotFoundException)
            {
                // This specific catch must stay before the general one; it covers the case where
                // no activity accepts the intent.
                Toast.MakeText(context, "Whatsapp have not been installed.", ToastLength.Short).Show();
            }
            catch (Exception exc)
            {
                Toast.MakeText(context, exc.Message, ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// Opens the in-app composer with the notification image, title and message as an HTML mail
        /// body.
        /// </summary>
        public void ShareWdmail(string title, string msg, string url)
        {
            try
            {      
                Utility.UpdateHockey("PushActionClick", new Dictionary<string, string> { { "Type", "Galvevel" }, { "Url", url }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" } }, true);

                // Image comes first here, while ReferToWdmail puts it last; the format string
                // references only the first three arguments.
                var content = string.Format(@"<div style='text-align:left;padding:5px'><img src='{0}' style='width:100%;' /><p><b>{1}</b></p><p>{2}</p></div>", url, title, msg, LanguageConstants.Share_Wdmail_Via);

                var read = new Intent(context, typeof(SendMail));
                read.PutExtra("MessageType", "PushString");
                read.PutExtra("PushSubject", string.Format("{0}", title));
                read.PutExtra("PushBody", content);
                context.StartActivity(read);
            }
            catch (Exception exc)
            {
                Toast.MakeText(context, exc.Message, ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// Shows the current user's address with options to share it by SMS, WhatsApp or a chooser;
        /// the close button and the main button both dismiss.
        /// </summary>
        public void Createdialogue_ReferID()
        {
            popup = context.LayoutInflater.Inflate(Resource.Layout.popup_share_id, null);
            builder = new Dialog(context, Resource.Style.DialogSlideAnim);

            var lbl_title = popup.FindViewById<TextView>(Resource.Id.lbl_title);
            var lbl_id = popup.FindViewById<TextView>(Resource.Id.lbl_id);
            var lbl_msg = popup.FindViewById<TextView>(Resource.Id.lbl_msg);
            var action_close = popup.FindViewById<FloatingActionButton>(Resource.Id.action_close);
            var diag_btn_tv = popup.FindViewById<TextView>(Resource.Id.diag_btn_tv);
            var diag_sms_tv = popup.FindViewById<TextView>(Resource.Id.diag_sms_tv);
            var diag_whatsapp_tv = popup.FindViewById<TextView>(Resource.Id.diag_whatsapp_tv);
            var diag_fb_tv = popup.FindViewById<TextView>(Resource.Id.diag_fb_tv);
            var diag_others_tv = popup.FindViewById<TextView>(Resource.Id.diag_others_tv);
            var ll_social = popup.FindViewById<LinearLayout>(Resource.Id.ll_social);
            var view_sms = popup.FindViewById<View>(Resource.Id.view_sms);
            var view_wa = popup.FindViewById<View>(Resource.Id.view_wa);
            var view_fb = popup.FindViewById<View>(Resource.Id.view_fb);
            var view_others = popup.FindViewById<View>(Resource.Id.view_others);
            
            // Facebook is hidden and WhatsApp shown only when installed, as in
            // Createdialogue_Refer.
            view_fb.Visibility = ViewStates.Gone;
            view_wa.Visibility = appInstalledOrNot(package_whatsapp) ? ViewStates.Visible : ViewStates.Gone;
            // Title and description are upper-cased for display only.
            lbl_title.Text = LanguageConstants.Dialogue_ReferID_Title.ToUpper();
            lbl_msg.Text = LanguageConstants.Dialogue_ReferID_Desc.ToUpper();
            // With no current user the address label is left empty.
            lbl_id.Text = Mail.CurrentUser != null ? Mail.CurrentUser.Address : "";            
            diag_btn_tv.Text = LanguageConstants.Action_Close;
            diag_sms_tv.Text = LanguageConstants.Tell_SMS;
            diag_whatsapp_tv.Text = LanguageConstants.Tell_Whatsapp;
            diag_fb_tv.Text = LanguageConstants.Tell_Fb;
            diag_others_tv.Text = LanguageConstants.Tell_Others;

            action_close.Click += delegate
            {
                DismissDialogue();
            };

            diag_btn_tv.Click += delegate
            {
                DismissDialogue();
            };

            Utility.UpdateHockey("ReferIdView", new Dictionary<string, string> { { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" } }, true);

            // Each option passes its share-target code to ReferId.
            view_sms.Click += delegate
                {
                    ReferId(type_sms);
                };

            view_wa.Click += delegate
                {
                    ReferId(type_whatsapp);
                };

            view_fb.Click += delegate
            {
                ReferId(type_fb);
            };

            view_others.Click += delegate
            {
                ReferId(type_others);
            };

            builder.SetContentView(popup);
            builder.SetCancelable(true);
            var width = (int)(context.Resources.DisplayMetrics.WidthPixels * 0.90);
            var wrap_height = LinearLayout.LayoutParams.WrapContent;
            builder.Window.SetLayout(width, wrap_height);
            builder.Window.Attributes.WindowAnimations = Resource.Style.DialogAnimation;
            builder.Show();
        }        

        /// <summary>
        /// Returns whether the named package is installed; uri is a package name, not a URI.
        /// </summary>
        bool appInstalledOrNot(string uri)
        {
            PackageManager pm = context.PackageManager;
            bool app_installed;
            try
            {
                // GetPackageInfo throws NameNotFoundException for a package it cannot find, which
                // becomes false; other exceptions pass to the caller.
                pm.GetPackageInfo(uri, PackageInfoFlags.Activities);
                app_installed = true;
            }
            catch (PackageManager.NameNotFoundException)
            {
                app_installed = false;
            }
            return app_installed;
        }

        /// <summary>
        /// Builds a share intent carrying the user's address for the given target code and opens it
        /// through a chooser; any failure is toasted and logged as "ReferIdClickError".
        /// </summary>
        public void ReferId(int type)
        {
            try
            {
                var title = LanguageConstants.Dialogue_ReferID_Share_Title;
                var msg = LanguageConstants.Dialogue_ReferID_Share_Text;
                // Mail.CurrentUser is dereferenced directly, so with no signed-in user this throws
                // and ends in the catch below.
                msg = msg.Replace("{id}", Mail.CurrentUser.Address);
                // With an empty appurl the text below equals msg alone.
                var appurl = "";
                
                Intent i = new Intent();
                var text = string.Format("{0}{1}", msg, appurl);
                // Codes follow the type_ constants: 0 WhatsApp, 1 SMS, 2 others, 3 Facebook; only
                // the log entry tells code 2 from code 3.
                switch (type)
                {
                    case 0:
                        i.SetAction(Intent.ActionSend);
                        i.SetType("text/plain");
                        i.PutExtra(Intent.ExtraSubject, title);
                        i.SetPackage(package_whatsapp);
                        i.PutExtra(Intent.ExtraText, text);

                        Utility.UpdateHockey("ReferIdClick", new Dictionary<string, string> { { "Type", "Whatsapp" }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" } }, true);
                        break;

                    case 2:
                        i.SetAction(Intent.ActionSend);
                        i.SetType("text/plain");
                        i.PutExtra(Intent.ExtraSubject, title);
                        i.PutExtra(Intent.ExtraText, text);

                        Utility.UpdateHockey("ReferIdClick", new Dictionary<string, string> { { "Type", "Others" }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" } }, true);
                        break;

                    case 1:
                        // SMS uses SENDTO with an "smsto:" URI and the "sms_body" extra, the form
                        // messaging apps read.
                        var defaultSmsApp = Telephony.Sms.GetDefaultSmsPackage(context);
                        i.SetAction(Intent.ActionSendto);
                        i.SetData(global::Android.Net.Uri.Parse("smsto:"));
                        i.PutExtra("sms_body", text);
                        // The intent is pinned to the default SMS app only when the platform
                        // reports one.
                        if (defaultSmsApp != null && !string.IsNullOrEmpty(defaultSmsApp))
                        {
                            i.SetPackage(defaultSmsApp);
                        }

                        Utility.UpdateHockey("ReferIdClick", new Dictionary<string, string> { { "Type", "SMS" }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" } }, true);
                        break;

                    case 3:
                        // Facebook sends plain text with no package set, like the others case.
                        i.SetAction(Intent.ActionSend);
                        i.SetType("text/plain");
                        i.PutExtra(Intent.ExtraSubject, title);
                        i.PutExtra(Intent.ExtraText, text);

                        Utility.UpdateHockey("ReferIdClick", new Dictionary<string, string> { { "Type", "FB" }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" } }, true);
                        break;
                }
                // Every branch goes through a chooser, including the intents already aimed at one
                // package.
                context.StartActivity(Intent.CreateChooser(i, "Select an Option"));
            }
            catch (Exception exc)
            {
                // Errors reach the user as a toast and are also logged with the exception message.
                Toast.MakeText(context, exc.Message, ToastLength.Short).Show();

                Utility.UpdateHockey("ReferIdClickError", new Dictionary<string, string> { { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }, { "Error", exc.Message } }, true);
            }
        }

        /// <summary>
        /// Closes this instance's latest dialog; it does nothing when none was created or it is no
        /// longer showing, so repeated calls are harmless.
        /// </summary>
        public void DismissDialogue()
        {
            if (builder != null && builder.IsShowing)
                builder.Dismiss();
        }
        #endregion        
    }
}
