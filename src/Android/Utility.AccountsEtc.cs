using System.Collections.Generic;
using Android.App;
using Firebase.Iid;

namespace Shared.Sydero.Android
{
    public static partial class Utility
    {
        /// <summary>
        /// Opens the Explore screen (the links feed) on top of the current screen.
        /// </summary>
        public static void Explore(MainActivity context)
        {
            if (context != null && !context.IsDestroyed)
            {
                context.ReplaceFragment(LanguageConstants.Label_Explore, context.GetFragment(new Fragment_Links(), new Dictionary<string, object>()));
                UpdateHockey("Explore", new Dictionary<string, string> { { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" } }, true);
            }
        }

        /// <summary>
        /// Sends the current Firebase token to the push backend; force makes the backend issue a
        /// new registration. Without a token yet, the token-refresh callback registers later.
        /// </summary>
        public static void RegisterWithGCM(Activity context, bool force)
        {
            var token = FirebaseInstanceId.Instance.Token;
            if (!string.IsNullOrEmpty(token))
            {
                MyFirebaseIIDService.SendRegistrationToServer(context, token, force);
            }
        }
    }
}
