/*
 * Shows one stored mail message in a WebView, with reply, reply-all, forward and delete actions
 * and a bottom sheet that lists its attachments. OnCreateView inflates the layout once and runs
 * Init. Init binds the views, locks down the WebView, builds a MailPageViewModel from the bundle's
 * account and uid, and starts RefreshTaskSingleLocal. SetMail then renders the model's header and
 * body, chooses between the action row and the floating buttons, and sizes the attachment sheet
 * through InitSheet and SetAttachments. The nested WebClient handles every link tap itself,
 * sending it to a contact dialog, the dialer or Utility.OpenUrl.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net.Http;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;

using MailKit;

using MimeKit;

using Shared.Sydero.Android.Utilities;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// Most members read views and fields that only Init assigns, so they expect OnCreateView to
    /// have run first.
    /// </summary>
    public class Fragment_MailDetail : BaseFragment
    {
        public WebView web;

        private TextView replyall;
        private TextView reply;
        private TextView forward;
        private TextView delete;
        private TextView attach_bt;

        private Typeface tfawesome;

        private CustomDialog custdial;

        private RecyclerView listview_attachment;
        private MailInboxAttachmentAdapter adapter_attachment;

        /// <summary>
        /// Filled by Init. SetMail, OnResume and the attachment click handler all read the loaded
        /// message and its attachment list from here.
        /// </summary>
        public MailPageViewModel model_mail;

        /// <summary>
        /// Account address taken from the bundle key "email". When that key is missing, the current
        /// user's address is used instead.
        /// </summary>
        private string email;
        /// <summary>
        /// Per-account database path, handed to MailPageViewModel.
        /// </summary>
        private string path;

        private View bottomsheet;
        private View content;
        private BottomSheetBehavior bottomSheetBehavior;

        private FloatingActionButton fab_like;
        private FloatingActionButton fab_dislike;
        private FloatingActionButton fab_forward;

        private LinearLayout fab_layout;
        private LinearLayout action_layout;

        /// <summary>
        /// Caches the inflated layout. OnCreateView returns it unchanged on later calls, so Init
        /// runs only once for each fragment instance.
        /// </summary>
        private View View;

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            // Clearing first keeps items from an earlier menu from staying next to this screen's
            // items.
            menu.Clear();
            inflater.Inflate(Resource.Menu.menu_maildetail, menu);

            base.OnCreateOptionsMenu(menu, inflater);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.action_delete:
                    confirm();
                    return true;
                case Resource.Id.action_reply:
                    // Reply and reply-all pass the same reply view. Only the boolean differs:
                    // false here, true for reply-all.
                    TaskHelper.StartAsyncTaskinParallel(new ReplyTaskOffline(CompatActivity, reply, uid(), false), CompatActivity);
                    return true;
                case Resource.Id.action_replyall:
                    TaskHelper.StartAsyncTaskinParallel(new ReplyTaskOffline(CompatActivity, reply, uid(), true), CompatActivity);
                    return true;
                case Resource.Id.action_forward:
                    TaskHelper.StartAsyncTaskinParallel(new ForwardTaskOffline(CompatActivity, forward, uid()), CompatActivity);
                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// This screen asks for no permissions.
        /// </summary>
        public override void CheckPermissions()
        {

        }

        public override string GetTag()
        {
            return CompatActivity.Class.SimpleName;
        }

        /// <summary>
        /// Always returns true. The first back press collapses an expanded attachment sheet;
        /// otherwise the fragment pops itself off the back stack.
        /// </summary>
        public override bool OnBackPressed()
        {
            if (HideAttachment())
            {
                return true;
            }

            backHandlerInterface.PopBackStack();

            return true;
        }

        /// <summary>
        /// Returns true only when it actually collapses an expanded sheet. The empty catch turns a
        /// failure here, for example when Init failed before bottomSheetBehavior was assigned, into
        /// "nothing to hide".
        /// </summary>
        private bool HideAttachment()
        {
            try
            {
                if (bottomSheetBehavior.State == BottomSheetBehavior.StateExpanded)
                {
                    bottomSheetBehavior.State = BottomSheetBehavior.StateCollapsed;
                    return true;
                }
            }
            catch (Exception) { }

            return false;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // When the fragment comes back from the back stack, the cached view is returned as is,
            // keeping the mail that was already rendered.
            if (View == null)
            {
                backHandlerInterface.DisplayMenu(this, false);

                View = inflater.Inflate(Resource.Layout.fragment_maildetailview, container, false);

                try
                {
                    backHandlerInterface.ShowHideKeyBoard(false);

                    // If Init throws, the error is shown as a toast and reported, and the partly
                    // wired view is still returned.
                    Init();
                }
                catch (Exception e)
                {
                    Toast.MakeText(CompatActivity, e.Message, ToastLength.Short).Show();
                    Utility.UpdateHockey("InitError", new Dictionary<string, string>() { { "Screen", "MailDetail" }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }, { "Error", e.Message } }, true);
                }
            }

            return View;
        }

        private void Init()
        {
            tfawesome = Fonts.Get_FontAwesome(CompatActivity);
            custdial = new CustomDialog(CompatActivity);

            web = (WebView)View.FindViewById(Resource.Id.mail_detail_web);

            listview_attachment = (RecyclerView)View.FindViewById(Resource.Id.bottmsheet_list);

            reply = (TextView)View.FindViewById(Resource.Id.maildetailreply);
            replyall = (TextView)View.FindViewById(Resource.Id.maildetailreplayall);
            forward = (TextView)View.FindViewById(Resource.Id.maildetailforward);
            delete = (TextView)View.FindViewById(Resource.Id.maildetaildelete);
            attach_bt = (TextView)View.FindViewById(Resource.Id.bottmsheet_header_text);

            action_layout = (LinearLayout)View.FindViewById(Resource.Id.maildetail_content_action_layout);
            fab_layout = (LinearLayout)View.FindViewById(Resource.Id.fab_layout);

            fab_like = (FloatingActionButton)View.FindViewById(Resource.Id.fab_like);
            fab_dislike = (FloatingActionButton)View.FindViewById(Resource.Id.fab_dislike);
            fab_forward = (FloatingActionButton)View.FindViewById(Resource.Id.fab_forward);

            content = View.FindViewById(Resource.Id.mail_detail_content);
            bottomsheet = View.FindViewById(Resource.Id.bottmsheet_list_sheet);

            // The sheet stays hidden until InitSheet knows how many attachments there are.
            bottomSheetBehavior = BottomSheetBehavior.From(bottomsheet);

            bottomsheet.Visibility = ViewStates.Gone;

            listview_attachment.HasFixedSize = true;

            // Turns off nested scrolling for the attachment list.
            ViewCompat.SetNestedScrollingEnabled(listview_attachment, false);

            SetLabels();

            // JavaScript is off and nothing is cached, so mail HTML is only displayed and is not
            // run or kept.
            web.Settings.JavaScriptEnabled = false;
            web.Settings.CacheMode = CacheModes.NoCache;
            web.Settings.SetSupportZoom(true);
            web.Settings.BuiltInZoomControls = true;
            web.Settings.DisplayZoomControls = false;
            // WebClient intercepts every link so that no page opens inside this WebView.
            web.SetWebViewClient(new WebClient(CompatActivity));
            web.SetWebChromeClient(new WebChromeClient());
            web.SetLayerType(LayerType.Hardware, null);

            // MixedContentMode only exists from API level 21, so older devices skip it.
            if ((int)global::Android.OS.Build.VERSION.SdkInt >= 21)
            {
                web.Settings.MixedContentMode = MixedContentHandling.CompatibilityMode;
            }

            email = GetBundleString("email") ?? Mail.CurrentUser.Address;
            // Covers a bundle value that is present but empty: "email" would then be "", so the
            // path falls back to the current user's address.
            path = !string.IsNullOrEmpty(email) ? Folder.DataBasePath_Current_User(email) : Folder.DataBasePath_Current_User(Mail.CurrentUser.Address);

            // Placeholder text stays in the WebView until SetMail replaces it with the message.
            web.LoadData(LanguageConstants.Toast_Loading_General, "text/html", "utf-8");

            // The uid comes from the bundle key "Body" (see uid()). The trailing false and the
            // folder arguments are passed through to the model unchanged.
            model_mail = new MailPageViewModel(new HockeyIHelper(), email, path, uid(), Folder.GetExternal(Folder.Folders.downloaded), Folder.Folder_Inline_File, Folder.DataBasePath_Accounts_User(), false);

            // Starts loading the message on a parallel task.
            TaskHelper.StartAsyncTaskinParallel(new RefreshTaskSingleLocal(this), CompatActivity);

            // The delete control opens a popup menu with a single item, id 1, which leads to the
            // delete confirmation.
            delete.Click += delegate
            {
                Context context = new ContextThemeWrapper(CompatActivity, Resource.Style.MyPopupMenu);
                var _menu = new global::Android.Support.V7.Widget.PopupMenu(context, delete);
                IMenu menu = _menu.Menu;
                menu.Add(0, 1, 0, LanguageConstants.Action_Delete);

                _menu.MenuItemClick += _menu_MenuItemClick;

                _menu.Show();
            };

            replyall.Click += delegate
            {
                TaskHelper.StartAsyncTaskinParallel(new ReplyTaskOffline(CompatActivity, reply, uid(), true), CompatActivity);
            };

            reply.Click += delegate
            {
                TaskHelper.StartAsyncTaskinParallel(new ReplyTaskOffline(CompatActivity, reply, uid(), false), CompatActivity);
            };

            forward.Click += delegate
            {
                TaskHelper.StartAsyncTaskinParallel(new ForwardTaskOffline(CompatActivity, forward, uid()), CompatActivity);
            };

            fab_forward.Click += delegate
            {
                TaskHelper.StartAsyncTaskinParallel(new ForwardTaskOffline(CompatActivity, forward, uid()), CompatActivity);
            };

            // Long presses on the floating buttons only show a toast naming the action.
            fab_forward.LongClick += delegate
            {
                Toast.MakeText(CompatActivity, LanguageConstants.Action_Forward, ToastLength.Short).Show();
            };

            fab_like.LongClick += delegate
            {
                Toast.MakeText(CompatActivity, LanguageConstants.Toast_Like, ToastLength.Short).Show();
            };

            fab_dislike.LongClick += delegate
            {
                Toast.MakeText(CompatActivity, LanguageConstants.Toast_Dislike, ToastLength.Short).Show();
            };

            attach_bt.Click += Attach_bt_Click;

            fab_dislike.Click += Fab_dislike_Click;

            fab_like.Click += Fab_like_Click;
        }

        /// <summary>
        /// Only reports a "FabLike" event and shows a toast. Any missing user, model or mail is
        /// sent as the text "Null".
        /// </summary>
        private void Fab_like_Click(object sender, EventArgs e)
        {
            Utility.UpdateHockey("FabLike", new Dictionary<string, string>() { { "Id", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }, { "Subject", model_mail != null && model_mail.Mail != null ? model_mail.Mail.Subject : "Null" }, { "Date", model_mail != null && model_mail.Mail != null ? model_mail.Mail.DateTime : "Null" } }, true);

            Toast.MakeText(CompatActivity, LanguageConstants.Toast_Like_Message, ToastLength.Short).Show();
        }

        /// <summary>
        /// Same as Fab_like_Click, but reports "FabDislike" and shows the dislike message.
        /// </summary>
        private void Fab_dislike_Click(object sender, EventArgs e)
        {
            Utility.UpdateHockey("FabDislike", new Dictionary<string, string>() { { "Id", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }, { "Subject", model_mail != null && model_mail.Mail != null ? model_mail.Mail.Subject : "Null" }, { "Date", model_mail != null && model_mail.Mail != null ? model_mail.Mail.DateTime : "Null" } }, true);

            Toast.MakeText(CompatActivity, LanguageConstants.Toast_Dislike_Message, ToastLength.Short).Show();
        }

        /// <summary>
        /// Id 1 matches the only item that the delete popup adds.
        /// </summary>
        private void _menu_MenuItemClick(object sender, global::Android.Support.V7.Widget.PopupMenu.MenuItemClickEventArgs e)
        {
            if (e.Item.ItemId == 1)
            {
                confirm();
            }

            if (e.Item.ItemId == 2)
            {
                Intent share = new Intent();
                share.SetAction("android.intent.action.SEND");
                share.SetPackage("com.whatsapp");
                share.PutExtra("android.intent.extra.TEXT", HtmlUtilities.HtmlToPlainText(model_mail.Mail.Body));
                share.SetType("text/html");
                StartActivity(share);
            }
        }

        /// <summary>
        /// With a count above zero, the sheet becomes non-hideable and collapsed with a 40 dp peek.
        /// The content gets the same bottom padding so the peek never covers the end of the mail;
        /// at density 2.0 that is 80 px. A count of zero or less hides the sheet and removes the
        /// padding.
        /// </summary>
        public void InitSheet(int count)
        {
            if (count > 0)
            {
                bottomSheetBehavior.Hideable = false;
                int peekHeight = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 40f, Resources.DisplayMetrics);
                bottomSheetBehavior.State = BottomSheetBehavior.StateCollapsed;
                bottomSheetBehavior.PeekHeight = peekHeight;
                content.SetPadding(0, 0, 0, peekHeight);
                // The header shows the attachment icon followed by the count and the title, for
                // example "3 " plus Attach_Sheet_Title.
                attach_bt.TextFormatted = Utility.GetIconPlusText(tfawesome, FontAwesomeManager.Awesomify(FontAwesomeIcon.Attachment), string.Format("{0} {1}", count, LanguageConstants.Attach_Sheet_Title));
                SetAttachments();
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
        /// Toggles the sheet between collapsed and expanded. Dragging, settling and hidden states
        /// are left alone.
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

        private void Header_action_Click(object sender, EventArgs e)
        {
            confirm();
        }

        /// <summary>
        /// The delete control shows only a vertical-ellipsis icon with empty text, because it opens
        /// a menu.
        /// </summary>
        public override void SetLabels(bool init = false)
        {
            reply.TextFormatted = Utility.GetIconPlusText(tfawesome, FontAwesomeManager.Awesomify(FontAwesomeIcon.Reply), LanguageConstants.Action_Reply);
            replyall.TextFormatted = Utility.GetIconPlusText(tfawesome, FontAwesomeManager.Awesomify(FontAwesomeIcon.ReplyAll), LanguageConstants.Action_ReplyAll);
            forward.TextFormatted = Utility.GetIconPlusText(tfawesome, FontAwesomeManager.Awesomify(FontAwesomeIcon.Forward), LanguageConstants.Action_Forward);
            delete.TextFormatted = Utility.GetIconPlusText(tfawesome, FontAwesomeManager.Awesomify(FontAwesomeIcon.EllipsisV), "");
        }

        public void ClickBack(object sender, EventArgs e)
        {
            NavigateToMain();
        }

        /// <summary>
        /// MailboxAddress.Parse reduces a From value of the form "Name &lt;address&gt;" to the bare
        /// address. The address is lowercased and compared exactly with AppConfig.FabIds, so only
        /// lowercase entries there can match. A match shows the floating buttons in place of the
        /// action row. A parse failure is reported and falls back to the action row.
        /// </summary>
        private void SetFab(string email)
        {
            try
            {
                email = MailboxAddress.Parse(email).Address;
                if (!string.IsNullOrEmpty(email) && AppConfig.FabIds.Any(x => email.ToLower().Equals(x)))
                {
                    action_layout.Visibility = ViewStates.Gone;
                    fab_layout.Visibility = ViewStates.Visible;
                }
                else
                {
                    action_layout.Visibility = ViewStates.Visible;
                    fab_layout.Visibility = ViewStates.Gone;
                }
            }
            catch (Exception e)
            {
                Utility.UpdateHockey("FabError", new Dictionary<string, string>() { { "Id", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }, { "Message", e.Message } }, true);

                action_layout.Visibility = ViewStates.Visible;
                fab_layout.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Does nothing visible until model_mail holds a message. With no message it reports the
        /// event and leaves the screen.
        /// </summary>
        public void SetMail()
        {
            try
            {
                if (model_mail != null && model_mail.Mail != null)
                {
                    // The model's header HTML goes in front of the body, so both render as one
                    // page.
                    string organized = model_mail.strHeader + model_mail.strBody;

                    Utility.UpdateHockey("Mail Page View", new Dictionary<string, string>() { { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }, { "Subject", model_mail.Mail.Subject }, { "Date", model_mail.Mail.DateTime } }, true);

                    SetFab(model_mail.Mail.From);

                    // An empty base URL is used, and a null result is shown as an empty page.
                    web.LoadDataWithBaseURL("", organized ?? "", "text/html", "utf-8", null);
                    InitSheet(model_mail.AttachCount);

                    // Inline parts are fetched only when the message reports at least one, keyed
                    // by uid and account.
                    if (model_mail.Mail.Inline_Count > 0)
                    {
                        TaskHelper.Run_DownloadInlineTask(CompatActivity, uid(), email);
                    }
                }
                else
                {
                    Utility.UpdateHockey("MailDetailSetMailEmpty", new Dictionary<string, string>() { { "User", Mail.CurrentUser.Address } }, true);
                    backHandlerInterface.PopBackStack();
                }
            }
            catch (Exception e)
            {
                Utility.UpdateHockey("MailDetailSetMailError", new Dictionary<string, string>() { { "User", Mail.CurrentUser.Address }, { "Message", e.Message } }, true);
            }
        }

        /// <summary>
        /// e is the tapped position in model_mail.MailAttachments. An Exist value of "View" opens
        /// the local file named FileName plus FileExtension. "Download" starts a download when the
        /// app reports working internet and shows a toast otherwise. Any other value does nothing.
        /// </summary>
        void Adapter_attachment_ItemClick(object sender, int e)
        {
            try
            {
                MailAttachments mail = model_mail.MailAttachments[e];
                string name = (mail.FileName + mail.FileExtension);

                if (mail.Exist == "View")
                {
                    Utility.viewfiledownloaded(name, CompatActivity);
                }
                else if (mail.Exist == "Download")
                {
                    if (((App)global::Android.App.Application.Context).IsInternetWorking)
                    {
                        TaskHelper.Run_DownloadTask(CompatActivity, mail.Uuid, email);
                    }
                    else
                    {
                        Toast.MakeText(CompatActivity, LanguageConstants.Toast_Internet_NotWorking, ToastLength.Short).Show();
                    }
                }
            }
            catch (Java.Lang.Exception ex)
            {
                Utility.UpdateHockey("MailDetailAttachClickError", new Dictionary<string, string>() { { "User", Mail.CurrentUser.Address }, { "Message", ex.Message } }, true);
                Toast.MakeText(CompatActivity, ex.Message, ToastLength.Short).Show();
            }
        }

        public override string GetTitle()
        {
            return LanguageConstants.Label_ReadMail;
        }

        /// <summary>
        /// The title is set again on each resume. When the message has attachments, the model
        /// refreshes them and the list adapter is rebuilt. model_mail is null until Init has run,
        /// and the check covers that.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();

            backHandlerInterface.SetTitle(GetTitle());

            if (model_mail != null && model_mail.AttachCount > 0)
            {
                model_mail.RefreshAttachments();
                SetAttachments();
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>
        /// The message uid is stored under the bundle key "Body". Every reply, forward, delete and
        /// download task takes it from here.
        /// </summary>
        public string uid()
        {
            return GetBundleString("Body");
        }

        /// <summary>
        /// Each call builds a new horizontal adapter over the current attachment list and attaches
        /// the click handler to that new adapter, so handlers do not pile up on one adapter.
        /// </summary>
        public void SetAttachments()
        {
            try
            {
                adapter_attachment = new MailInboxAttachmentAdapter(CompatActivity, model_mail.MailAttachments);
                LinearLayoutManager horizontalLayoutManagaer = new LinearLayoutManager(CompatActivity, LinearLayoutManager.Horizontal, false);
                listview_attachment.SetLayoutManager(horizontalLayoutManagaer);
                listview_attachment.SetAdapter(adapter_attachment);
                adapter_attachment.NotifyDataSetChanged();
                adapter_attachment.ItemClick += Adapter_attachment_ItemClick;
            }
            catch (Exception e)
            {
                Utility.UpdateHockey("MailDetailSetAttachmentsError", new Dictionary<string, string>() { { "User", Mail.CurrentUser.Address }, { "Message", e.Message } }, true);
            }
        }

        public void NavigateToMain()
        {
            backHandlerInterface.PopBackStack();
        }

        /// <summary>
        /// Opens SendMail with the given MessageType and this message's uid as extras.
        /// </summary>
        public void NavigateMessage(string type)
        {
            Intent intent = new Intent(CompatActivity, typeof(SendMail));
            intent.PutExtra("MessageType", type);
            intent.PutExtra("Uid", uid());
            StartActivity(intent);
        }

        /// <summary>
        /// Shows the delete confirmation dialog, with ConfirmDelete passed as its handler.
        /// </summary>
        public void confirm()
        {
            EventHandler handler = new EventHandler(ConfirmDelete);

            custdial.createdialogue(LanguageConstants.Dialogue_Delete_Title, LanguageConstants.Dialogue_Delete_Description, LanguageConstants.Dialogue_Delete_Cancel, LanguageConstants.Dialogue_Delete_Confirm, handler);
        }

        /// <summary>
        /// The dialog is dismissed before the delete task starts.
        /// </summary>
        protected void ConfirmDelete(object sender, EventArgs eArgs)
        {
            custdial.dismissdialogue();

            deletePermanently();
        }

        /// <summary>
        /// The delete task runs on a parallel task with this message's uid.
        /// </summary>
        public void deletePermanently()
        {
            TaskHelper.StartAsyncTaskinParallel(new DeleteTaskOffline(CompatActivity, delete, uid()), CompatActivity);
        }

        /// <summary>
        /// Stops the parent from taking over the touch gesture. Returning false lets the view still
        /// handle the event itself.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            v.Parent.RequestDisallowInterceptTouchEvent(true);
            return false;
        }

        /// <summary>
        /// Shows the tapped URL in a toast.
        /// </summary>
        public void onLinkClick(string url)
        {
            Toast.MakeText(CompatActivity, url, ToastLength.Short).Show();
        }

        /// <summary>
        /// Handles link taps and page events for the mail WebView. SSL errors stop the load instead
        /// of proceeding.
        /// </summary>
        public class WebClient : WebViewClient
        {
            Activity context;

            public WebClient(Activity context)
            {
                this.context = context;
            }

            /// <summary>
            /// Always returns true, so the WebView never loads the link itself. Failures in any
            /// branch are shown as a toast.
            /// </summary>
            public bool action(string url)
            {
                if (url.StartsWith("mailto:"))
                {
                    try
                    {
                        // Everything after the first ':' is URL-decoded before parsing, so percent
                        // escapes such as %20 become plain characters. Any query part stays in the
                        // string.
                        string email = HttpUtility.UrlDecode(url.Substring(url.IndexOf(':') + 1));

                        EmailDetail mailbox = EmailDetail.Parse(email);

                        ContactInfoDialog dialog = new ContactInfoDialog(context);

                        // The dialog's send button closes it and opens SendMail with the parsed
                        // address as the "To" extra.
                        EventHandler handler = delegate
                        {
                            dialog.DismissDialog();
                            Intent intent = new Intent(context, typeof(SendMail));
                            intent.PutExtra("To", mailbox.ToString());
                            context.StartActivity(intent);
                        };

                        dialog.ShowDialog(FontAwesomeManager.Awesomify(FontAwesomeIcon.Envelope_Square), LanguageConstants.Dialogue_Contact_Title_Email, mailbox, LanguageConstants.Dialogue_Contact_Cancel, LanguageConstants.Dialogue_Contact_SendMail, handler);
                    }
                    catch (Exception ex)
                    {
                        Toast.MakeText(context, ex.Message, ToastLength.Short).Show();
                    }
                }
                else if (url.StartsWith("tel:"))
                {
                    try
                    {
                        // ActionDial only opens the dialer with the number filled in. It does not
                        // place the call.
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
                        // Every other scheme goes to Utility.OpenUrl.
                        Utility.OpenUrl(context, url);
                    }
                    catch (Exception ex)
                    {
                        Toast.MakeText(context, ex.Message, ToastLength.Short).Show();
                    }
                }

                return true;
            }

            /// <summary>
            /// This request-based overload is the one used on newer Android versions; the string
            /// overload covers older ones. Both go through action.
            /// </summary>
            [global::Android.Annotation.TargetApi(Value = (int)BuildVersionCodes.N)]
            public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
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

            [global::Android.Annotation.TargetApi(Value = (int)BuildVersionCodes.N)]
            public override void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error)
            {
                base.OnReceivedError(view, request, error);
            }

            public override void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl)
            {
                base.OnReceivedError(view, errorCode, description, failingUrl);
            }

            public override void OnReceivedSslError(WebView view, SslErrorHandler handler, SslError error)
            {
                // Cancel stops loading of the failing resource instead of accepting the bad
                // certificate.
                handler.Cancel();
            }
        }
    }
}
