using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Support.V7.App;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// Runs a screen's load off the UI thread and hands its result back on the UI thread:
    /// onPost gets "Success" and the loaded object, or the error message and null.
    /// </summary>
    public class GenericTask : AsyncTask
    {
        private Activity activity;
        private string message;
        private Action<string, object> onPost;
        private Func<object> work;
        private LoadingDialog dialog;
        private string result;
        private object item;

        /// <summary>
        /// With a message, a loading dialog shows it while the work runs; null shows nothing.
        /// </summary>
        public GenericTask(Activity activity, string message, Action<string, object> onPost, Func<object> work)
        {
            this.activity = activity;
            this.message = message;
            this.onPost = onPost;
            this.work = work;
            if (message != null && activity is AppCompatActivity)
            {
                dialog = new LoadingDialog(activity as AppCompatActivity);
            }
        }

        protected override void OnPreExecute()
        {
            dialog?.Show(message, false, false);
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            try
            {
                item = work();
                result = "Success";
            }
            catch (Exception e)
            {
                item = null;
                result = e.Message;
            }
            return null;
        }

        protected override void OnPostExecute(Java.Lang.Object result)
        {
            dialog?.Hide();
            // A closed screen gets nothing back, so its views are never touched after it is gone.
            if (activity != null && !activity.IsDestroyed)
            {
                onPost?.Invoke(this.result, item);
            }
        }
    }
}
