/*
 * Downloads one attachment in the background, tracks its state in DownloadHelper and posts a
 * notification that opens the file. The constructor loads the attachment record by uuid and
 * prepares the notification. OnPreExecute marks it "Downloading", and DoInBackground fetches it
 * into the downloaded folder. OnPostExecute either notifies and marks it "View", or resets it to
 * "Download". In both cases it then sends "DownloadCompleted" and removes the uuid from
 * DownloadHelper.downloads.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using Java.Lang;
using Java.IO;
using System.Linq;
using MimeKit;
using MimeKit.Utils;
using System.Collections.Generic;
using MailKit;
using MailKit.Search;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using static Android.Support.V4.App.NotificationCompat;
using Android.Net;

namespace Shared.Sydero.Android
{
    public class DownloadTask : AsyncTask
    {
        Activity context;
        MailAttachments mail;
        string uuid, email, result;
        Builder builder;
        NotificationManager notificationManager;
        int uidbit, uid;
        MailSqlite sqlite;

        protected override void OnPreExecute()
        {
            // mail is already loaded by the constructor, so its Uuid is available here on the UI
            // thread.
            DownloadHelper.Set(mail.Uuid, "Downloading");
            ServiceHelper.sendMessageToActivity(context, "DownloadStarted");
        }

        public DownloadTask(Activity ctx, string uuid,string email)
        {
            context = ctx;

            this.uuid = uuid;
            this.email = email;

            notificationManager = (NotificationManager)context.GetSystemService(Context.NotificationService);
            var NotificationChannelID = LocalNotificationHelper.CreateChannel(notificationManager, NChannelType.Download);

            builder = new Builder(context, NotificationChannelID);
            builder.SetSmallIcon(Utility.GetNotificationIcon(builder, 0));
            builder.SetLargeIcon(LocalNotificationHelper.ScaledBitmap(context, BitmapFactory.DecodeResource(context.Resources, Resource.Drawable.ic_cloud_download_white_24dp)));
            // The first four bytes of a fresh GUID give a random 32-bit number, which forms the
            // base of the notification id.
            var guid = System.Guid.NewGuid().ToByteArray();
            uidbit = System.BitConverter.ToInt32(guid, 0);

            sqlite = new MailSqlite();
            // The uuid must match a stored attachment. Otherwise FirstOrDefault yields null and
            // the next line throws.
            mail = sqlite.GetList_Attachment_ByUuid(Folder.DataBasePath_Current_User(email),uuid).FirstOrDefault();
            // The notification id is the random base plus MessageId parsed as an integer. For
            // example, 100 plus "42" gives 142. ParseInt throws when MessageId is not an integer.
            uid = uidbit + Integer.ParseInt(mail.MessageId);

        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            if (((App)Application.Context).IsInternetWorking)
            {
                try
                {
                    var dbpath = Folder.DataBasePath_Accounts_User();
                    var user = sqlite.GetUserbyId(dbpath, email);

                    ImapTasks task = new ImapTasks(new Utilities.HockeyIHelper());
                    task.DownloadAttachment(Folder.GetExternal(Folder.Folders.downloaded), mail, user);

                    result = "Success";
                }
                catch (System.Exception ex)
                {
                    result = ex.Message;
                    // The state is reset to "Download" at once on failure. OnPostExecute sets the
                    // same state again.
                    DownloadHelper.Set(mail.Uuid, "Download");
                }
            }
            else
            {
                result = "NoInternet";
            }
            return null;
        }

        /// <summary>
        /// Builds the tap action for the finished notification. It returns null on any error, which
        /// leaves the notification without an action.
        /// </summary>
        public PendingIntent viewfile(string filename)
        {
            try
            {
                Intent intent = new Intent();
                intent.SetAction(Intent.ActionView);
                // The grant flags let the app that handles the view intent read the file through
                // the content URI.
                intent.AddFlags(ActivityFlags.GrantReadUriPermission | ActivityFlags.GrantWriteUriPermission);

                var file = new Java.IO.File(Shared.Sydero.Android.Folder.GetExternal(Shared.Sydero.Android.Folder.Folders.downloaded), filename);
                MimeTypeMap mimeTypeMap = MimeTypeMap.Singleton;
                // Takes the text after the last dot, so "report.PDF" gives "PDF", which is
                // lowercased to "pdf" for the MIME lookup. With no dot, LastIndexOf is -1 and the
                // whole name is used.
                string ext = file.Name.Substring(file.Name.LastIndexOf(".") + 1);
                string type = mimeTypeMap.GetMimeTypeFromExtension(ext.ToLower());

                // Up to Lollipop a plain file URI is used. Later versions go through FileProvider,
                // whose authority is the package name plus ".provider".
                if (Build.VERSION.SdkInt <= BuildVersionCodes.Lollipop)
                {
                    intent.SetDataAndType(global::Android.Net.Uri.FromFile(file), type);
                }
                else
                {
                    global::Android.Net.Uri photoURI = FileProvider.GetUriForFile(context,context.PackageName + ".provider",file);
                    intent.SetDataAndType(photoURI, type);
                }
                var pIntent = PendingIntent.GetActivity(context, 1001, intent, 0);
                return pIntent;
            }
            catch (System.Exception ex)
            {
                Toast.MakeText(context, ex.Message, ToastLength.Short).Show();
                return null;
            }
        }

        protected override void OnPostExecute(Java.Lang.Object result)
        {
            if (this.result.Equals("Success"))
            {
                builder.SetContentTitle(mail.FileName);
                builder.SetContentText(LanguageConstants.Action_Attachment_View);
                // The file name is FileName followed by FileExtension, resolved inside the
                // downloaded folder by viewfile.
                builder.SetContentIntent(viewfile(mail.FileName + mail.FileExtension));
                builder.SetSound(RingtoneManager.GetDefaultUri(RingtoneType.Notification));
                // A zero maximum with indeterminate false removes any progress bar from the
                // notification.
                builder.SetProgress(0, 0, false);
                builder.SetAutoCancel(true);
                builder.SetOngoing(false);
                // Notifying with the per-download id gives each download its own notification
                // instead of replacing the previous one.
                notificationManager.Notify(uid, builder.Build());
                DownloadHelper.Set(mail.Uuid, "View");
            }
            else if (!this.result.Equals("Success"))
            {
                DownloadHelper.Set(mail.Uuid, "Download");
                if (this.result.Equals("NoInternet"))
                {
                    Toast.MakeText(context, LanguageConstants.Toast_Internet_NotWorking, ToastLength.Short).Show();
                }
            }
            ServiceHelper.sendMessageToActivity(context, "DownloadCompleted");
            // The uuid leaves the active-download map only after the state and the activity
            // message are updated.
            DownloadHelper.downloads.Remove(mail.Uuid);
        }
    }
}
