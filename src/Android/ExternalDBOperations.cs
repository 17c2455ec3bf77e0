/*
 * Implements the IPlatformDb version hook used with the external-storage databases. Any exception
 * raised inside PerformOSSpecific is reported through Utility.UpdateHockey under "AndroidDBError",
 * with the current user's address, or "Null" when no user is signed in.
 */
using Shared.Sydero.Android.Utilities;
using System;
using System.Collections.Generic;

namespace Shared.Sydero.Android
{
    public class ExternalDBOperations : IPlatformDb
    {
        public void PerformOSSpecific(string version)
        {
            try
            {
                
            }
            catch (Exception e)
            {
                Utility.UpdateHockey("AndroidDBError", new Dictionary<string, string> {
                                   { "User" , Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" },
                                   { "Error" , e.Message },
                                   { "Method" , "PerformDbAndroidSpecific" },
                                   { "Screen" , "ExternalDBOperations" }
                }, true);
            }
        }
    }
}
