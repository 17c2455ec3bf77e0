/*
 * Wraps the device keyguard to report whether a secure lock screen is set and to launch the system
 * credential confirmation. The constructor sets IsKeyEnabled. ShowAuthenticationScreen stores the
 * card in a static property and starts confirmation for a result under LockScreenRequestId, so the
 * host's result handler can match that code and read BankAccount.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Content.PM;

namespace Shared.Sydero.Android.Utilities
{
    public class LockScreenHelper
    {
        /// <summary>
        /// Request code the host activity compares in its activity result to recognise this
        /// confirmation.
        /// </summary>
        public static readonly int LockScreenRequestId = 291;
        
        KeyguardManager keyguardManager;
        global::Android.Support.V4.App.FragmentActivity context;

        public LockScreenHelper(global::Android.Support.V4.App.FragmentActivity context)
        {
            try
            {
                this.context = context;

                keyguardManager = (KeyguardManager)context.GetSystemService(Context.KeyguardService);

                if (!keyguardManager.IsKeyguardSecure)
                {
                    IsKeyEnabled = false;
                    return;
                }
                else
                {
                    IsKeyEnabled = true;
                }
            }
            catch (Exception ex)
            {
                // Any failure while reading the keyguard counts as no secure lock and is reported
                // to telemetry.
                IsKeyEnabled = false;
                Utility.UpdateHockey("LockScreenHelperError", new Dictionary<string, string>
                {
                    { "User" , Mail.CurrentUser != null ? Mail.CurrentUser.Address : "" },
                    {"Error" ,ex.Message },
                    { "InnerError" , ex.InnerException != null ? ex.InnerException.Message : "" }
                },true);
            }
        }
        
        public bool IsKeyEnabled { get; private set; }

        public static SingleFilterCards BankAccount { get; private set; }

        public void ShowAuthenticationScreen(SingleFilterCards BankAccount)
        {
            LockScreenHelper.BankAccount = BankAccount;
            // CreateConfirmDeviceCredentialIntent returns null when no secure lock is set; nothing
            // starts then, but BankAccount has already been replaced.
            var intent = keyguardManager.CreateConfirmDeviceCredentialIntent(null, null);
            if (intent != null)
            {
                (context as Activity).StartActivityForResult(intent, LockScreenRequestId);
            }
        }
    }
}
