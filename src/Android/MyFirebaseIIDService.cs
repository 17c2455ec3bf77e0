/*
 * When the Firebase token changes, this service reads the new token, logs it at debug level and
 * starts PushRegister_TaskBackground with forceupdate set. The static SendRegistrationToServer
 * lets other code start the same registration and choose forceupdate itself.
 */
using Android.App;
using Android.Content;
using Android.Util;
using Firebase.Iid;

namespace Shared.Sydero.Android
{
    [Service(Enabled = true, Exported = true)]
    [IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
    public class MyFirebaseIIDService : FirebaseInstanceIdService
    {
        const string TAG = "MyFirebaseIIDService";
        public override void OnTokenRefresh()
        {
            var refreshedToken = FirebaseInstanceId.Instance.Token;
            Log.Debug(TAG, "Refreshed token: " + refreshedToken);
            SendRegistrationToServer(ApplicationContext, refreshedToken, true);
        }

        public static void SendRegistrationToServer(Context context, string token, bool forceupdate)
        {
            TaskHelper.StartAsyncTaskinParallel(new PushRegister_TaskBackground(context, token, forceupdate), context);
        }
    }
}
