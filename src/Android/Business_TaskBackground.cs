using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Shared.Sydero.Android.Utilities;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// Downloads the business directory from the backend into the accounts database, then sorts
    /// the stored mail and the device's SMS against it so the dashboard and MySMS have their rows.
    /// </summary>
    public class Business_TaskBackground : AsyncTask
    {
        private Context context;
        private string result;

        public Business_TaskBackground(Context context)
        {
            this.context = context;
        }

        protected override void OnPreExecute()
        {
            // The dashboard and MySMS show their "loading businesses" snack while this is set.
            TaskHelper.Is_Business_TaskRunning = true;
            ServiceHelper.sendMessageToActivity(context, Constants.BackgroundBusinessStarted);
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            try
            {
                if (!((App)global::Android.App.Application.Context).IsInternetWorking)
                {
                    result = "NoInternet";
                    return null;
                }
                App.InitLogin(false);
                if (Mail.CurrentUser == null)
                {
                    result = "NoUser";
                    return null;
                }
                var url = AppConfig.Get_User_Urls(Mail.CurrentUser.Address).Businesses;
                // A failed download throws before the stored directory is replaced, so the old
                // directory stays and the sort below is skipped.
                BusinessTasks.FetchAllBusiness(Folder.DataBasePath_Accounts_User(), url, new HockeyIHelper());
                BuzzHolderHelper.StoreBusinessUi(context, "Business_TaskBackground", BuzzHolderHelper.StoreBuzzType.BOTH);
                result = "Success";
            }
            catch (Exception e)
            {
                result = e.Message;
                Utility.UpdateHockey("BusinessTaskError", new Dictionary<string, string>
                {
                    { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" },
                    { "Error", e.Message },
                    { "Method", "DoInBackground" },
                    { "Screen", "Business_TaskBackground" }
                }, true);
            }
            return null;
        }

        protected override void OnPostExecute(Java.Lang.Object result)
        {
            TaskHelper.Is_Business_TaskRunning = false;
            ServiceHelper.sendMessageToActivity(context, Constants.BackgroundBusinessEnded);
            if (this.result == "Success")
            {
                ServiceHelper.sendMessageToActivity(context, Constants.NewBusiness);
            }
        }
    }
}
