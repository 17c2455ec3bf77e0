/*
 * Downloads a mail's inline attachments in the background and tells the activity when this starts
 * and ends. OnPreExecute sends "InlineStarted". DoInBackground checks connectivity, finds the
 * message and folder, loads the user and runs the IMAP download into the inline folder. It records
 * "Success", "NoInternet" or the exception message in result. OnPostExecute sends
 * "InlineCompleted" only on success.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using System.Linq;

namespace Shared.Sydero.Android
{
    public class DownloadInlineTask : AsyncTask
    {
        Context context;
        string uid, result,email;

        protected override void OnPreExecute()
        {
            ServiceHelper.sendMessageToActivity(context, "InlineStarted");
        }

        public DownloadInlineTask(Context ctx, string uid,string email)
        {
            context = ctx;

            this.uid = uid;
            this.email = email;
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            // Without a working connection no database or IMAP work is done.
            if (((App)Application.Context).IsInternetWorking)
            {
                try
                {
                    App.InitLogin(false);

                    var dbpath = Folder.DataBasePath_Current_User(email);
                    var sqlite = new MailSqlite();
                    var mail = sqlite.GetList_Attachment_ByUid(dbpath, uid).FirstOrDefault();
                    // A mail whose images are its only parts has no attachment row; the mail's
                    // own row names the message and its folder.
                    if (mail == null)
                    {
                        var row = sqlite.GetSingle_Mail(uid, dbpath);
                        mail = new MailAttachments { MessageId = row.Uid, FolderName = row.FolderName };
                    }

                    var dbpath1 = Folder.DataBasePath_Accounts_User();
                    // The user comes from the accounts database, which is a different path from
                    // the per-user mail database used above.
                    var user = sqlite.GetUserbyId(dbpath1,email);

                    ImapTasks task = new ImapTasks(new Utilities.HockeyIHelper());
                    task.DownloadInlineAttachments(Folder.GetExternal(Folder.Folders.inline), mail, user);

                    result = "Success";
                }
                catch (System.Exception ex)
                {
                    result = ex.Message;
                }
            }
            else
            {
                result = "NoInternet";
            }
            return null;
        }

        protected override void OnPostExecute(Java.Lang.Object result)
        {
            // Every path in DoInBackground assigns result, so it is set here. Any failure sends no
            // message, so the activity receives no completion signal.
            if (this.result.Equals("Success"))
            {
                ServiceHelper.sendMessageToActivity(context, "InlineCompleted");
            }
        }
    }
}
