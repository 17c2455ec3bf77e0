/*
 * Runs Android-specific follow-up work after a database version check, using the Context supplied
 * at construction. When PerformOSSpecific receives a non-empty version other than "19" and the
 * context is set, SMS messages are filtered again and then Folder.OldVersion_Common is cleared.
 * For a null, empty or "19" version nothing happens.
 */
using Android.Content;
using Shared.Sydero.Android.Utilities;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Shared.Sydero.Android
{
    public class InternalDBOperations : IPlatformDb
    {
        private Context context;

        public InternalDBOperations(Context context) {
            this.context = context;
        }

        public void PerformOSSpecific(string version)
        {
            try
            {
                if (!string.IsNullOrEmpty(version))
                {
                    if (version != "19")
                    {
                        if (context != null) {
                            // On MainActivity the filtering goes through its FilterSMS method. Any
                            // other context runs BuzzHolderHelper.StoreBusinessUi on a background
                            // task instead.
                            if (context is MainActivity)
                            {
                                var mainact = context as MainActivity;
                                mainact.FilterSMS(true, false, BuzzHolderHelper.StoreBuzzType.SMSONLY); // Filter all the Sms messages
                            }
                            else {
                                // Exceptions thrown inside this task are not caught by the
                                // surrounding catch, which only covers code running on the calling
                                // thread.
                                Task.Factory.StartNew(() => {
                                    BuzzHolderHelper.StoreBusinessUi(context,
                                    "GetSmsBusiness_Task", BuzzHolderHelper.StoreBuzzType.SMSONLY);
                                });
                            }
                            Folder.OldVersion_Common = null;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Utility.UpdateHockey("AndroidDBError", new Dictionary<string, string> {
                                   { "User" , Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" },
                                   { "Error" , e.Message },
                                   { "Method" , "PerformDbAndroidSpecific" },
                                   { "Screen" , "InternalDBOperations" }
                }, true);
            }
        }
    }
}
