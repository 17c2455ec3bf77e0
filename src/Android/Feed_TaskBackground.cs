using Android.Content;
using Android.OS;
using Shared.Sydero.Android.Utilities;
using System;
using System.Collections.Generic;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// Downloads the links feed of the current user into the Links and HLinks tables, at most once
    /// per news refresh window.
    /// </summary>
    public class Feed_TaskBackground : AsyncTask
    {
        Context context;
        string result;
        MailSqlite sqlite;

        const string EventUid = "Event_News_Refresh_Background";

        public Feed_TaskBackground(Context _context)
        {
            context = _context;
            sqlite = new MailSqlite();
        }

        protected override void OnPreExecute()
        {
            TaskHelper.Is_NewsTaskRunning = true;
            ServiceHelper.sendMessageToActivity(context, Constants.BackgroundNewssStarted);
        }

        /// <summary>
        /// Due when the feed was never fetched, or longer ago than the news refresh minutes, or
        /// the tables are empty.
        /// </summary>
        private bool IsDue(string userpath)
        {
            var last = sqlite.GetSingle_TraceEvent(EventUid, userpath);
            return last == null || sqlite.FindCount_Links(userpath) <= 0
                || last.Timestamp.AddMinutes(int.Parse(Constants.Settings_Value_RefreshRate_News_Default)) < DateTime.UtcNow;
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            if (((App)global::Android.App.Application.Context).IsInternetWorking)
            {
                try
                {
                    App.InitLogin(false);
                    if (Mail.CurrentUser == null)
                    {
                        result = "NoUser";
                        return null;
                    }

                    string userpath = Folder.DataBasePath_Accounts_User();
                    if (IsDue(userpath))
                    {
                        FeedTasks.FetchLinks(userpath, AppConfig.Get_User_Urls(Mail.CurrentUser.Address).Links, new HockeyIHelper());
                        // Stamped only after a successful fetch, so a failure is retried next run.
                        sqlite.InsertUpdateSingle_TraceEvent(new TraceEvent() { Uid = EventUid, Timestamp = DateTime.UtcNow }, userpath);
                        result = "Success";
                    }
                    else
                    {
                        result = "NotDue";
                    }
                }
                catch (Exception e)
                {
                    result = e.Message;
                    Utility.UpdateHockey("BackgroundNewsError", new Dictionary<string, string>
                    {
                        { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" },
                        { "Error", e.Message }
                    }, true);
                }
            }
            else
            {
                result = "NoInternet";
            }
            return null;
        }

        protected override void OnPostExecute(Java.Lang.Object result)
        {
            if (this.result == "Success")
            {
                ServiceHelper.sendMessageToActivity(context, Constants.NewNews);
            }
            TaskHelper.Is_NewsTaskRunning = false;
            ServiceHelper.sendMessageToActivity(context, Constants.BackgroundNewssEnded);
        }
    }
}
