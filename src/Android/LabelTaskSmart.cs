/*
 * Refreshes the home fragment's labels behind a loading dialog. The background step does no work
 * of its own: it posts SetLabels(update: true) to the UI thread. OnPostExecute then hides the
 * dialog.
 */
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Java.Util;
using Newtonsoft.Json;
using Shared.Sydero.Android.Utilities;
using System;
using TabLayout = Android.Support.Design.Widget.TabLayout;

namespace Shared.Sydero.Android
{
    public class LabelTaskSmart : AsyncTask
    {
        Fragment_Home smart;
        string result;
        LoadingDialog progdialog;

        protected override void OnPreExecute()
        {
            result = "Getting Data!";
            progdialog.Show(LanguageConstants.Toast_Loading_General, false, false);
        }

        public LabelTaskSmart(Fragment_Home smart)
        {
            this.smart = smart;
            progdialog = new LoadingDialog(smart.CompatActivity);
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            try
            {
                // SetLabels runs on the UI thread, so any exception it throws is raised there,
                // outside this try. result only records a failure to post the call.
                smart.Activity.RunOnUiThread(() =>
                {
                    smart.SetLabels(update: true);
                });
            }
            catch (System.Exception e)
            {
                result = e.Message;
                
            }
            return null;
        }

        protected override void OnPostExecute(Java.Lang.Object result)
        {
            progdialog.Hide();

        }
    }
}
