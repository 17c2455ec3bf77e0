/*
 * Shows one stored mail of a business in a WebView, with its attachments in a bottom sheet. Init
 * reads the account address and the mail id (bundle key Body) from the fragment arguments. It then
 * builds a MailPageViewModel for that account's database and starts
 * RefreshTaskSingleLocal_Business with this fragment. SetMail renders the model's header and body
 * HTML, sizes the sheet through InitSheet and, if the mail has inline parts, starts their
 * download. Links tapped in the body never navigate inside the WebView: WebClient hands mailto,
 * tel and other links to a contact dialog, the dialer or Utility.OpenUrl.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Webkit;
using MimeKit;

using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Support.V4.View;

using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Text;
using Android.Graphics;

using Android.Graphics.Drawables;
using Android.Runtime;
using Java.IO;
using Android.Util;

using Newtonsoft.Json;
using Android.Text.Method;
using Java.Util.Zip;

namespace Shared.Sydero.Android
{
	public class Fragment_BusinessMailDetail : BaseFragment
	{
		public WebView web;
		private RecyclerView listview_attachment;
		private MailInboxAttachmentAdapter adapter_attachment;

		public MailPageViewModel model_mail;

		private string email;
		private string path;
		private TextView attach_bt;

		BusinessMailWithCounts item;

		/// <summary>
		/// Icon font used to draw the attachment symbol in the sheet header.
		/// </summary>
		private Typeface tfawesome;

		private View bottomsheet;
		private View content;

		private BottomSheetBehavior bottomSheetBehavior;

		private bool inbox = false; 

		/// <summary>
		/// Removes every existing menu item before the base implementation runs.
		/// </summary>
		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			menu.Clear();

			base.OnCreateOptionsMenu(menu, inflater);
		}

		public override void CheckPermissions()
		{
		}

		public override string GetTag()
		{
			return this.Class.SimpleName;
		}

		/// <summary>
		/// Back first collapses an expanded attachment sheet, and only otherwise pops this
		/// fragment; true is returned either way, telling the caller the press was handled.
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

		private bool HideAttachment()
		{
			try
			{
				// bottomSheetBehavior is null when Init threw before creating it; the catch then
				// turns the resulting exception into false, so back still pops the screen.
				if (bottomSheetBehavior.State == BottomSheetBehavior.StateExpanded)
				{
					bottomSheetBehavior.State = BottomSheetBehavior.StateCollapsed;

					return true;
				}
			}
			catch (System.Exception)
			{
				
			}

			return false;
		}

		private View View;
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// The base runs on every call, but the returned view is inflated once and cached, so
			// Init runs at most once per fragment instance.
			base.OnCreateView(inflater, container, savedInstanceState);

			if (View == null)
			{

				backHandlerInterface.DisplayMenu(this, false);

				View = inflater.Inflate(Resource.Layout.Fragment_DetailMail, container, false);

				try
				{
					backHandlerInterface.ShowHideKeyBoard(false);

					Init();

				}
				catch (Exception ex)
				{
					// An Init failure leaves the screen partly set up; the message is shown as a
					// toast and reported with the screen name and user address.
					Toast.MakeText(CompatActivity, ex.Message, ToastLength.Short).Show();

					Utility.UpdateHockey("InitError", new Dictionary<string, string>(){
						{ "Screen","BusinessMailDetail"},
						{ "User",Mail.CurrentUser != null ? Mail.CurrentUser.Address:"Null"},
						{ "Error",ex.Message }
					}, true);

				}
			}

			return View;
		}

		private void Init()
		{
			web = View.FindViewById<WebView>(Resource.Id.Body_Mail);

			listview_attachment = View.FindViewById<RecyclerView>(Resource.Id.listview_attachments);

			listview_attachment.HasFixedSize = true;

			ViewCompat.SetNestedScrollingEnabled(listview_attachment, false);

			attach_bt = View.FindViewById<TextView>(Resource.Id.bottmosheet_attach_header);
			
			tfawesome = Fonts.Get_FontAwesome(CompatActivity);

			content = View.FindViewById<View>(Resource.Id.textview_container);

			bottomsheet = View.FindViewById<View>(Resource.Id.design_bottom_sheet);

			bottomSheetBehavior = BottomSheetBehavior.From(bottomsheet);

			bottomsheet.Visibility = ViewStates.Gone;

			// Script is off, nothing is cached, and pinch zoom works without on-screen zoom
			// buttons.
			web.Settings.JavaScriptEnabled = false;

			web.Settings.CacheMode = global::Android.Webkit.CacheModes.NoCache;

			web.Settings.SetSupportZoom(true);

			web.Settings.BuiltInZoomControls = true;

			web.Settings.DisplayZoomControls = false;

			web.SetWebViewClient(new WebClient(CompatActivity));

			web.SetWebChromeClient(new WebChromeClient());

			web.SetLayerType(LayerType.Hardware, null);

			// MixedContentMode exists from API 21; compatibility mode lets a secure page load some
			// insecure content, as older WebViews did.
			if ((int)global::Android.OS.Build.VERSION.SdkInt >= 21)
			{
				web.Settings.MixedContentMode = MixedContentHandling.CompatibilityMode;
			}

			SetLabels(false);

			// ?? only covers a missing key; an empty string still reaches the next line, which
			// then uses the current user's database path.
			email = GetBundleString("email") ?? Mail.CurrentUser.Address;

			inbox = GetBundleBool("inbox");

			path = !string.IsNullOrEmpty(email) ? Folder.DataBasePath_Current_User(email) : Folder.DataBasePath_Current_User(Mail.CurrentUser.Address);

			model_mail = new MailPageViewModel(new Shared.Sydero.Android.Utilities.HockeyIHelper(), email, path, uid(), Folder.GetExternal(Folder.Folders.downloaded), Folder.Folder_Inline_File, Folder.DataBasePath_Accounts_User(), true);

			TaskHelper.StartAsyncTaskinParallel(new RefreshTaskSingleLocal_Business(this), CompatActivity);

			// item is set after the model is built, so GetTitle falls back to Label_ReadMail until
			// Init has finished.
			item = Mail.Current_Business;

			attach_bt.Click += Attach_bt_Click;
		}

		private void Attach_bt_Click(object sender, EventArgs e)
		{
			// A click toggles the sheet: a collapsed sheet is expanded and an expanded one is
			// collapsed.
			if (bottomSheetBehavior.State == BottomSheetBehavior.StateCollapsed)
			{
				bottomSheetBehavior.State = BottomSheetBehavior.StateExpanded;
			}
			else if (bottomSheetBehavior.State == BottomSheetBehavior.StateExpanded)
			{
				bottomSheetBehavior.State = BottomSheetBehavior.StateCollapsed;
			}
		}

		/// <summary>
		/// With 3 attachments, the sheet becomes non-hideable and collapses to a 40dp peek whose
		/// header reads 3 followed by the sheet title. The content gets padding of the same height
		/// so the end of the body is not hidden under the sheet. With 0, the sheet is hidden and
		/// the padding removed.
		/// </summary>
		public void InitSheet(int count)
		{
			if (count > 0)
			{
				bottomSheetBehavior.Hideable = false;

				// Converts 40 density-independent pixels to device pixels, e.g. 120 pixels at a
				// density factor of 3.
				int peakheight = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 40, Resources.DisplayMetrics);

				bottomSheetBehavior.State = BottomSheetBehavior.StateCollapsed;

				bottomSheetBehavior.PeekHeight = peakheight;

				content.SetPadding(0, 0, 0, peakheight);

				attach_bt.TextFormatted = Utility.GetIconPlusText(tfawesome, FontAwesomeManager.Awesomify(FontAwesomeIcon.Attachment), string.Format("{0} {1}", count, LanguageConstants.Attach_Sheet_Title));

				SetAttachments();

				bottomsheet.Visibility = ViewStates.Visible;
			}
			else
			{
				// The hidden state only applies to a hideable sheet, so Hideable is set first.
				bottomSheetBehavior.Hideable = true;

				bottomSheetBehavior.State = BottomSheetBehavior.StateHidden;

				content.SetPadding(0, 0, 0, 0);

				bottomsheet.Visibility = ViewStates.Gone;
			}
		}

		public override void SetLabels(bool init = false)
		{

		}

		public class WebClient : WebViewClient
		{
			private Activity context;

			public WebClient(Activity context)
			{
				this.context = context;
			}

			/// <summary>
			/// Returns true for every URL, so the WebView never loads a link itself; each scheme
			/// goes to another screen or app, and a failure shows as a toast.
			/// </summary>
			public bool action(string url)
			{

				if (url.StartsWith("mailto:"))
				{

					try
					{

						// Everything after the first colon is percent-decoded, so %20 becomes a
						// space, before EmailDetail.Parse reads it; the dialog's send button
						// closes the dialog and opens SendMail with the parsed mailbox as To.
						string decoded = System.Web.HttpUtility.UrlDecode(url.Substring(url.IndexOf(':') + 1));

						EmailDetail mailbox = EmailDetail.Parse(decoded);

						ContactInfoDialog dialog = new ContactInfoDialog(context);

						EventHandler handler = (object ob, EventArgs se) =>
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
				else if (url.StartsWith(("tel:")))
				{
					try
					{
						// ACTION_DIAL opens the dialer with the number filled in and does not
						// place the call.
						Intent callIntent = new Intent(Intent.ActionDial);

						callIntent.SetData(global::Android.Net.Uri.Parse(url));

						context.StartActivity(callIntent);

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
			/// API 24 and later call this request-based overload, older versions the string one;
			/// both route through action.
			/// </summary>
			[global::Android.Annotation.TargetApiAttribute(Value = 24)]
			public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
			{
				return action(request.Url.ToString());
			}

			public override bool ShouldOverrideUrlLoading(WebView view, string url)
			{
				return action(url);
			}

			public override void OnPageStarted(WebView view, string url, global::Android.Graphics.Bitmap favicon)
			{
				base.OnPageStarted(view, url, favicon);

			}

			public override void OnPageFinished(WebView view, string url)
			{
				base.OnPageFinished(view, url);

			}

			[global::Android.Annotation.TargetApiAttribute(Value = 24)]
			public override void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error)
			{
				base.OnReceivedError(view, request, error);

			}

			public override void OnReceivedError(WebView view, [GeneratedEnum] ClientError errorCode, string description, string failingUrl)
			{
				base.OnReceivedError(view, errorCode, description, failingUrl);
			}

			public override void OnReceivedSslError(WebView view, SslErrorHandler handler, global::Android.Net.Http.SslError error)
			{
				// Any certificate error cancels the load instead of proceeding.
				handler.Cancel();
			}
		}

		public void SetMail()
		{
			// Header and body HTML are joined and rendered as one UTF-8 page.
			web.LoadDataWithBaseURL(null, model_mail.strHeader + model_mail.strBody, "text/html", "utf-8", null);

			InitSheet(model_mail.AttachCount);

			if (model_mail.Mail.Inline_Count > 0)
			{
				TaskHelper.Run_DownloadInlineTask(CompatActivity, uid(), email);
			}
		}

		/// <summary>
		/// e indexes model_mail.MailAttachments, the list the adapter was built from. Exist holds a
		/// state string: View opens the downloaded file by name plus extension, Download fetches it
		/// by Uuid for this account when the app reports a working connection, and any other value
		/// does nothing.
		/// </summary>
		private void Adapter_attachment_ItemClick(object sender, int e)
		{

			try
			{
				MailAttachments item = model_mail.MailAttachments[e];

				string filename = item.FileName + item.FileExtension;

				if (item.Exist == "View")
				{
					Utility.viewfiledownloaded(filename, CompatActivity);
				}
				else if (item.Exist == "Download")
				{
					if (((App)CompatActivity.ApplicationContext).IsInternetWorking)
					{
						TaskHelper.Run_DownloadTask(CompatActivity, item.Uuid, email);
					}
					else
					{
						Toast.MakeText(CompatActivity, LanguageConstants.Toast_Internet_NotWorking, ToastLength.Short).Show();
					}
				}
			}

			catch (global::Java.Lang.Exception ex)
			{
				Toast.MakeText(CompatActivity, ex.Message, ToastLength.Short).Show();
			}
		}

		public override string GetTitle()
		{
			// Falls back to Label_ReadMail while item or its Business is null.
			return item != null && item.Business != null ? item.Business.Title : LanguageConstants.Label_ReadMail;
		}

		public override void OnResume()
		{
			base.OnResume();

			backHandlerInterface.SetTitle(GetTitle());

			// On each resume with attachments, their state is re-read from the model and the list
			// rebuilt, so the View and Download labels match the current files.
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
		/// Reads the mail id passed under the Body key, which the mail list fills with the mail's
		/// Uuid.
		/// </summary>
		public string uid()
		{
			string uid = GetBundleString("Body");

			return uid;
		}

		public void SetAttachments()
		{

			try
			{
				// Each call makes a new adapter and layout manager and attaches the click handler
				// to the new adapter; any error here is swallowed.
				adapter_attachment = new MailInboxAttachmentAdapter(CompatActivity, model_mail.MailAttachments);

				ScrollingLinearLayoutManager layoutManager = new ScrollingLinearLayoutManager(CompatActivity, LinearLayoutManager.Horizontal, false, 1000);

				listview_attachment.SetLayoutManager(layoutManager);

				listview_attachment.SetAdapter(adapter_attachment);

				adapter_attachment.NotifyDataSetChanged();

				adapter_attachment.ItemClick += Adapter_attachment_ItemClick;
			}
			catch (Exception)
			{
			}
		}
	}
}
