using Android.Content;
using Android.OS;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// Shows a push payload off the UI thread, because the notification images load synchronously.
    /// </summary>
    public class ShowNotificationTask : AsyncTask
    {
        Context context;
        string payload;

        public ShowNotificationTask(Context context, string payload)
        {
            this.context = context;
            this.payload = payload;
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            // performAction reports its own failures.
            new LocalNotificationHelper().performAction(context, payload);
            return null;
        }
    }
}
