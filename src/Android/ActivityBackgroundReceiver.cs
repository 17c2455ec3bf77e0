using Android.Content;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// Receives the SMS broadcasts while the background job runs.
    /// </summary>
    public class ActivityBackgroundReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
        }
    }
}
