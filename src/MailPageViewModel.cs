/*
 * Loads one stored mail by uid from the SQLite file at path, turns it into HTML for a web view,
 * and works out how each attachment should be offered. Callers construct the object and then call
 * InitializeViewModel, which reads the mail row, copies its attachment count, builds the page
 * through SetMail and then fills MailAttachments through SetAttachments. SetMail picks one of two
 * layouts. The business layout shows only the subject and fetches the body over IMAP when the
 * stored one is empty. The normal layout shows subject, date, sender, recipients and CC. The
 * finished page is strHeader followed by strBody.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using MimeKit;
using MailKit;
using MailKit.Net.Imap;
using Android.Util;
using System.IO;
using SQLite;
using MimeKit.Utils;
using System.Text.RegularExpressions;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using HockeyApp.Android;
using HockeyApp;



namespace Shared.Sydero

{
    public class MailPageViewModel
    {
        /// <summary>
        /// Path of the SQLite database file; passed to the mail lookup and the IMAP body update,
        /// and opened directly by GetItemAttachments_Sqlite.
        /// </summary>
        public String path;
        /// <summary>
        /// Folder that CheckIfFileExist searches for attachment files already on disk.
        /// </summary>
        public String downloadpath;
        public String uid;
        /// <summary>
        /// Rebuilt from scratch by each SetMail layout; holds the html, head, styles, body opening
        /// and the header block.
        /// </summary>
        public String strHeader;
        /// <summary>
        /// Receives the body paragraph plus the closing body and html tags, so it must be rendered
        /// after strHeader.
        /// </summary>
        public String strBody;
        public String inlinepath;
        public String email;
        public String userpath;
        /// <summary>
        /// Copied from the mail row; when zero or less, SetAttachments and RefreshAttachments leave
        /// MailAttachments untouched.
        /// </summary>
        public int AttachCount { get; set; }
        public MailTable Mail { get; set; }

        private bool isbusiness;
        public List<MailAttachments> MailAttachments { get; set; }
        MailSqlite sqlite;

        IHockeyHelper hockeyHelper;
        /// <summary>
        /// Only stores its arguments and creates the MailSqlite helper; no database or network
        /// access happens until InitializeViewModel.
        /// </summary>
        public MailPageViewModel(IHockeyHelper hockeyHelper, string email, string path, string uid, string downloadpath, string inlinepath, string userpath, bool isbusiness)
        {
            this.email = email;
            this.path = path;
            this.uid = uid;
            this.downloadpath = downloadpath;
            this.inlinepath = inlinepath;
            this.isbusiness = isbusiness;
            this.userpath = userpath;
            this.sqlite = new MailSqlite();

            this.hockeyHelper = hockeyHelper;

        }



        public void InitializeViewModel()
        {
            this.Mail = new MailTable();
            // Mail must be loaded before SetMail reads it and AttachCount set before
            // SetAttachments checks it, so these steps stay in this order.
            this.Mail=sqlite.GetSingle_Mail(uid, path);
            this.AttachCount= this.Mail.Attachment_Count;
            // Starts empty so MailAttachments is a list rather than null when the mail has no
            // attachments.
            this.MailAttachments = new List<MailAttachments>();

            SetMail();
            SetAttachments();
        }
        public void SetMail()
        {
            // Business mails get the subject-only layout; all others get the full header layout.
            if (isbusiness)
            {
                // An empty stored body is fetched through ImapTasks.UpdateBody, using the user
                // record found by userpath and email, and written into Mail.Body before the page
                // is built.
                if (string.IsNullOrEmpty(this.Mail.Body))
                {
                    ImapTasks im = new ImapTasks(hockeyHelper);
                    this.Mail.Body = im.UpdateBody(this.Mail.Uuid, path, sqlite.GetUserbyId(userpath, email), inlinepath, this.Mail.FolderName);
                }

                this.SetMailBusiness();
            }
            else
            {
                this.SetMailNormal();
            }
            
        }
        /// <summary>
        /// Puts only the HTML-encoded subject in the header, then appends the body unencoded inside
        /// a paragraph so its markup renders.
        /// </summary>
        public void SetMailBusiness()
        {
            string css = $@"<style type=""text/css""> *, *:before, *:after {{ box-sizing: border-box;text-size-adjust: none;-webkit-text-size-adjust: none;word-wrap: break-word;overflow-wrap:break-word;}} "
            + @".mailhead_cont{box-sizing:border-box;margin:0px;padding:2.5px;background:#fff;display:block;border-bottom:0px solid #e5e5e5; }"
             + @".mailhead .subject{font-size:22px;font-family:sans-serif;padding:0px 0px 2.5px 0px;display:block;margin:1px;color:#000;border-bottom:0px solid #e5e5e5;font-weight:normal;}"
             + @".mailhead{box-sizing:border-box;margin:0px;padding:2.5px;display:block;}"

             + @".mailhead .mailtitle{font-size:12px;font-family:sans-serif;padding:0;display:block;margin:1px;font-weight: normal;}"

             + @".mailhead .maildesc{font-size:14px;font-family:sans-serif-light;color:#000padding:0;display:block;margin:1px;color:#222;font-weight: normal;}"
             + @".yellow{color:#D2AE1B;}"
            + @".green{ color:#20BAA6;}"
            + @".purple{  color:#4E3889;}"
            + @".pink{ color:#DF338F;}"
             + @" </style>";

            string display = @"<style type=""text/css""> .chip {min-width:40px;text-align:center;font-family:sans-serif-light; text-decoration:none !important;display:inline-block !important;padding:0 8px !important; height:25px !important;font-size:12px !important;line-height:25px !important;border-radius:12.5px !important;background-color:#fff ;color:#f1f1f1;margin:1.0px 1px 1.0px 1px !important;box-shadow: 1px 1px 1px #e9e9e9 !important;} </style>";


            strHeader = "<html><meta name=\"viewport\" content=\"width=device-width;initial-scale=1.0; maximum-scale=1.5; minimum-scale=0.5; user-scalable=1;\" />";
            strHeader = strHeader + "<head>" + display + css + "</head>";
            strHeader += "<body style='margin: 0; padding: 0'>";
            // Subject is HTML-encoded so any markup in it shows as text instead of altering the
            // page.
            strHeader += $@"<div class='mailhead_cont'><p class='mailhead'><span class='subject'>{System.Net.WebUtility.HtmlEncode(this.Mail.Subject)}</span></p>";
            strHeader += @"</div>";

            strBody = strBody + "<p>" + this.Mail.Body + "</p></body></html>";
        }

        /// <summary>
        /// Builds a header with subject, date, From, To and an optional CC row, each with a
        /// coloured label from LanguageConstants, then appends the raw body.
        /// </summary>
        public void SetMailNormal()
        {

            DateTime mydate;
            // When parsing fails, the date row falls back to the raw stored string, HTML-encoded.
            bool success = DateTime.TryParse(this.Mail.DateTime, out mydate);

            string css = "<style type=\"text/css\"> *, *:before, *:after { box-sizing: border-box;text-size-adjust: none;-webkit-text-size-adjust: none;word-wrap: break-word;overflow-wrap:break-word;} "
            + ".mailhead_cont{box-sizing:border-box;margin:0px;padding:2.5px;background:#fff;display:block;border-bottom:0px solid #e5e5e5; }"
             + ".mailhead .subject{font-size:20px;font-family:sans-serif;padding:0px 0px 2.5px 0px;display:block;margin:1px;color:#000;border-bottom:0px solid #e5e5e5;font-weight:normal;}"
             + ".mailhead{box-sizing:border-box;margin:0px;padding:2.5px;display:block;}"

             + ".mailhead .mailtitle{font-size:12px;font-family:sans-serif;padding:0;display:block;margin:1px;font-weight: normal;}"

             + ".mailhead .maildesc{font-size:14px;font-family:sans-serif-light;color:#000padding:0;display:block;margin:1px;color:#222;font-weight: normal;}"
             + ".yellow{color:#D2AE1B;}"
            + ".green{ color:#20BAA6;}"
            + ".purple{  color:#4E3889;}"
            + ".pink{ color:#DF338F;}"
             + " </style>";

            string display = "<style type=\"text/css\"> .chip {min-width:40px;text-align:center;font-family:sans-serif-light; text-decoration:none !important;display:inline-block !important;padding:0 8px !important; height:25px !important;font-size:12px !important;line-height:25px !important;border-radius:12.5px !important;background-color:#fff ;color:#f1f1f1;margin:1.0px 1px 1.0px 1px !important;box-shadow: 1px 1px 1px #e9e9e9 !important;} </style>";


            strHeader = "<html><meta name=\"viewport\" content=\"width=device-width;initial-scale=1.0; maximum-scale=1.5; minimum-scale=0.5; user-scalable=1;\" />";
            strHeader = strHeader + "<head>" + display + css + "</head>";
            strHeader += "<body style='margin: 0; padding: 5px'>";
            strHeader += $@"<div class='mailhead_cont'><p class='mailhead'><span class='mailtitle yellow'>{LanguageConstants.Mail_Header_Subject} :</span><span class='subject'>{System.Net.WebUtility.HtmlEncode(this.Mail.Subject)}</span></p>";
            // A parsed date shows the current culture's short time ("t"), a comma, then
            // abbreviated weekday, abbreviated month, day and four-digit year.
            strHeader += $@"<p class='mailhead'><span class='mailtitle green'>{LanguageConstants.Mail_Header_Date} :</span><span class='maildesc'>{(success ? mydate.ToString("t") + ", " + mydate.ToString("ddd, MMM d, yyyy") : System.Net.WebUtility.HtmlEncode(this.Mail.DateTime))}</span></p>";
            // From and To pass through the HtmlUtilities link helpers, and their output is
            // inserted without further encoding.
            strHeader += $@"<p class='mailhead'><span class='mailtitle purple'>{LanguageConstants.Mail_Header_From} :</span><span class='maildesc'>{HtmlUtilities.LinkfyFromFull(this.Mail.From)}</span></p>";
            strHeader += $@"<p class='mailhead'><span class='mailtitle pink'>{LanguageConstants.Mail_Header_To} :</span><span class='maildesc'>{HtmlUtilities.LinkfyTosFull(this.Mail.To)}</span></p>";
            // The CC row is left out entirely when CC is null, empty or whitespace.
            strHeader += string.IsNullOrWhiteSpace(this.Mail.CC) ? string.Empty : $@"<p class='mailhead'><span class='mailtitle pink'>{LanguageConstants.Mail_Header_CC} :</span><span class='maildesc'>{HtmlUtilities.LinkfyTosFull(this.Mail.CC)}</span></p>";

            strHeader += "</div>";

            strBody = strBody + "<p>" + this.Mail.Body + "</p></body></html>";

        }

        private string ConvertUrlsToLinks(string msg)
        {

            string regex = @"((www\.|(http|https|ftp|news|file)+\:\/\/)[&#95;.a-z0-9-]+\.[a-z0-9\/&#95;:@=.+?,##%&~-]*[^.|\'|\# |!|\(|?|,| |>|<|;|\)])";
            Regex r = new Regex(regex, RegexOptions.IgnoreCase);
            var MC = r.Matches(msg);
            foreach (Match m in MC)
            {
                if (m.Value.StartsWith("http"))
                {
                    // Replace swaps every occurrence of the matched text, not just the one at the
                    // match position.
                    msg = msg.Replace(m.Value, "<a href='" + m.Value + "'>" + m.Value + "</a>");
                }
            }

            return msg;
        }
        /// <summary>
        /// Reads this mail's attachment rows from the database and labels each one. The label is
        /// "View" when the file is on disk; otherwise it is whatever DownloadHelper holds for the
        /// attachment's Uuid, and "Download" when that is null.
        /// </summary>
        public void SetAttachments()
        {
            if(AttachCount>0)
            {
                this.MailAttachments = GetItemAttachments_Sqlite(uid).Select(S =>
                {
                    S.Exist = CheckIfFileExist(S.FileName, S.FileExtension) ? "View" : DownloadHelper.Get(S.Uuid)??"Download";
                    return S;
                }).ToList();
            }  
        }
        /// <summary>
        /// Re-evaluates the labels on the list already loaded, without a database read, so a file
        /// that has since appeared on disk switches to "View".
        /// </summary>
        public void RefreshAttachments()
        {
            if (AttachCount > 0)
            {
                this.MailAttachments = this.MailAttachments.Select(S =>
                {
                    S.Exist = CheckIfFileExist(S.FileName, S.FileExtension) ? "View" : DownloadHelper.Get(S.Uuid)??"Download";
                    return S;
                }).ToList();
            } 
            
        }
        public bool CheckIfFileExist(string filename,String ext)
        {
            // Name and extension are joined directly: "report" with ".pdf" gives
            // downloadpath/report.pdf, so ext must carry its own dot.
            string file = System.IO.Path.Combine(downloadpath, filename+ext);
            return System.IO.File.Exists(file);
        }
        /// <summary>
        /// Opens its own connection to the database at path, returns the attachment rows whose Uid
        /// equals id, and returns null on any exception. The using block disposes the connection
        /// before the list is handed back.
        /// </summary>
        public List<MailAttachments> GetItemAttachments_Sqlite(String id)
        {
            List<MailAttachments> attlist;

            try
            {

                SQLiteConnectionWithLock conn;
                // The second argument is sqlite-net's storeDateTimeAsTicks flag.
                var connstr = new SQLiteConnectionString(path,true);
                using (conn = new SQLiteConnectionWithLock(connstr, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.SharedCache))
                {
                    attlist = conn.Table<MailAttachments>().Where(x => x.Uid == id).ToList();
                    return attlist;
                }

            }
            catch (Exception)
            {
                return null;

            }

        }

    }
}
