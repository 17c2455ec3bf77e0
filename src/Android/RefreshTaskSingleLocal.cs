/*
 * Loads one mail for the detail screen behind a loading dialog. The fragment's mail view model is
 * initialized on a worker thread, and any exception is swallowed. On the UI thread SetMail then
 * fills the screen, but only while the fragment is attached and not being removed, and the dialog
 * is hidden in every case.
 */
using Android.App;
using Android.OS;
using System;

namespace Shared.Sydero.Android
{
    public class RefreshTaskSingleLocal : AsyncTask
    {
        private Fragment_MailDetail context;
        private LoadingDialog progdialog;
        protected override void OnPreExecute()
        {
            progdialog.Show(LanguageConstants.Toast_Loading_Mail, true, false);
        }
        public RefreshTaskSingleLocal(Fragment_MailDetail context)
        {
            this.context = context;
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
                // Skipped when there is no fragment or no model, so SetMail may later run on a
                // model that was never initialized.
                if(context!=null && context.model_mail != null)
                    context.model_mail.InitializeViewModel();
            }
            catch (Exception)
            {

            }
            return null;
        }
        protected override void OnPostExecute(Java.Lang.Object result)
        {
            if (context != null && !context.IsDetached && !context.IsRemoving)
            {
                context.SetMail();
            }

            // Hidden on every path, including when the fragment has gone.
            progdialog.Hide();
        }
    }
}
