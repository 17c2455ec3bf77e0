/*
 * Shows one locally sent mail item: a WebView for the body, a coloured status banner and a bottom
 * sheet listing attachments. OnCreateView inflates the layout once and calls Init, which wires the
 * views and starts RefreshData's background task with this fragment, the item id and the web view.
 * InitSheet takes the attachment list and the OfflineSend item, sets the banner from GetStatus and
 * GetColor, and shows or hides the sheet. SetAttachments fills the list the click handler indexes
 * into. Back presses first collapse an expanded sheet before leaving. Link taps in the body go to
 * the nested WebClient.
 */
using Android.App;
using Android.OS;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Webkit;
using Android.Widget;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime;
using System.Web;
using Android.Net;
using Android.Runtime;
using Android.Views;
using Android.Graphics;
using Android.Support.Design.Widget;
using Shared.Sydero.Android;
using Android.Support.V4.Content.PM;
using Android.Content;
using Android.Support.V4.Widget;
using Android.Util;

namespace Shared.Sydero.Android
{
    public class Fragment_SentLocal_MailDetail : BaseFragment
    {
        WebView web;
        TextView status_tv;
        TextView attach_bt;
        List<MailAttachments> attachmentlist = new List<MailAttachments>();
        Typeface tfawesome;
        CustomDialog custdial;
        RecyclerView listview_attachment;
        MailSendAttachmentAdapter adapter_attachment;
        View bottomsheet;
        View content;
        /// <summary>
        /// Assigned in Init from the sheet view. HideAttachment, InitSheet and the attach button
        /// all read or change its state.
        /// </summary>
        BottomSheetBehavior bottomSheetBehavior;

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            // Clears all items before the base call, so the menu here starts empty.
            menu.Clear();
            base.OnCreateOptionsMenu(menu, inflater);
        }

        public override void CheckPermissions()
        {

        }

        public override string GetTag()
        {
            return Class.SimpleName;
        }
        /// <summary>
        /// Back first collapses an expanded attachment sheet; only when nothing was collapsed does
        /// it pop the back stack. It returns true either way, so the press counts as handled here.
        /// </summary>
        public override bool OnBackPressed()
        {
            if (HideAttachment())
            {
                return true;
            }
            else
            {
                backHandlerInterface.PopBackStack();
                return true;
            }
        }
        bool HideAttachment()
        {
            // If Init never created the behavior, reading its state throws; the catch turns that
            // into false so back still pops the stack.
            try
            {
                if (bottomSheetBehavior.State == BottomSheetBehavior.StateExpanded)
                {
                    bottomSheetBehavior.State = BottomSheetBehavior.StateCollapsed;
                    return true;
                }
            }
            catch (Exception)
            {

            }
            return false;
        }
        /// <summary>
        /// Cached root view sharing its name with the base fragment's View property. Because it is
        /// only inflated while null, Init runs once and later calls return the same view.
        /// </summary>
        View View;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            if (View == null)
            {
                backHandlerInterface.DisplayMenu(this,false);
                View = inflater.Inflate(Resource.Layout.fragment_mail_detail, container, false);
                // An exception from Init is shown as a toast and reported with the screen name,
                // the user address (or "Null") and the message. The partly set-up view is still
                // returned.
                try
                {   
                    backHandlerInterface.ShowHideKeyBoard(false);
                    Init();
                }
                catch (Exception e)
                {
                    Toast.MakeText(CompatActivity, e.Message.ToString(), ToastLength.Short).Show();
                    Utility.UpdateHockey("InitError", new Dictionary<string, string>
                    {
                        {"Screen", "SentLocal_MailDetail" },
                        { "User",Mail.CurrentUser!=null?Mail.CurrentUser.Address: "Null" },
                        {"Error",e.Message }
                    });
                }
            }
            return View;
        }

        /// <summary>
        /// Finds the views, starts with the attachment sheet gone, configures the WebView, then
        /// starts loading. The click handler is attached after RefreshData, but it only reads
        /// bottomSheetBehavior, which is already set by then.
        /// </summary>
        void Init()
        {
            tfawesome = Fonts.Get_FontAwesome(CompatActivity);
            custdial = new CustomDialog(CompatActivity);
            attachmentlist = new List<MailAttachments>();
            web = View.FindViewById<WebView>(Resource.Id.web);
            listview_attachment = View.FindViewById<RecyclerView>(Resource.Id.listview_attachment);
            status_tv = View.FindViewById<TextView>(Resource.Id.status_tv);
            attach_bt = View.FindViewById<TextView>(Resource.Id.attach_bt);
            content = View.FindViewById<View>(Resource.Id.content);
            bottomsheet = View.FindViewById<View>(Resource.Id.bottomsheet);
            // BottomSheetBehavior.From throws if the view has no bottom sheet behavior in a
            // CoordinatorLayout; the catch in OnCreateView then reports it.
            bottomSheetBehavior = BottomSheetBehavior.From(bottomsheet);
            bottomsheet.Visibility = ViewStates.Gone;
            listview_attachment.HasFixedSize = true;
            // Nested scrolling is off, so scrolling the horizontal list is not passed as nested
            // scrolls to its parents.
            ViewCompat.SetNestedScrollingEnabled(listview_attachment, false);
            SetLabels();
            web.Settings.JavaScriptEnabled = true;
            web.Settings.JavaScriptEnabled = true;
            // No cache, so each load fetches its content again.
            web.Settings.CacheMode = CacheModes.NoCache;
            web.Settings.SetSupportZoom(true);
            web.Settings.BuiltInZoomControls = true;
            // Pinch zoom stays available while the on-screen zoom buttons are hidden.
            web.Settings.DisplayZoomControls = false;
            // Link taps go through the nested WebClient, which consumes them instead of navigating
            // the WebView.
            web.SetWebViewClient(new WebClient(CompatActivity));
            web.SetWebChromeClient(new WebChromeClient());
            web.SetLayerType(LayerType.Hardware, null);
            // MixedContentMode exists only from API 21, so older versions skip it.
            if ((int)Build.VERSION.SdkInt >= 21) {
                web.Settings.MixedContentMode = MixedContentHandling.CompatibilityMode;
            }
            RefreshData();
            attach_bt.Click += Attach_bt_Click;
        }

        /// <summary>
        /// Starts the background load for the id from uid(). The task receives this fragment and
        /// the web view.
        /// </summary>
        public void RefreshData()
        {
            TaskHelper.StartAsyncTaskinParallel(new RefreshTaskSingleLocalSent(this, uid(),web), CompatActivity);
        }

        /// <summary>
        /// The banner text and colour come from the item. With at least one result, the sheet
        /// cannot be hidden, starts collapsed with a 40 dp peek, and the content gets the same
        /// bottom padding so the peek does not cover it. With null or empty results, the sheet is
        /// hidden and gone and the padding is cleared.
        /// </summary>
        public void InitSheet(IEnumerable<MailAttachments> results,OfflineSend item)
        {
            status_tv.Text = GetStatus(item);
            status_tv.SetBackgroundColor(GetColor(item));
            status_tv.SetTextColor(Color.White);
            if (results != null && results.Count() > 0)
            {
                bottomSheetBehavior.Hideable = false;
                // 40 dp converted to pixels for this display. For example, density 3.0 gives 120
                // px, used both as the peek height and as the content's bottom padding.
                int _desiredSheetWidthPixels = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 40, Resources.DisplayMetrics);
                bottomSheetBehavior.State = BottomSheetBehavior.StateCollapsed;
                bottomSheetBehavior.PeekHeight = _desiredSheetWidthPixels;
                content.SetPadding(0, 0, 0, _desiredSheetWidthPixels);
                // The label shows the attachment icon, then the count and the title, for example
                // "3 " followed by the sheet title for three files.
                attach_bt.TextFormatted = Utility.GetIconPlusText(tfawesome,
                    FontAwesomeManager.Awesomify(FontAwesomeIcon.Attachment),
                    string.Format("{0} {1}", results.Count(),LanguageConstants.Attach_Sheet_Title));
                SetAttachments(results,item);
                bottomsheet.Visibility = ViewStates.Visible;

            }
            else
            {
                bottomSheetBehavior.Hideable = true;
                bottomSheetBehavior.State = BottomSheetBehavior.StateHidden;
                content.SetPadding(0, 0, 0, 0);
                bottomsheet.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Toggles between collapsed and expanded. Any other state, such as hidden or settling,
        /// leaves the sheet unchanged.
        /// </summary>
        private void Attach_bt_Click(object sender, EventArgs e)
        {
            if (bottomSheetBehavior.State == BottomSheetBehavior.StateCollapsed)
            {
                bottomSheetBehavior.State = BottomSheetBehavior.StateExpanded;
            }
            else if (bottomSheetBehavior.State == BottomSheetBehavior.StateExpanded)
            {
                bottomSheetBehavior.State = BottomSheetBehavior.StateCollapsed;
            }
        }

        public override void SetLabels(bool init = false)
        {
           
        }

        public void ClickBack(object sender, EventArgs e)
        {
            NavigateToMain();
        }

        /// <summary>
        /// Copies results into attachmentlist, which the click handler indexes by position, so the
        /// list and the adapter's items must stay in step. Each call creates a new adapter and
        /// layout manager and subscribes to the new adapter's ItemClick.
        /// </summary>
        public void SetAttachments(IEnumerable<MailAttachments> results,OfflineSend item)
        {
            attachmentlist = results.ToList();
            adapter_attachment = new MailSendAttachmentAdapter(CompatActivity, attachmentlist);

            ScrollingLinearLayoutManager layoutManager = new ScrollingLinearLayoutManager(CompatActivity, ScrollingLinearLayoutManager.Horizontal, false, 1000);

            listview_attachment.SetLayoutManager(layoutManager);
            listview_attachment.SetAdapter(adapter_attachment);
            adapter_attachment.NotifyDataSetChanged();
            adapter_attachment.ItemClick += Adapter_attachment_ItemClick;
            
        }

        /// <summary>
        /// Returns a prefix line only when the recipients match one of AppConfig.GalvevelDomains and
        /// there is more than one address. For example, two matching addresses give "All 2 will get
        /// emails independently\n". Empty entries, such as one after a trailing comma, are not
        /// counted. A null argument throws inside and yields "".
        /// </summary>
        public string GetToString(string to)
        {
            try
            {
                // Contains is a plain substring test, so a listed domain found anywhere in the
                // string counts as a match.
                bool isMultipleContact = AppConfig.GalvevelDomains.Any(y => to.Contains(y));
                int count = to.Split(',').Where(x => !string.IsNullOrEmpty(x)).Count();
                return (isMultipleContact && count > 1) ? string.Format("All {0} will get emails independently\n", count) : "";
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Checks in order, and a later match overwrites an earlier one. Mail sent with no SMS
        /// number gives "Email sent.". Mail sent with an SMS number but no SMS sent gives "Email
        /// sent. Sms not sent.". Both sent with an SMS number gives "Email sent. Sms sent.".
        /// Neither sent gives "Will be sent soon.". Each message starts with GetToString's prefix.
        /// Mail unsent but SMS sent matches nothing and returns an empty string.
        /// </summary>
        public string GetStatus(OfflineSend item)
        {
            string value = string.Empty;
            if (item.Is_MailSent)
            {
                if (string.IsNullOrEmpty(item.SMS_To))
                {
                    value = GetToString(item.To) + "Email sent.";
                }
                if (!item.Is_SMSSent && !string.IsNullOrEmpty(item.SMS_To))
                {
                    value = GetToString(item.To) + "Email sent. Sms not sent.";
                }
            }

            if (item.Is_MailSent && item.Is_SMSSent && !string.IsNullOrEmpty(item.SMS_To))
            {
                value = GetToString(item.To) + "Email sent. Sms sent.";
            }
            
            if (!item.Is_MailSent && !item.Is_SMSSent)
            {
                value = GetToString(item.To) + "Will be sent soon.";
            }
            return value;
        }

        /// <summary>
        /// Follows GetStatus's cases. Any sent mail first gets one colour. Both sent with an SMS
        /// number overwrite it with a second, and neither sent gives a third. Mail unsent but SMS
        /// sent keeps white.
        /// </summary>
        public Color GetColor(OfflineSend item)
        {
            Color color = Color.White;
            if (item.Is_MailSent)
            {
                if (string.IsNullOrEmpty(item.SMS_To))
                {
                    color = Color.ParseColor(ColorHelper.Get_Color_With_Trans("CC", "4caf50"));
                }
                if (!item.Is_SMSSent && !string.IsNullOrEmpty(item.SMS_To))
                {
                    color = Color.ParseColor(ColorHelper.Get_Color_With_Trans("CC", "4caf50"));
                }
                color = Color.ParseColor(ColorHelper.Get_Color_With_Trans("CC", "4caf50"));
            }

            if (item.Is_MailSent && item.Is_SMSSent && !string.IsNullOrEmpty(item.SMS_To))
            {
                color = Color.ParseColor(ColorHelper.Get_Color_With_Trans("CC", "7f2ee9"));
            }

            if (!item.Is_MailSent && !item.Is_SMSSent)
            {
                color = Color.ParseColor(ColorHelper.Get_Color_With_Trans("CC", "ff9800"));
            }
            return color;
        }

        /// <summary>
        /// e is the clicked position, used as an index into attachmentlist. The file opens only if
        /// its stored path exists on the device; otherwise a toast says it is missing.
        /// </summary>
        private void Adapter_attachment_ItemClick(object sender, int e)
        {
            var item = attachmentlist[e];
            var name = item.FileName + item.FileExtension;
            bool isExists = File.Exists(item.Path);
            if (isExists)
            {
                Utility.viewfilelocal(item.Path, CompatActivity);
            }
            else
            {
                Toast.MakeText(CompatActivity, "File Doesnot Exist !!", ToastLength.Short).Show();
            }
        }


        public override string GetTitle()
        {
            return LanguageConstants.Label_ReadMail;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Setting the title on every resume restores it when the user returns to this
            // fragment.
            backHandlerInterface.SetTitle(GetTitle());
        }
        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public long uid()
        {
            // The item id comes from the "Body" long argument in the fragment's bundle.
            return GetBundleLong("Body");
        }

        public void NavigateToMain()
        {
            backHandlerInterface.PopBackStack();
        }
        /// <summary>
        /// Opens SendMail with the given message type and this item's id as extras.
        /// </summary>
        public void NavigateMessage(string type)
        {
            Intent intent = new Intent(CompatActivity, typeof(SendMail));
            intent.PutExtra("MessageType", type);
            intent.PutExtra("Uid", uid());
            StartActivity(intent);
        }

        /// <summary>
        /// Handles every link in the mail body. action always returns true, so the WebView never
        /// loads the URL itself.
        /// </summary>
        public class WebClient : WebViewClient
        {
            Activity context;
            public WebClient(Activity context)
            {
                this.context = context;
            }

            public bool action(string url)
            {
                // For mailto, the text after the first colon is URL-decoded and parsed into an
                // address. A contact dialog then offers to open SendMail with that address as
                // "To". Parse or dialog errors appear as a toast.
                if (url.StartsWith("mailto:"))
                {
                    try
                    {
                        var s = HttpUtility.UrlDecode(url.Substring(url.IndexOf(':') + 1));
                        EmailDetail mailbox = EmailDetail.Parse(s);
                        var dialog = new ContactInfoDialog(context);
                        EventHandler handle = (object ob, EventArgs se) => {
                            dialog.DismissDialog();
                            Intent intent = new Intent(context, typeof(SendMail));
                            intent.PutExtra("To", mailbox.ToString());
                            context.StartActivity(intent);
                        };
                        dialog.ShowDialog(FontAwesomeManager.Awesomify(FontAwesomeIcon.Envelope_Square),
                              LanguageConstants.Dialogue_Contact_Title_Email,
                              mailbox,
                              LanguageConstants.Dialogue_Contact_Cancel,
                              LanguageConstants.Dialogue_Contact_SendMail,
                              handle);
                    }
                    catch (Exception ex)
                    {
                        Toast.MakeText(context, ex.Message, ToastLength.Short).Show();
                    }
                }
                else if (url.StartsWith("tel:"))
                {
                    // For tel, the whole URL goes to the dialer, which shows the number without
                    // placing the call.
                    try
                    {
                        Intent intent = new Intent(Intent.ActionDial);
                        intent.SetData(global::Android.Net.Uri.Parse(url));
                        context.StartActivity(intent);
                    }
                    catch (Exception ex)
                    {
                        Toast.MakeText(context, ex.Message, ToastLength.Short).Show();
                    }
                }
                else
                {
                    try
                    {
                        // Any other scheme is passed to Utility.OpenUrl, and its failures appear
                        // as a toast.
                        Utility.OpenUrl(context, url, false);
                    }
                    catch (Exception ex)
                    {
                        Toast.MakeText(context, ex.Message, ToastLength.Short).Show();
                    }
                }

                return true;
            }

            /// <summary>
            /// The request-based overload is used from API 24. Older platforms call the string
            /// overload, and both route through action.
            /// </summary>
            [global::Android.Annotation.TargetApiAttribute(Value = 24)]
            public override bool ShouldOverrideUrlLoading(global::Android.Webkit.WebView view, global::Android.Webkit.IWebResourceRequest request)
            {
                return action(request.Url.ToString());
            }

            public override bool ShouldOverrideUrlLoading(WebView view, string url)
            {
                return action(url);
            }

            public override void OnPageStarted(WebView view, string url, Bitmap favicon)
            {
                base.OnPageStarted(view, url, favicon);
            }

            public override void OnPageFinished(WebView view, string url)
            {
                base.OnPageFinished(view, url);
            }

            [global::Android.Annotation.TargetApiAttribute(Value = 24)]
            public override void OnReceivedError(global::Android.Webkit.WebView view, global::Android.Webkit.IWebResourceRequest request, global::Android.Webkit.WebResourceError error)
            {
                base.OnReceivedError(view, request, error);
            }

            public override void OnReceivedError(WebView view, [GeneratedEnum] ClientError errorCode, string description, string failingUrl)
            {
                base.OnReceivedError(view, errorCode, description, failingUrl);
            }

            public override void OnReceivedSslError(global::Android.Webkit.WebView view, global::Android.Webkit.SslErrorHandler handler, global::Android.Net.Http.SslError error)
            {
                // Any SSL certificate error cancels that load rather than proceeding.
                handler.Cancel();
            }
        }

    }
}
