/*
 * Deletes a mail from the current user's local database and records the deletion so it can be
 * carried out later. OnPreExecute disables the action view and shows a loading dialog. The
 * background step reads the mail by uuid, saves an OfflineDelete entry with Deleted false holding
 * the mail's Uid and folder, then removes the mail row and each of its attachment rows.
 * OnPostExecute hides the dialog, broadcasts "DeletedMails", pops the back stack, re-enables the
 * action and toasts the outcome text.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using MailKit;
using MailKit.Search;
using Shared.Sydero.Android;

namespace Shared.Sydero.Android
{
    public class DeleteTaskOffline : AsyncTask
    {
        private AppCompatActivity context;
        private string result;
        private TextView action;
        private string uuid;

        private LoadingDialog progdialog;

        protected override void OnPreExecute()
        {
            // This is only a placeholder; the background step overwrites it with the success text
            // or the exception message before it is toasted.
            result = "Deleting Mail!";
            action.Enabled = false;
            progdialog.Show(LanguageConstants.Toast_Mail_Deleting, false, false);
        }

        public DeleteTaskOffline(AppCompatActivity context, TextView action, string uuid)
        {
            this.context = context;
            this.action = action;
            this.uuid = uuid;

            this.progdialog = new LoadingDialog(this.context);
        }

        protected override void OnProgressUpdate(params Java.Lang.Object[] values)
        {
            base.OnProgressUpdate(values);
        }
        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            try
            {
                {
                    var path = Folder.DataBasePath_Current_User(Mail.CurrentUser.Address);
                    var data = new MailSqlite();
                    // If no mail row comes back, reading table.Uid throws, the mail is left
                    // untouched, and the catch turns the error into the toast text.
                    var table = data.GetSingle_Mail(uuid, path);

                    // The pending-delete entry is written before the mail row is removed, so a
                    // failure here leaves the mail in place.
                    data.InsertUpdateSingle_OfflineDelete(new OfflineDelete()
                    {
                        Uuid = uuid,
                        Uid = table.Uid,
                        Deleted = false,
                        FolderName = table.FolderName
                    }, path);

                    data.DeleteSingle_Mail(table.Uuid, path);


                    //_______________attachments
                    var list_attachment = data.GetList_Attachment_ByUid(path, uuid);
                    // Every attachment row found for the mail is removed one at a time by its own
                    // Uuid.
                    foreach (var item in list_attachment)
                    {
                        data.DeleteSingle_Attachment(item.Uuid, path);
                    }
                    result = "Successfully Deleted!";
                }
            }
            catch (System.Exception ex)
            {
                result = ex.Message;
            }
            return null;
        }
        /// <summary>
        /// The context must be a MainActivity, or the cast throws InvalidCastException. The
        /// broadcast goes out before the back stack is popped.
        /// </summary>
        public void NavigateMessage(string type)
        {
            ServiceHelper.sendMessageToActivity(context, "DeletedMails");
            ((MainActivity)context).PopBackStack();
        }
        protected override void OnPostExecute(Java.Lang.Object result)
        {
            progdialog.Hide();

            // Navigation happens whether or not the delete succeeded. The toast is the only sign
            // of a failure.
            NavigateMessage("Deleted");

            action.Enabled = true;
            global::Android.Widget.Toast.MakeText(context, this.result, ToastLength.Short).Show();
        }
    }
}
