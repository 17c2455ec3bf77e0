using Android.Content;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// Tells the open screens what a task is doing: the message goes out as a "BackgroundMails"
    /// broadcast with the message in its "Status" extra, e.g. "NewMails" or "DeletedMails".
    /// The background job's own "BackgroundMails" broadcast carries "StartBackground" instead.
    /// </summary>
    public static class ServiceHelper
    {
        public static void sendMessageToActivity(Context context, string message)
        {
            if (context == null)
            {
                return;
            }
            Intent intent = new Intent(Constants.BackgroundMails);
            intent.PutExtra(Constants.Status, message);
            context.SendBroadcast(intent);
        }
    }
}
