/*
 * Refreshes an inbox screen from local data behind a loading dialog. The view model loads its
 * mails on a worker thread. On the UI thread the IMailUpdate listener is then told to refresh, but
 * only while the fragment is still attached and not being removed. Exceptions from loading are
 * swallowed, so the listener may still be called and the dialog is hidden either way.
 */
using Android.App;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Widget;
using MailKit;
using MailKit.Search;
using System;

namespace Shared.Sydero.Android
{
    public class RefreshTaskLocal : AsyncTask
    {
        private BaseFragment context;
        private InboxPageViewModel inboxPageViewModel;
        private IMailUpdate ImailUpdate;
        private LoadingDialog progdialog;
        protected override void OnPreExecute()
        {
            progdialog.Show(LanguageConstants.Toast_Loading_Mails, true, false);
        }
        public RefreshTaskLocal(BaseFragment context, IMailUpdate ImailUpdate, InboxPageViewModel inboxPageViewModel)
        {
            this.context = context;
            this.ImailUpdate = ImailUpdate;
            this.inboxPageViewModel = inboxPageViewModel;
            // The dialog is built from the fragment's activity when the task is created, so the
            // fragment must already have its activity at this point.
            this.progdialog = new LoadingDialog(context.CompatActivity);
        }
        protected override void OnProgressUpdate(params Java.Lang.Object[] values)
        {
            base.OnProgressUpdate(values);
        }
        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            try
            {
                inboxPageViewModel.SetMails();
            }
            catch (Exception)
            {

            }
            return null;
        }
        protected override void OnPostExecute(Java.Lang.Object result)
        {
            if (ImailUpdate != null && context != null && !context.IsDetached && !context.IsRemoving)
            {
                ImailUpdate.SetMails();
            }
            // Runs on every path, so the dialog cannot stay open even when the fragment has gone.
            progdialog.Hide();
        }
    }
}
