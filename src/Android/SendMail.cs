using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using MimeKit;
using Newtonsoft.Json;
using Taldabex.Controls;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// The compose screen for new mails, replies, reply-alls and forwards. Send checks the fields,
    /// asks about SMS copies when a recipient is a phone number, and hands the message to
    /// GetSmsUsers_Task_Offline, which queues it in the outbox and starts the send task.
    /// Extras: "MessageType" (Reply, ReplyAll, Forward or PushString with "PushSubject" and
    /// "PushBody"), "To" (one address) and "Uid" (the stored mail a reply or forward is for, used
    /// when no prepared message is waiting).
    /// </summary>
    [Activity(Label = "Wondermail", Theme = "@style/Theme.AppCompat.Light.NoActionBar.FullScreen", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SendMail : AppCompatActivity, IContactSuggestion, IContactNumbers, ITokenListener<string>
    {
        const int RequestAttachment = 1001;

        Taldabex.Controls.MultiAutoCompleteTextView et_to, et_cc;
        Taldabex.Controls.MultiAutoCompleteTextView activefield;
        EditText et_subject, et_body;
        TextView tv_quoted, action_send;
        RecyclerView list_suggestions, list_attachments;

        List<EmailDetail> suggestions = new List<EmailDetail>();
        List<EmailDetail> allcontacts = new List<EmailDetail>();
        List<string> attachments = new List<string>();
        List<SIcon> attachicons = new List<SIcon>();
        SendIconsAdapter attachadapter;

        string messagetype = "New";
        string pushbody = string.Empty;
        OfflineSend prepared;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            App.InitLogin(false);
            if (Mail.CurrentUser == null)
            {
                // Composing needs a signed-in account; the main screen shows the sign-in.
                StartActivity(new Intent(this, typeof(MainActivity)));
                Finish();
                return;
            }
            var country = Utility.GetSavedReference(this, "Language_Key", "Language_English");
            LanguageConstants.GetLabels(country);
            SetContentView(Resource.Layout.Activity_SendMail);
            Title = LanguageConstants.Label_ComposeMail;

            et_to = FindViewById<Taldabex.Controls.MultiAutoCompleteTextView>(Resource.Id.to);
            et_cc = FindViewById<Taldabex.Controls.MultiAutoCompleteTextView>(Resource.Id.cc);
            et_subject = FindViewById<EditText>(Resource.Id.subject);
            et_body = FindViewById<EditText>(Resource.Id.body);
            tv_quoted = FindViewById<TextView>(Resource.Id.text_quoted);
            action_send = FindViewById<TextView>(Resource.Id.button_send);
            list_suggestions = FindViewById<RecyclerView>(Resource.Id.list_suggestions);
            list_attachments = FindViewById<RecyclerView>(Resource.Id.list_attachments);

            et_to.Hint = LanguageConstants.Hint_To;
            et_cc.Hint = LanguageConstants.Hint_CC;
            et_subject.Hint = LanguageConstants.Hint_Subject;
            et_body.Hint = LanguageConstants.Hint_WriteEmail;

            et_to.SetTokenListener(this);
            et_cc.SetTokenListener(this);
            et_to.TextChanged += (sender, e) => Recipient_TextChanged(et_to);
            et_cc.TextChanged += (sender, e) => Recipient_TextChanged(et_cc);
            action_send.Text = LanguageConstants.Action_SendMail;
            action_send.Click += (sender, e) => Send();

            list_suggestions.SetLayoutManager(new LinearLayoutManager(this));
            list_suggestions.Visibility = ViewStates.Gone;
            list_attachments.SetLayoutManager(new LinearLayoutManager(this, LinearLayoutManager.Horizontal, false));
            attachadapter = new SendIconsAdapter(this, attachicons);
            attachadapter.ItemClick += Attachment_ItemClick;
            list_attachments.SetAdapter(attachadapter);
            list_attachments.Visibility = ViewStates.Gone;

            ReadIntent(Intent);

            // Loads the suggestion list once, importing the device's contacts on first use.
            TaskHelper.StartAsyncTaskinParallel(new ContactsSuggestionsLocal(this, string.Empty, false, this), this);
            Utility.UpdateHockeyScreen("SendMail", Mail.CurrentUser.Address, true);
        }

        /// <summary>
        /// Fills the fields from the extras and from the reply or forward prepared by
        /// ReplyTaskOffline / ForwardTaskOffline.
        /// </summary>
        void ReadIntent(Intent intent)
        {
            var type = intent.GetStringExtra("MessageType");
            var uid = intent.GetStringExtra("Uid");
            string path = Folder.DataBasePath_Current_User(Mail.CurrentUser.Address);
            try
            {
                switch (type)
                {
                    case "Reply":
                    case "ReplyAll":
                        messagetype = type;
                        prepared = Mail.ReplyMessage_OfflineSend;
                        if (prepared == null && !string.IsNullOrEmpty(uid))
                        {
                            prepared = new SmtpTasks(new Utilities.HockeyIHelper()).ReplyOffline(uid, path, type == "ReplyAll");
                        }
                        Mail.ReplyMessage_OfflineSend = null;
                        if (prepared != null)
                        {
                            // The prepared row keeps the original sender in From and the original
                            // recipients in To and CC; the reply goes back to the sender, a
                            // reply-all also to the others except this account.
                            AddRecipients(et_to, prepared.From);
                            if (type == "ReplyAll")
                            {
                                AddRecipients(et_to, prepared.To);
                                AddRecipients(et_cc, prepared.CC);
                            }
                        }
                        break;
                    case "Forward":
                        messagetype = type;
                        prepared = Mail.ForwardMessage_OfflineSend;
                        if (prepared == null && !string.IsNullOrEmpty(uid))
                        {
                            prepared = new SmtpTasks(new Utilities.HockeyIHelper()).ForwardOffline(uid, path);
                        }
                        Mail.ForwardMessage_OfflineSend = null;
                        if (prepared != null)
                        {
                            AddForwardAttachments(prepared, path);
                        }
                        break;
                    case "PushString":
                        et_subject.Text = intent.GetStringExtra("PushSubject") ?? string.Empty;
                        pushbody = intent.GetStringExtra("PushBody") ?? string.Empty;
                        tv_quoted.TextFormatted = Utility.GetFormatted(pushbody);
                        tv_quoted.Visibility = ViewStates.Visible;
                        break;
                }
                if (prepared != null)
                {
                    et_subject.Text = prepared.Subject ?? string.Empty;
                    tv_quoted.TextFormatted = Utility.GetFormatted(prepared.Body ?? string.Empty);
                    tv_quoted.Visibility = ViewStates.Visible;
                }
                else if (type != "PushString")
                {
                    messagetype = "New";
                    tv_quoted.Visibility = ViewStates.Gone;
                }
                var to = intent.GetStringExtra("To");
                if (!string.IsNullOrEmpty(to))
                {
                    AddRecipients(et_to, to);
                }
            }
            catch (Exception e)
            {
                messagetype = "New";
                prepared = null;
                Utility.UpdateHockey("SendMailError", new Dictionary<string, string>()
                {
                    { "Id", Mail.CurrentUser.Address },
                    { "Method", "ReadIntent" },
                    { "Error", e.Message }
                }, true);
                Toast.MakeText(this, e.Message, ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// Adds every address of a comma-separated list to the field, leaving out this account and
        /// addresses already in the field.
        /// </summary>
        void AddRecipients(Taldabex.Controls.MultiAutoCompleteTextView field, string list)
        {
            if (string.IsNullOrWhiteSpace(list))
            {
                return;
            }
            var me = Mail.CurrentUser.Address.ToLower();
            foreach (var entry in list.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                MailboxAddress mailbox;
                if (!MailboxAddress.TryParse(entry.Trim(), out mailbox) || mailbox.Address.ToLower() == me)
                {
                    continue;
                }
                var token = Token(mailbox.Name, mailbox.Address);
                if (!field.Objects.Any(x => x.IndexOf(mailbox.Address, StringComparison.OrdinalIgnoreCase) >= 0))
                {
                    field.AddObject(token);
                }
            }
        }

        /// <summary>
        /// The original's downloaded attachment files go with the forward (ForwardOffline only lists
        /// them in the quoted text).
        /// </summary>
        void AddForwardAttachments(OfflineSend forward, string path)
        {
            if (string.IsNullOrEmpty(forward.MailReference))
            {
                return;
            }
            var refe = JsonConvert.DeserializeObject<MailReference>(forward.MailReference);
            var key = string.Format("{0}_{1}", refe.folder, refe.uid);
            foreach (var item in new MailSqlite().GetItemAttachments_Sqlite(path, key))
            {
                if (!string.IsNullOrEmpty(item.Path) && File.Exists(item.Path))
                {
                    AddAttachment(item.Path);
                }
            }
        }

        static string Token(string name, string address)
        {
            // Commas separate the entries, so they cannot stay in a display name.
            name = (name ?? string.Empty).Replace(",", " ").Trim();
            return string.IsNullOrEmpty(name) ? address : new MailboxAddress(name, address).ToString();
        }

        void Recipient_TextChanged(Taldabex.Controls.MultiAutoCompleteTextView field)
        {
            activefield = field;
            var filter = field.CurrentCompletionText().Trim();
            if (filter.Length == 0)
            {
                ShowSuggestions(new List<EmailDetail>());
                return;
            }
            TaskHelper.StartAsyncTaskinParallel(new NumberTaskLocal(this, filter), this);
        }

        public void onContactsChanged(List<EmailDetail> contacts)
        {
            // A late answer for text that has since changed is dropped.
            if (activefield == null || activefield.CurrentCompletionText().Trim().Length == 0)
            {
                ShowSuggestions(new List<EmailDetail>());
                return;
            }
            ShowSuggestions(contacts);
        }

        public void onContactSuggestionChanged(List<EmailDetail> suggestions)
        {
            allcontacts = suggestions ?? new List<EmailDetail>();
        }

        void ShowSuggestions(List<EmailDetail> list)
        {
            suggestions = (list ?? new List<EmailDetail>()).Where(x => !string.IsNullOrEmpty(x.Email_Address)).Take(20).ToList();
            var adapter = new ChipsNumberAdapter(this, suggestions.Select(x => string.IsNullOrEmpty(x.Email_Name) || x.Email_Name == x.Email_Address ? x.Email_Address : string.Format("{0} <{1}>", x.Email_Name, x.Email_Address)).ToList());
            adapter.ItemClick += Suggestion_ItemClick;
            list_suggestions.SetAdapter(adapter);
            list_suggestions.Visibility = suggestions.Count > 0 ? ViewStates.Visible : ViewStates.Gone;
        }

        void Suggestion_ItemClick(object sender, int position)
        {
            if (activefield == null || position < 0 || position >= suggestions.Count)
            {
                return;
            }
            var item = suggestions[position];
            activefield.AddObject(Token(item.Email_Name == item.Email_Address ? null : item.Email_Name, item.Email_Address));
        }

        public void OnTokenAdded(string token)
        {
            ShowSuggestions(new List<EmailDetail>());
        }

        public void OnTokenRemoved(string token)
        {
            // The fields are read when sending, so a removed entry needs nothing more here.
        }

        void AddAttachment(string file)
        {
            if (attachments.Contains(file))
            {
                return;
            }
            var info = new FileInfo(file);
            attachments.Add(file);
            attachicons.Add(new SIcon()
            {
                Icon = Resource.Drawable.Document_chart_100px,
                Title = string.Format("{0} ({1})", info.Name, HtmlUtilities.filesize(Convert.ToDouble(info.Length)))
            });
            attachadapter.NotifyDataSetChanged();
            list_attachments.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Tapping an attachment takes it off the mail.
        /// </summary>
        void Attachment_ItemClick(object sender, int position)
        {
            if (position < 0 || position >= attachments.Count)
            {
                return;
            }
            attachments.RemoveAt(position);
            attachicons.RemoveAt(position);
            attachadapter.NotifyDataSetChanged();
            list_attachments.Visibility = attachments.Count > 0 ? ViewStates.Visible : ViewStates.Gone;
        }

        void PickAttachment()
        {
            Intent intent = new Intent(Intent.ActionGetContent);
            intent.SetType("*/*");
            intent.AddCategory(Intent.CategoryOpenable);
            if (PackageManager.ResolveActivity(intent, 0) != null)
            {
                StartActivityForResult(intent, RequestAttachment);
            }
            else
            {
                Toast.MakeText(this, LanguageConstants.Action_Attachment + ": no file picker", ToastLength.Short).Show();
            }
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == RequestAttachment && resultCode == Result.Ok && data != null && data.Data != null)
            {
                var path = data.Data.Path;
                if (!string.IsNullOrEmpty(path) && File.Exists(path))
                {
                    AddAttachment(path);
                }
            }
        }

        /// <summary>
        /// Turns the field's entries into addresses: a phone number becomes the number's mailbox
        /// (AppConfig.AddDefaultDomain). Entries that are neither are returned in invalid.
        /// </summary>
        List<MailboxAddress> GetRecipients(Taldabex.Controls.MultiAutoCompleteTextView field, List<string> invalid)
        {
            var list = new List<MailboxAddress>();
            foreach (var entry in field.Objects)
            {
                var digits = entry.Replace(" ", string.Empty).TrimStart('+');
                MailboxAddress mailbox;
                if (digits.Length >= 10 && digits.All(x => Char.IsDigit(x)))
                {
                    list.Add(new MailboxAddress(digits, AppConfig.AddDefaultDomain(digits)));
                }
                else if (MailboxAddress.TryParse(entry, out mailbox) && mailbox.Address.Contains("@"))
                {
                    list.Add(mailbox);
                }
                else
                {
                    invalid.Add(entry);
                }
            }
            return list;
        }

        /// <summary>
        /// Phone-number recipients: mailboxes on the app's own domains whose local part is a number.
        /// </summary>
        static List<string> GetNumbers(IEnumerable<MailboxAddress> recipients)
        {
            return recipients.Where(x => AppConfig.WondermailDomains.Any(d => x.Domain.Equals(d, StringComparison.OrdinalIgnoreCase))
                    && x.LocalPart.Length >= 10 && x.LocalPart.All(c => Char.IsDigit(c)))
                .Select(x => x.LocalPart).Distinct().ToList();
        }

        void Send()
        {
            var invalid = new List<string>();
            var tos = GetRecipients(et_to, invalid);
            var ccs = GetRecipients(et_cc, invalid);
            if (tos.Count == 0 || invalid.Count > 0)
            {
                Toast.MakeText(this, invalid.Count > 0 ? string.Format("{0}: {1}", LanguageConstants.SendMail_Toast_Empty_To, string.Join(", ", invalid)) : LanguageConstants.SendMail_Toast_Empty_To, ToastLength.Short).Show();
                return;
            }
            bool nosubject = string.IsNullOrWhiteSpace(et_subject.Text);
            bool nobody = string.IsNullOrWhiteSpace(et_body.Text);
            if (nosubject && nobody)
            {
                Toast.MakeText(this, LanguageConstants.SendMail_Toast_BothEmpty, ToastLength.Short).Show();
                return;
            }
            if (nobody || nosubject)
            {
                // Nothing is queued unless the user agrees to send without a description / title.
                new global::Android.Support.V7.App.AlertDialog.Builder(this)
                    .SetMessage(nobody ? LanguageConstants.SendMail_Toast_SubjectButNoBody : LanguageConstants.SendMail_Toast_NoSubjectButBody)
                    .SetPositiveButton(LanguageConstants.SendMail_Toast_Action_Ok, (sender, e) => AskSms(tos, ccs))
                    .SetNegativeButton(LanguageConstants.SendMail_Toast_Action_Cancel, (sender, e) => { })
                    .Show();
                return;
            }
            AskSms(tos, ccs);
        }

        /// <summary>
        /// With phone-number recipients, SMS copies go out when "Auto Send SMS" is on; otherwise
        /// the user is asked. Either answer queues the mail.
        /// </summary>
        void AskSms(List<MailboxAddress> tos, List<MailboxAddress> ccs)
        {
            var numbers = GetNumbers(tos.Concat(ccs));
            if (numbers.Count == 0)
            {
                Queue(tos, ccs, false);
                return;
            }
            if (Utility.GetSavedReference(this, Constants.SMSASkDefault, "false") == "true")
            {
                Queue(tos, ccs, true);
                return;
            }
            var dialog = new SendSmsDialog(this);
            dialog.createdialogue(LanguageConstants.Dialogue_Sms_Title, LanguageConstants.Dialogue_Sms_Descriptionwithno + string.Join(", ", numbers),
                LanguageConstants.Dialogue_Sms_Cancel, LanguageConstants.Dialogue_Sms_Confirm,
                (sender, e) => { dialog.dismissdialogue(); Queue(tos, ccs, true); },
                (sender, e) => { dialog.dismissdialogue(); Queue(tos, ccs, false); });
        }

        void Queue(List<MailboxAddress> tos, List<MailboxAddress> ccs, bool confirm)
        {
            var message = prepared ?? new OfflineSend()
            {
                Uid = DateTime.UtcNow.ToFileTimeUtc(),
                DateTime = DateTime.Now.ToString()
            };
            message.MessageType = messagetype;
            message.From = Mail.CurrentUser.ToString();
            message.To = string.Join(",", tos.Select(x => x.ToString()));
            message.CC = string.Join(",", ccs.Select(x => x.ToString()));
            message.Subject = et_subject.Text ?? string.Empty;
            // The typed text only: a reply or forward keeps the original in MailReference, and the
            // outbox rebuilds the quoted part from it. A shared item's HTML is part of the mail.
            message.Body = System.Net.WebUtility.HtmlEncode(et_body.Text ?? string.Empty).Replace("\n", "<br/>") + pushbody;
            message.Attachments = string.Join(",", attachments);
            message.Is_Confirm = confirm;
            message.Is_MailSent = false;
            message.Is_SMSSent = false;
            message.Is_Copied = false;
            TaskHelper.StartAsyncTaskinParallel(new GetSmsUsers_Task_Offline(this, message, action_send), this);
        }

        public void hidekeyboard()
        {
            var imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
            var view = CurrentFocus ?? et_body;
            imm.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.None);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_compose, menu);
            menu.FindItem(Resource.Id.menu_compose_attach)?.SetTitle(LanguageConstants.Action_Attachment);
            menu.FindItem(Resource.Id.menu_compose_send)?.SetTitle(LanguageConstants.Action_SendMail);
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.menu_compose_send:
                    Send();
                    return true;
                case Resource.Id.menu_compose_attach:
                    PickAttachment();
                    return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
