/*
 * Works with devices that isMIUI recognises by manufacturer. It shows or hides a permission hint
 * view and opens the vendor's permission editor, falling back to other screens. If the editor was
 * opened, it refreshes the SMS list after a delay. CallMISMSPermissionandRefreshSMS relies on the
 * result of CallMiSMSPermissions to decide whether to schedule FilterSMS on MainActivity.
 */
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Views;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Sydero.Android.Utilities
{
    public class PermHelper
    {
        public static void ShowHideMiPermission(global::Android.App.Activity activity,View view, List<string> inpCards, List<string> fcards)
        {
            // The hint shows only when the two lists share no element and the device matches. For
            // example, ["a","b"] against ["c"] shows it, while ["a","b"] against ["b"] hides it. A
            // null list makes Intersect throw.
            if ((inpCards.Intersect(fcards).Count() < 1) && isMIUI())
            {
                if (view != null)
                {
                    view.Visibility = global::Android.Views.ViewStates.Visible;
                }
            }
            else
            {
                if (view != null)
                {
                    view.Visibility = global::Android.Views.ViewStates.Gone;
                }
            }
        }

        public static void CallMISMSPermissionandRefreshSMS(global::Android.App.Activity activity)
        {
            try
            {
                if (CallMiSMSPermissions(activity))
                {
                    // The parameterless Handler uses the calling thread's looper, so this must run
                    // on a thread that has one, such as the UI thread.
                    using (var handler = new Handler())
                    {
                        handler.PostDelayed(() => {
                            // The refresh runs 10 seconds later, after the user may have left the
                            // settings screen. The activity is checked first because it may have
                            // been destroyed in the meantime.
                            if (activity != null && !activity.IsDestroyed && (activity is MainActivity))
                            {
                                (activity as MainActivity).FilterSMS(true, false,BuzzHolderHelper.StoreBuzzType.SMSONLY);
                            }
                        }, 10000);
                    }
                }
            }
            catch (Exception ex)
            {
                Utility.UpdateHockey("MIUIPERMERROR", new Dictionary<string, string>() { { "Method", "CallMISMSPermissionandRefreshSMS" }, { "Error", ex.Message }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" } }, true);
            }
        }

        public static bool CallMiSMSPermissions(global::Android.App.Activity Context)
        {
            var ismiui = isMIUI();

            if (ismiui)
            {

                try
                {
                    // Each StartActivity throws when no activity matches the intent, and that
                    // exception moves the code on to the next candidate.
                    Intent intent = new Intent("miui.intent.action.APP_PERM_EDITOR");
                    intent.SetClassName("com.miui.securitycenter", "com.miui.permcenter.permissions.PermissionsEditorActivity");
                    intent.PutExtra("extra_pkgname", Context.PackageName);
                    Context.StartActivity(intent);
                }
                catch (Exception)
                {
                    try
                    {
                        Intent intent = new Intent("miui.intent.action.APP_PERM_EDITOR");
                        intent.SetClassName("com.miui.securitycenter", "com.miui.permcenter.permissions.AppPermissionsEditorActivity");
                        intent.PutExtra("extra_pkgname", Context.PackageName);
                        Context.StartActivity(intent);
                    }
                    catch (Exception)
                    {
                        // The last fallback is the system app details screen for this package.
                        Intent intent = new Intent("android.settings.APPLICATION_DETAILS_SETTINGS");
                        global::Android.Net.Uri uri = global::Android.Net.Uri.FromParts("package", Context.PackageName, null);
                        intent.SetData(uri);
                        Context.StartActivity(intent);
                    }
                }
            }

            // Returns true on a matching device whichever screen opened, and false elsewhere
            // without opening anything.
            return ismiui;
        }

        public static bool isMIUI()
        {
            var brand = Build.Manufacturer;

            // Lowercasing makes the manufacturer comparison case-insensitive.
            if (brand.ToLower().Equals("xiaomi"))
            {
                return true;
            }
            else
                return false;
        }
    }
}
