using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// Registers the Firebase token with the push backend under the current user, tagged for the
    /// news pushes. Nothing is sent without a token or a signed-in user.
    /// </summary>
    public class PushRegister_TaskBackground : AsyncTask
    {
        Context context;
        string token;
        bool forceupdate;
        string result;

        public PushRegister_TaskBackground(Context context, string token, bool forceupdate)
        {
            this.context = context;
            this.token = token;
            this.forceupdate = forceupdate;
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            try
            {
                App.InitLogin(false);
                if (string.IsNullOrEmpty(token) || Mail.CurrentUser == null)
                {
                    result = "Skipped";
                    return null;
                }
                if (!((App)global::Android.App.Application.Context).IsInternetWorking)
                {
                    result = "NoInternet";
                    return null;
                }

                var tags = new List<string> { PushNotificationHelper.Push_tag_news };
                new RegisterClient(context).Register(token, tags, Mail.CurrentUser.Address, forceupdate);
                result = "Success";
                Utility.UpdateHockey("PushRegistered", new Dictionary<string, string>
                {
                    { "User", Mail.CurrentUser.Address }
                }, true);
            }
            catch (Exception ex)
            {
                result = ex.Message;
                Utility.UpdateHockey("PushRegisterError", new Dictionary<string, string>
                {
                    { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" },
                    { "Error", ex.Message }
                }, true);
            }
            return null;
        }
    }
}
