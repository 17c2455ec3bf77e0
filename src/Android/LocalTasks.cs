/*
 * Runs local database-backed loads for the mail, settings and business screens as Android
 * AsyncTasks. Each constructor keeps its fragment or activity and creates a LoadingDialog.
 * OnPreExecute shows the dialog on the UI thread, DoInBackground reads through MailSqlite from the
 * current user's or the accounts database path, and OnPostExecute hands the collected data to the
 * UI and hides the dialog. Results pass from the background step to the UI step in instance
 * fields, because every DoInBackground here returns null. Most tasks catch background exceptions
 * so that OnPostExecute still runs and the dialog is still dismissed.
 */
using System;
using System.Linq;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Android.Support.V7.Widget;
using System.Collections.Generic;
using Android.Support.V7.App;
using Shared.Sydero.Dashboard;
using Newtonsoft.Json;
using Shared.Sydero.BusinessMailModel;
using Android.Support.Design.Widget;
using System.IO;
using Android.Content;
using Android.Graphics;
using Android.Support.V4.Widget;
using Android.Support.V4.Content;
using System.Collections.Concurrent;
using Shared.Sydero.Android.Utilities;
using Newtonsoft.Json.Linq;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// Loads the outgoing mails stored locally for Fragment_SentLocal, newest first, and passes
    /// them to SetMails.
    /// </summary>
    public class RefreshTaskSentLocal : AsyncTask
    {
        Fragment_SentLocal context;
        /// <summary>
        /// Starts as an empty list in the constructor, so if the background read or sort throws,
        /// SetMails still receives an empty list rather than null.
        /// </summary>
        List<OfflineSend> items;
        String result;

        LoadingDialog progdialog;

        protected override void OnPreExecute()
        {

            result = "Getting Mails !";
            progdialog.Show(LanguageConstants.Toast_Loading_Mails, true, false);
        }

        public RefreshTaskSentLocal(Fragment_SentLocal context)
        {
            this.context = context;
            this.items = new List<OfflineSend>();
            progdialog = new LoadingDialog(context.CompatActivity);
        }
        protected override void OnProgressUpdate(params Java.Lang.Object[] values)
        {
            base.OnProgressUpdate(values);
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            try
            {
                var mailsqlite = new MailSqlite();

                // Orders by parsing each DateTime string; one unparsable value throws, the
                // assignment is skipped and items keeps the empty list. Mail.CurrentUser must be
                // set before the task runs.
                items = mailsqlite.GetList_OfflineSend_Short(Folder.DataBasePath_Current_User(Mail.CurrentUser.Address)).OrderByDescending(x => DateTime.Parse(x.DateTime)).ToList();




            }
            catch (Exception e)
            {
                // Catching here lets OnPostExecute run normally, so the dialog is dismissed even
                // after a failed read.
                result = e.Message;
            }
            return null;
        }

        protected override void OnPostExecute(Java.Lang.Object result)
        {
            // The detached check keeps data out of a fragment that is no longer attached, but the
            // dialog is hidden either way.
            if ((context != null) && (!context.IsDetached))
            {
                context.SetMails(items);
            }

            progdialog.Hide();
        }
    }

    /// <summary>
    /// Fills the detail fragment's view model off the UI thread, then asks the fragment to render
    /// it.
    /// </summary>
    public class RefreshTaskSingleLocal_Business : AsyncTask
    {
        Fragment_BusinessMailDetail context;

        LoadingDialog progdialog;

        protected override void OnPreExecute()
        {
            progdialog.Show(LanguageConstants.Toast_Loading_Mail, true, false);
        }

        public RefreshTaskSingleLocal_Business(Fragment_BusinessMailDetail context)
        {
            this.context = context;
            progdialog = new LoadingDialog(context.CompatActivity);

        }
        protected override void OnProgressUpdate(params Java.Lang.Object[] values)
        {
            base.OnProgressUpdate(values);
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            try
            {
                // Any failure in InitializeViewModel is discarded without a record, so SetMail
                // runs with whatever state the model reached.
                context.model_mail.InitializeViewModel();
            }
            catch (Exception)
            {
            }
            return null;
        }

        protected override void OnPostExecute(Java.Lang.Object result)
        {
            context.SetMail();
            progdialog.Hide();
        }
    }

    /// <summary>
    /// Builds a full HTML page and an attachment list for one outgoing mail stored locally, loads
    /// the page into the given WebView and hands the attachments to the fragment's sheet.
    /// </summary>
    public class RefreshTaskSingleLocalSent : AsyncTask
    {
        string result;
        long uid;
        Fragment_SentLocal_MailDetail context;
        WebView web;
        /// <summary>
        /// strHeader holds the opening html, styles and header rows, and strBody holds the body and
        /// closing tags. C# treats null as empty in concatenation, so a failure before either is
        /// set yields a shorter or empty page, not an exception.
        /// </summary>
        string strHeader, strBody;
        OfflineSend mail;
        /// <summary>
        /// Filled in DoInBackground with one entry per comma-separated path in mail.Attachments.
        /// </summary>
        List<MailAttachments> atttach;
        LoadingDialog progdialog;



        protected override void OnPreExecute()
        {

            result = "Getting Mail";
            progdialog.Show(LanguageConstants.Toast_Loading_Mail, true, false);
        }

        public RefreshTaskSingleLocalSent(Fragment_SentLocal_MailDetail context, long uid, WebView web)
        {
            this.context = context;
            this.uid = uid;
            this.web = web;
            this.atttach = new List<MailAttachments>();
            progdialog = new LoadingDialog(context.CompatActivity);

        }
        protected override void OnProgressUpdate(params Java.Lang.Object[] values)
        {
            base.OnProgressUpdate(values);
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            try
            {
                var folderpath = Folder.DataBasePath_Current_User(Mail.CurrentUser.Address);
                var mailsqlite = new MailSqlite();
                // uid selects the offline send; folderpath is reused below for the reply and
                // forward lookups.
                mail = mailsqlite.GetSingle_OfflineSend(uid, folderpath);

                // Labels are reloaded from the saved language preference, with Language_English as
                // the default, so the header captions below match the user's language.
                var country = Utility.GetSavedReference(context.Activity, "Language_Key", "Language_English");
                LanguageConstants.GetLabels(country);
                // A parse failure jumps to the outer catch before strHeader is assigned, leaving
                // both strHeader and strBody null.
                DateTime EmailDateTime = DateTime.Parse(mail.DateTime);

                // The mailhead classes lay out the header rows, and the yellow, green, purple and
                // pink classes tint each caption.
                var style_mailhead = "<style type=\"text/css\"> *, *:before, *:after { box-sizing: border-box;} .mailhead_cont{box-sizing:border-box;margin:0px;padding:2.5px;background:#fff;display:block;border-bottom:1px solid #ddd; }.mailhead .subject{font-size:18px;font-family:sans-serif;padding:0px 0px 2.5px 0px;display:block;margin:1px;color:#000;border-bottom:1px solid #ddd;font-weight:normal;}.mailhead{box-sizing:border-box;margin:0px;padding:2.5px;display:block;}.mailhead .mailtitle{font-size:12px;font-family:sans-serif;padding:0;display:block;margin:1px;font-weight: normal;}.mailhead .maildesc{font-size:14px;font-family:sans-serif-light;color:#000padding:0;display:block;margin:1px;color:#222;font-weight: normal;}.yellow{color:#D2AE1B;}.green{ color:#20BAA6;}.purple{  color:#4E3889;}.pink{ color:#DF338F;} </style>";

                var style_chip = "<style type=\"text/css\"> .chip {min-width:40px;text-align:center;font-family:sans-serif-light; text-decoration:none !important;display:inline-block !important;padding:0 8px !important; height:25px !important;font-size:12px !important;line-height:25px !important;border-radius:12.5px !important;background-color:#fff ;color:#f1f1f1;margin:1.0px 1px 1.0px 1px !important;box-shadow: 1px 1px 1px #e9e9e9 !important;} </style>";

                var style_anchor = "<style type =\"text/css\"> a{ font-family:sans-serif;text-decoration:none !important;color:#4E3889 !important;} </style>";

                var style_body = "<style type=\"text/css\">html{box-sizing:border-box;font-size:15px;font-family:sans-serif;} body{box-sizing:border-box;font-size:15px;font-family:sans-serif;}p{font-size:15px; font-family:sans-serif;} </style>";


                // The viewport meta tag sets the page to device width and turns off user zoom.
                strHeader = "<html><meta name=\"viewport\" content=\"width=device-width;initial-scale=1.0; maximum-scale=2.0; minimum-scale=0.5; user-scalable=0;\" />";
                strHeader += "<head>" + (style_chip) + (style_mailhead) + (style_body) + "</head>";

                strHeader += "<body>";
                // The subject is HTML-encoded so that characters such as < or & show as text;
                // From, To and CC go through the HtmlUtilities link helpers instead of being
                // encoded here.
                strHeader += string.Format("<div class='mailhead_cont'><p class='mailhead'><span class='mailtitle yellow'>{0}</span><span class='subject'>{1}</span></p>", LanguageConstants.Mail_Header_Subject, System.Net.WebUtility.HtmlEncode(mail.Subject));


                // The same EmailDateTime fills both placeholders: {1:t} gives the short time and
                // the second pattern gives the abbreviated weekday, abbreviated month, day and
                // four-digit year, all in the current culture.
                strHeader += string.Format("<p class='mailhead'><span class='mailtitle green'>{0}</span><span class='maildesc'>{1:t}, {1:ddd, MMM d, yyyy}</span></p>", LanguageConstants.Mail_Header_Date, EmailDateTime);

                strHeader += string.Format("<p class='mailhead'><span class='mailtitle purple'>{0}</span><span class='maildesc'>{1}</span></p>", LanguageConstants.Mail_Header_From, HtmlUtilities.LinkfyFromFull(mail.From));

                strHeader += string.Format("<p class='mailhead'><span class='mailtitle pink'>{0}</span><span class='maildesc'>{1}</span></p>", LanguageConstants.Mail_Header_To, HtmlUtilities.LinkfyTosFull(mail.To));


                // The CC row appears only when CC holds some non-whitespace text;
                // IsNullOrWhiteSpace alone already covers the null and empty cases.
                strHeader = strHeader + (string.IsNullOrEmpty(mail.CC) || string.IsNullOrWhiteSpace(mail.CC) ? string.Empty :
                string.Format("<p class='mailhead'><span class='mailtitle pink'>{0} :</span><span class='maildesc'>{1}</span></p>", LanguageConstants.Mail_Header_CC, HtmlUtilities.LinkfyTosFull(mail.CC)));

                strHeader += "</p>";


                try
                {
                    // MailReference is JSON carrying folder, uid and type. When it is present, the
                    // body of the mail it points to is appended after this mail's own body.
                    if (!string.IsNullOrEmpty(mail.MailReference))
                    {
                        MailReference refe = JsonConvert.DeserializeObject<MailReference>(mail.MailReference);

                        string extrabody = string.Empty;

                        // Joins folder and uid with an underscore, so folder Inbox and uid 42 give
                        // the key Inbox_42.
                        string key = string.Format("{0}_{1}", refe.folder, refe.uid);
                        SmtpTasks task = new SmtpTasks(new HockeyIHelper());

                        // reply and replyall both call ReplyOffline, with false or true as the
                        // last argument, and forward calls ForwardOffline. A null result, or any
                        // other type value, adds nothing.
                        switch (refe.type)
                        {
                            case "reply":
                                OfflineSend ReplyOff = task.ReplyOffline(key, folderpath, false);
                                extrabody = ReplyOff == null ? string.Empty : ReplyOff.Body;
                                break;
                            case "replyall":
                                OfflineSend ReplyAllOff = task.ReplyOffline(key, folderpath, true);
                                extrabody = ReplyAllOff == null ? string.Empty : ReplyAllOff.Body;
                                break;
                            case "forward":
                                OfflineSend Off = task.ForwardOffline(key, folderpath);
                                extrabody = Off == null ? string.Empty : Off.Body;
                                break;

                        }
                        // strBody starts out null, and += on a null string yields just the
                        // right-hand side.
                        this.strBody += "<p>" + mail.Body + extrabody + "</p></body></html>";
                    }
                    else
                    {
                        this.strBody += "<p>" + mail.Body + "</p></body></html>";
                    }

                }
                catch (Exception)
                {
                    // If reading the reference fails, for example on malformed JSON, the page
                    // still shows the mail's own body without the appended part.
                    this.strBody += "<p>" + mail.Body + "</p></body></html>";
                }



                if (mail.Attachments != null)
                {
                    // RemoveEmptyEntries drops empty pieces, so a,,b gives two paths and an empty
                    // string gives none.
                    var files = mail.Attachments.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    if (files.Count() > 0)
                    {
                        foreach (var file in files)
                        {
                            // FileInfo.Length reads the file on disk and throws when the file is
                            // missing. That throw leaves the loop through the outer catch, keeping
                            // the attachments already added and the page already built.
                            var info = new System.IO.FileInfo(file);
                            // Each attachment gets a new random Guid as Uid, so the Uids change on
                            // every load of the same mail.
                            atttach.Add(new MailAttachments()
                            {
                                Uid = Guid.NewGuid().ToString(),
                                FileName = info.Name,
                                Path = file,
                                FileExtension = info.Extension,
                                FileSize = HtmlUtilities.filesize(Convert.ToDouble(info.Length)),
                            });
                        }
                    }
                }



                result = "Sucess Getting Mail !";


            }
            catch (Exception e)
            {
                result = e.Message;
            }
            return null;
        }

        protected override void OnPostExecute(Java.Lang.Object result)
        {
            // Loads the page with a null base URL as utf-8 text/html. This runs before the
            // fragment check, so the WebView is filled even when the fragment is being removed.
            web.LoadDataWithBaseURL(null, (this.strHeader + this.strBody), "text/html", "utf-8", null);

            // InitSheet is skipped when the fragment is detached or being removed.
            if ((context != null) && (!context.IsDetached && !context.IsRemoving))
            {
                context.InitSheet(atttach, mail);
            }

            progdialog.Hide();
        }

    }

    /// <summary>
    /// Builds the settings rows from saved preferences and account state, then gives the list to
    /// Fragment_Settings.
    /// </summary>
    public class SettingsTaskLocal : AsyncTask
    {
        Fragment_Settings setting;
        string result;
        LoadingDialog progdialog;
        RecyclerView settingslist;
        /// <summary>
        /// Starts empty; if building the rows throws, for instance in bool.Parse, the fragment
        /// receives this empty list.
        /// </summary>
        List<SettingPref> getsettings;
        protected override void OnPreExecute()
        {

            result = "Initializing Settings!";
            progdialog.Show(LanguageConstants.Toast_Loading_Settings, true, false);
        }


        public SettingsTaskLocal(Fragment_Settings setting, RecyclerView settingslist)
        {
            this.setting = setting;
            this.settingslist = settingslist;
            this.getsettings = new List<SettingPref>();
            progdialog = new LoadingDialog(setting.CompatActivity);

        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            try
            {

                // Reloading labels first means each Title below takes the text for the saved
                // language.
                var country = Utility.GetSavedReference(setting.Activity, "Language_Key", "Language_English");
                LanguageConstants.GetLabels(country);


                // Reads the same preference again; its raw stored value becomes the row's Value.
                var language = Utility.GetSavedReference(setting.Activity, "Language_Key", "Language_English");

                var setlang = new SettingPref()
                {
                    Tint = "#767676",
                    ImageIcon = Resource.Drawable.ic_flag_black_24dp,
                    Uid = "2",
                    Icon = FontAwesomeManager.Awesomify(FontAwesomeIcon.Translate),
                    Title = LanguageConstants.Settings_Language,
                    Value = language,
                    Category = "Settings_Category_Type_Dialogue",
                    Category_Icon = Utility.CompareAndReturnString(language, "Language_English", "English", "Language_Hindi", "हिंदी"),
                    Category_Icon_Color = ColorHelper.Color_Purple,
                    Category_Icon_Size = "14",
                };

                // Toggle rows keep the stored string as Value and parse it to choose the on or off
                // icon and the colour: green for true, #CCCCCC for false. bool.Parse accepts only
                // true or false, ignoring case and surrounding whitespace, so any other stored
                // value throws and abandons the whole list.
                string push = Utility.GetSavedReference(setting.Activity, "Settings_Value_Push", "true");
                var setpush = new SettingPref()
                {
                    ImageIcon = Resource.Drawable.ic_notifications_active_black_24dp,
                    Uid = "3",
                    Icon = FontAwesomeManager.Awesomify(FontAwesomeIcon.Push_cloud),
                    Title = LanguageConstants.Settings_Notifications_Galvevel,
                    Value = push,
                    Category = "Settings_Category_Type_Toggle",
                    Category_Icon = FontAwesomeManager.Awesomify(bool.Parse(push) ? FontAwesomeIcon.Toggle_On : FontAwesomeIcon.Toggle_Off),
                    Category_Icon_Color = bool.Parse(push) ? ColorHelper.Color_Green : "#CCCCCC",
                    Category_Icon_Size = "28"
                };


                var setacc = new SettingPref()
                {
                    Tint = "#767676",
                    ImageIcon = Resource.Drawable.ic_account_circle_black_24dp_0,
                    Uid = "4",
                    Icon = FontAwesomeManager.Awesomify(FontAwesomeIcon.User),
                    Title = LanguageConstants.Settings_Accounts,
                    Value = Mail.CurrentUser.Address,
                    Category = "Settings_Category_Type_Text",
                    Category_Icon = FontAwesomeManager.Awesomify(FontAwesomeIcon.Sliders),
                    Category_Icon_Color = ColorHelper.Color_Yellow,
                    Category_Icon_Size = "28"
                };



                // The two account-specific push toggles default to false, unlike the general push
                // toggle above, which defaults to true.
                string pushgmail = Utility.GetSavedReference(setting.Activity, "Settings_Key_Push_Gmail", "false");
                var setpushgmail = new SettingPref()
                {
                    ImageIcon = Resource.Drawable.GoogleLogo,
                    Uid = "7",
                    Icon = FontAwesomeManager.Awesomify(FontAwesomeIcon.Push_cloud),
                    Title = LanguageConstants.Settings_Notifications_Gmail,
                    Value = pushgmail,
                    Category = "Settings_Category_Type_Toggle",
                    Category_Icon = FontAwesomeManager.Awesomify(bool.Parse(pushgmail) ? FontAwesomeIcon.Toggle_On : FontAwesomeIcon.Toggle_Off),
                    Category_Icon_Color = bool.Parse(pushgmail) ? ColorHelper.Color_Green : "#CCCCCC",
                    Category_Icon_Size = "28"
                };

                string pushhotmail = Utility.GetSavedReference(setting.Activity, "Settings_Key_Push_Hotmail", "false");
                var setpushhotmail = new SettingPref()
                {
                    ImageIcon = Resource.Drawable.outlook_transparent,
                    Uid = "8",
                    Icon = FontAwesomeManager.Awesomify(FontAwesomeIcon.Push_cloud),
                    Title = LanguageConstants.Settings_Notifications_Hotmail,
                    Value = pushhotmail,
                    Category = "Settings_Category_Type_Toggle",
                    Category_Icon = FontAwesomeManager.Awesomify(bool.Parse(pushhotmail) ? FontAwesomeIcon.Toggle_On : FontAwesomeIcon.Toggle_Off),
                    Category_Icon_Color = bool.Parse(pushhotmail) ? ColorHelper.Color_Green : "#CCCCCC",
                    Category_Icon_Size = "28"
                };


                string sms = Utility.GetSavedReference(setting.Activity, "SMSASkDefault", "false");
                var setsmsask = new SettingPref()
                {
                    Tint = "#767676",
                    ImageIcon = Resource.Drawable.ic_turned_in_not_black_24dp_1,
                    Uid = "9",
                    Icon = FontAwesomeManager.Awesomify(FontAwesomeIcon.Envelope),
                    Title = LanguageConstants.Settings_AskSms,
                    Value = sms,
                    Category = "Settings_Category_Type_Toggle",
                    Category_Icon = FontAwesomeManager.Awesomify(bool.Parse(sms) ? FontAwesomeIcon.Toggle_On : FontAwesomeIcon.Toggle_Off),
                    Category_Icon_Color = bool.Parse(sms) ? ColorHelper.Color_Green : "#CCCCCC",
                    Category_Icon_Size = "28"
                };


                // The bank lock toggle defaults to true, but the row is listed only when
                // LockScreenHelper reports IsKeyEnabled.
                string bankask = Utility.GetSavedReference(setting.Activity, "BankLockDefault", "true");
                var setbanklockask = new SettingPref()
                {
                    Tint = "#767676",
                    ImageIcon = Resource.Drawable.ic_rupee_box,
                    Uid = "10",
                    Icon = FontAwesomeManager.Awesomify(FontAwesomeIcon.Rupee),
                    Title = LanguageConstants.Settings_AskBank,
                    Value = bankask,
                    Category = "Settings_Category_Type_Toggle",
                    Category_Icon = FontAwesomeManager.Awesomify(bool.Parse(bankask) ? FontAwesomeIcon.Toggle_On : FontAwesomeIcon.Toggle_Off),
                    Category_Icon_Color = bool.Parse(bankask) ? ColorHelper.Color_Green : "#CCCCCC",
                    Category_Icon_Size = "28"
                };


                // Row order is language, account, SMS ask, bank lock if enabled, then general
                // push, then each account push row whose matching Mail.CurrentUser_ field is not
                // null.
                List<SettingPref> temp = new List<SettingPref>();
                temp.Add(setlang);
                temp.Add(setacc);
                temp.Add(setsmsask);

                LockScreenHelper helper = new LockScreenHelper(setting.Activity);
                if (helper.IsKeyEnabled)
                    temp.Add(setbanklockask);

                temp.Add(setpush);

                if (Mail.CurrentUser_Gmail != null)
                    temp.Add(setpushgmail);

                if (Mail.CurrentUser_Outlook != null)
                    temp.Add(setpushhotmail);

                // The field is replaced only after every row is built, so a failure partway
                // through never exposes a partial list.
                this.getsettings = temp;
            }
            catch (Exception e)
            {
                result = e.Message;
            }
            return null;
        }



        protected override void OnPostExecute(Java.Lang.Object result)
        {

            if ((setting != null) && (!setting.IsDetached))
            {
                setting.Settings(getsettings);
                setting.SetLabels(VerifiedSecurity: false);
            }

            progdialog.Hide();

        }

    }

    /// <summary>
    /// Removes one mail and its attachments from the local database and records the deletion as an
    /// offline delete, then either notifies the activity or shows the error.
    /// </summary>
    public class DeleteTaskOffline_List : AsyncTask
    {
        AppCompatActivity context;
        String result;
        /// <summary>
        /// uuid is the local identifier; the mail's Uid and FolderName are read from the stored
        /// row.
        /// </summary>
        String uuid;

        LoadingDialog progdialog;

        protected override void OnPreExecute()
        {

            result = "Deleting Mail!";
            progdialog.Show(LanguageConstants.Toast_Mail_Deleting, false, false);
        }

        public DeleteTaskOffline_List(AppCompatActivity context, string uuid)
        {
            this.context = context;
            this.uuid = uuid;
            progdialog = new LoadingDialog(context);
        }
        protected override void OnProgressUpdate(params Java.Lang.Object[] values)
        {
            base.OnProgressUpdate(values);
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            try
            {
                var folderpath = Folder.DataBasePath_Current_User(Mail.CurrentUser.Address);
                var mailsqlite = new MailSqlite();
                // The mail must be read before anything is deleted, because its Uid and FolderName
                // go into the offline record.
                var mail = mailsqlite.GetSingle_Mail(uuid, folderpath);
                // The record is written with Deleted false before the local row is removed, so the
                // pending deletion is stored even if a later step throws.
                mailsqlite.InsertUpdateSingle_OfflineDelete(new OfflineDelete
                {
                    Uuid = uuid,
                    Uid = mail.Uid,
                    Deleted = false,
                    FolderName = mail.FolderName

                }, folderpath);
                mailsqlite.DeleteSingle_Mail(mail.Uuid, folderpath);
                // Attachments are found by the mail's uuid and removed one at a time; a throw
                // partway through leaves the remaining attachments in place.
                var attachments = mailsqlite.GetList_Attachment_ByUid(folderpath, uuid);
                foreach (var attach in attachments)
                {
                    mailsqlite.DeleteSingle_Attachment(attach.Uuid, folderpath);
                }


                // OnPostExecute tests for this exact string to choose between notifying the
                // activity and showing a toast.
                result = "Success";
            }
            catch (Exception e)
            {
                result = e.Message;
            }
            return null;
        }
        public void NavigateMessage(string type)
        {
            ServiceHelper.sendMessageToActivity(context, "DeletedMails_List");
        }
        protected override void OnPostExecute(Java.Lang.Object result)
        {
            progdialog.Hide();
            // Reads the field set in DoInBackground, not the null parameter; any other value is an
            // exception message and is shown as a toast.
            if (this.result.Equals("Success"))
            {
                NavigateMessage("Deleted");
            }
            else
            {
                Toast.MakeText(context, this.result, ToastLength.Short).Show();
            }
        }





    }

    #region BusinessCard_Filters


    /// <summary>
    /// For one organisation keyword, looks up the messages to display in the in-memory app data and
    /// the organisation's business mail in the accounts database, then passes both to IBusiness.
    /// </summary>
    public class GetFilteredKeyword_SMS_task : AsyncTask
    {
        AppCompatActivity context;
        List<BusinessMessageSMS> FilteredSMS;
        LoadingDialog dialog;
        String result;
        IBusiness business;
        string filterkeyword;
        List<string> categoryKeywords;
        BusinessMail businessMail;

        protected override void OnPreExecute()
        {
            dialog.Show(LanguageConstants.Toast_Loading_General, false, false);
        }


        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            try
            {
                FilteredSMS = GetSmsList();
            }
            catch (Exception e)
            {
                result = e.Message;
            }

            return null;
        }


        /// <summary>
        /// Returns new objects in the same order that copy only Date, Logo, Title, SMSbody and _id;
        /// the copies' other fields keep their defaults. An empty input gives an empty list.
        /// </summary>
        public List<BusinessMessageSMS> ArrangeSMSForCardView(List<BusinessMessageSMS> obj, string keys)
        {
            List<BusinessMessageSMS> smslist = new List<BusinessMessageSMS>();

            foreach (var mail in obj)
            {

                smslist.Add(new BusinessMessageSMS
                {
                    Date = mail.Date,
                    Logo = mail.Logo,
                    Title = mail.Title,
                    SMSbody = mail.SMSbody,
                    _id = mail._id

                });

            }

            return smslist;
        }



        public List<BusinessMessageSMS> GetSmsList()
        {

            List<BusinessMessageSMS> AmbiguousBodyList = new List<BusinessMessageSMS>();
            var mailsqlite = new MailSqlite();


            // Takes the DisplayingMessage list of the first SpecialFilteredJson entry that has at
            // least one message and whose OrgID matches filterkeyword ignoring case, so ABC
            // matches abc. With no match the result is null, and a null filterkeyword throws into
            // the catch in DoInBackground.
            var mylistsms =
                BusinessMailModel.BusinessHolderData.GalvevelAppData.SpecialFilteredJson
                .Where(x => x.DisplayingMessage.Count() != 0 && x.OrgID.ToLower() == filterkeyword.ToLower())
                .Select(x => x.DisplayingMessage).FirstOrDefault();

            // Read from the shared accounts database, not the current user's one.
            businessMail = mailsqlite.GetSingle_BusinessMailByOrg(filterkeyword, Folder.DataBasePath_Accounts_User());

            // Set to Success even when no entry matched and the returned list is null.
            result = "Success";
            return mylistsms;
        }

        public GetFilteredKeyword_SMS_task(AppCompatActivity context, string item, IBusiness business)
        {
            this.context = context;
            this.filterkeyword = item;
            this.dialog = new LoadingDialog(context);
            this.business = business;

        }

        protected override void OnPostExecute(Java.Lang.Object result)
        {
            if ((context != null) && (!context.IsDestroyed))
            {
                // Runs only while the activity is not destroyed; FilteredSMS may be null when
                // nothing matched or the lookup threw.
                business.DisplayFilteredSMS(businessMail, FilteredSMS, categoryKeywords);
            }
            dialog.Hide();
        }
    }


    /// <summary>
    /// Loads the SMS-type messages of one business from the accounts database and shows them
    /// through IBusiness.
    /// </summary>
    public class GetSmsSingleBusiness_Task : AsyncTask
    {
        AppCompatActivity context;
        String result;
        BusinessMail item;
        List<BusinessMessage> items;
        LoadingDialog dialog;
        IBusiness ibusiness;
        bool issilent;

        protected override void OnPreExecute()
        {
            dialog.Show(LanguageConstants.Toast_Loading_General, true, issilent);
        }

        public GetSmsSingleBusiness_Task(AppCompatActivity context, BusinessMail item, IBusiness ibusiness, bool issilent)
        {
            this.context = context;
            this.item = item;
            this.ibusiness = ibusiness;
            this.items = new List<BusinessMessage>();
            this.dialog = new LoadingDialog(context);
            this.issilent = issilent;
        }


        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            try
            {
                var mailsqlite = new MailSqlite();
                // Filtered by the business's OrgId and BMSGType.SMS; on failure items stays the
                // empty list set in the constructor.
                items = mailsqlite.GetList_BusinessMessage(Folder.DataBasePath_Accounts_User(), item.OrgId, BMSGType.SMS);
            }
            catch (Exception e)
            {
                result = e.Message;
            }
            return null;
        }

        protected override void OnPostExecute(Java.Lang.Object result)
        {
            // Also needs a non-null IBusiness, because the result is delivered through it.
            if ((context != null) && (!context.IsDestroyed) && (ibusiness != null))
            {
                ibusiness.ShowBusinessSMS(items, item);
            }

            dialog.Hide();

        }
    }

    /// <summary>
    /// Gathers dashboard business summaries, grouped special-filter cards and a badge count from
    /// the accounts database, then pushes them to the MainActivity fragments chosen by screen.
    /// </summary>
    public class AnalyzeSmsTask : AsyncTask
    {
        MainActivity main;
        String result;
        LoadingDialog dialog;
        BuzzHolderHelper.StoreBuzzType storeBuzzType;
        int screen;
        bool issilent = false;
        /// <summary>
        /// For most groups each value is whatever GetAllSpecialFilterCardAll returns; the All group
        /// holds a Tuple of top cards keyed by string plus recent Personal entries.
        /// </summary>
        Dictionary<SpecialCardGroup, Object> MySmsList = new Dictionary<SpecialCardGroup, Object>();
        Dictionary<SpecialCardGroup, Object> MySmsListTop = new Dictionary<SpecialCardGroup, Object>();
        List<BusinessMailWithCounts> Businesses = new List<BusinessMailWithCounts>();
        int DashboardCount = 0;
        MailSqlite sqlite;

        /// <summary>
        /// screen decides which data DoInBackground loads and which fragments UpdateData refreshes.
        /// Screen_Tab has no case in either switch, so it only refreshes the badge count.
        /// </summary>
        public const int Screen_All = -1;
        public const int Screen_Home = 0;
        public const int Screen_Dashboard = 1;
        public const int Screen_MySMS = 2;
        public const int Screen_HomeDash = 3;
        public const int Screen_Tab = 4;

        protected override void OnPreExecute()
        {
            // Shared flag marking that an analysis is running; OnPostExecute clears it, and that
            // also happens after a caught failure.
            TaskHelper.Is_AnalyzeSmsTaskRunning = true;
            dialog.Show("", true, false);
        }

        public AnalyzeSmsTask(MainActivity main, BuzzHolderHelper.StoreBuzzType storeBuzzType, int screen, bool issilent = false)
        {
            this.main = main;
            this.issilent = issilent;
            this.storeBuzzType = storeBuzzType;
            this.screen = screen;
            this.dialog = new LoadingDialog(main);
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            try
            {
                sqlite = new MailSqlite();

                var path = Folder.DataBasePath_Accounts_User();

                var cardsUICount = sqlite.FindCount_BusinessMailUI(path);
                var cardsCount = sqlite.FindCount_SpecialFilterCards(path);

                // If Business not Added 
                if (cardsUICount < 1 || cardsCount < 1)
                {
                    BuzzHolderHelper.StoreBusinessUi(main, "Business_TaskBackground", BuzzHolderHelper.StoreBuzzType.BOTH);
                }


                // Screen_All loads both data sets; Screen_Home, Screen_HomeDash and
                // Screen_Dashboard load only dashboard data; Screen_MySMS loads only the cards.
                switch (screen)
                {
                    case Screen_All:
                        GetDataDashboard(path);
                        GetDataMySms(path);
                        break;
                    case Screen_Home:
                        GetDataDashboard(path);
                        break;
                    case Screen_HomeDash:
                        GetDataDashboard(path);
                        break;
                    case Screen_Dashboard:
                        GetDataDashboard(path);
                        break;
                    case Screen_MySMS:
                        GetDataMySms(path);
                        break;
                }

                // Read for every screen value; UpdateData later shows it on tab index 1.
                DashboardCount = sqlite.FindBadgeDataAnalyzer(path);


                result = "Success";
            }
            catch (Exception e)
            {
                result = e.Message;
                // Reports the failure through Utility.UpdateHockey with the message, the user
                // address (or Null when no user is set), the inner exception message (or empty)
                // and the method name.
                Utility.UpdateHockey("AnalyzeSMSTaskError",
                    new Dictionary<string, string>
                    {
                        {"Error",e.Message},
                        {"User",Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null"},
                        {"InnerError",e.InnerException != null ? e.InnerException.Message : "" },
                        {"Method","DoInBackground"}
                    }, true);
            }
            return null;
        }

        private void GetDataMySms(string path)
        {
            // Covers every group listed by BConstants; a null or empty result leaves MySmsList
            // without an All entry.
            MySmsList = sqlite.GetAllSpecialFilterCardAll(path, BConstants.GETAllCardGroups());
            // The All tab: the top card of each group and the latest personal chats.
            if (MySmsList != null && MySmsList.Count > 0)
            {
                // A null from either query is replaced by an empty collection, so the All entry
                // always holds both parts; GetPersonalTop is asked for 10 entries.
                MySmsList[SpecialCardGroup.All] = new Tuple<Dictionary<string, SingleFilterCards>, List<Personal>>(sqlite.GetTopSpecialFilterCardAll(path, BConstants.GETAllCardGroupsString()) ?? new Dictionary<string, SingleFilterCards>(), sqlite.GetPersonalTop(path, 10) ?? new List<Personal>());
            }
        }

        private void GetDataDashboard(string path)
        {

            var businessMailUis = sqlite.Get_BusinessMailUI(path);
            var businesses = sqlite.GetList_BusinessMail(path);
            // A null analyzer result becomes an empty list before being joined with the business
            // and UI rows.
            var analyzerdata = sqlite.GetDataAnalyzersTop(path, -1) ?? new List<DataAnalyzer>();

            // Keeps a business unless both its mail and document counts are zero or below, and
            // always keeps one that has SMS. For example, counts 0, 0 with 3 SMS stay, 2, 0 with 0
            // SMS stay, and 0, 0 with 0 SMS are dropped.
            Businesses = BusinessTasks.ConvertToList(businesses, businessMailUis, analyzerdata).Where(x => !(x.All_MailCount <= 0 && x.All_DocsCount <= 0) || x.SMSCount_Total > 0).ToList();
        }


        private void SetDataDashboard()
        {
            try
            {
                // Finds the fragment by its HomeTabs tag and skips it when it is missing or
                // detached. Errors are reported, not thrown, so the other update and the dialog
                // still finish.
                var dash = main.GetFragmentByTag<Fragment_Dashboard>(HomeTabs.Dashboard);

                if ((dash != null) && (!dash.IsDetached))
                {
                    dash.UpdateBusiness(Businesses);
                }
            }
            catch (Exception e)
            {
                Utility.UpdateHockey("AnalyzeSMSTaskError",
                    new Dictionary<string, string>
                    {
                        {"Error",e.Message},
                        {"User",Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null"},
                        {"InnerError",e.InnerException != null ? e.InnerException.Message : "" },
                        {"Method","SetDataDashboard"}

                    }, true);
            }

        }

        private void SetDataMySMS()
        {
            try
            {
                Fragment_MySMS mysms = main.GetFragmentByTag<Fragment_MySMS>(HomeTabs.MySMS);
                if ((mysms != null) && (!mysms.IsDetached))
                {
                    mysms.SetMySms(MySmsList);
                }

            }
            catch (Exception e)
            {
                Utility.UpdateHockey("AnalyzeSMSTaskError",
                    new Dictionary<string, string>
                    {
                        {"Error",e.Message},
                        {"User",Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null"},
                        {"InnerError",e.InnerException != null ? e.InnerException.Message : "" },
                        {"Method","SetDataMySMS"}
                    }, true);
            }
        }

        /// <summary>
        /// Called from OnPostExecute on the UI thread. Screen_Home loads dashboard data in the
        /// background but refreshes no fragment here, only the badge.
        /// </summary>
        public void UpdateData()
        {
            if ((main != null) && (!main.IsDestroyed))
            {
                switch (screen)
                {
                    case Screen_All:
                        SetDataDashboard();
                        SetDataMySMS();
                        break;
                    case Screen_HomeDash:
                        SetDataDashboard();
                        break;
                    case Screen_Home:
                        break;
                    case Screen_Dashboard:
                        SetDataDashboard();
                        break;
                    case Screen_MySMS:
                        SetDataMySMS();
                        break;
                }

                // Sets tab index 1 to the badge count read in the background; the count stays 0 if
                // that read failed.
                main.SetTabCount(1, DashboardCount);
            }
        }

        protected override void OnPostExecute(Java.Lang.Object result)
        {

            UpdateData();
            if (dialog != null) { dialog.Hide(); }
            // Cleared last, after the fragments have received the new data and the dialog is
            // hidden.
            TaskHelper.Is_AnalyzeSmsTaskRunning = false;

        }
    }
    #endregion


}
