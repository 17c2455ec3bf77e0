using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Text;
using Com.Nostra13.Universalimageloader.Core;
using Firebase.JobDispatcher;
using HockeyApp;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// Shared helpers of the Android screens: event tracking, saved preferences, the image loader
    /// and the background job.
    /// </summary>
    public static partial class Utility
    {
        /// <summary>
        /// Preferences are kept in one store named after the app.
        /// </summary>
        static ISharedPreferences Preferences(Context context)
        {
            return context.GetSharedPreferences(SharedConstants.appName, FileCreationMode.Private);
        }

        public static string GetSavedReference(Context context, string key, string defaultValue)
        {
            return Preferences(context).GetString(key, defaultValue);
        }

        public static void SavePreference(Context context, string key, string value)
        {
            Preferences(context).Edit().PutString(key, value).Commit();
        }

        public static void DeletePreference(Context context, string key)
        {
            Preferences(context).Edit().Remove(key).Commit();
        }

        /// <summary>
        /// A reused popup's view drops the click handler it got last time (kept in bound) and takes
        /// the new one, so handlers of earlier shows do not fire again.
        /// </summary>
        public static void Rebind(global::Android.Views.View view, ref EventHandler bound, EventHandler handler)
        {
            view.Click -= bound;
            bound = handler;
            view.Click += handler;
        }

        /// <summary>
        /// Sends the event to HockeyApp; with firebase set it also goes to Firebase analytics.
        /// Firebase's own errors pass false, so reporting them cannot loop.
        /// </summary>
        public static void UpdateHockey(string name, Dictionary<string, string> properties, bool firebase = true)
        {
            MetricsManager.TrackEvent(name, properties, null);
            if (firebase)
                App.TrackFirebaseEvent(name, properties);
        }

        public static void UpdateHockey(string name, string user, bool firebase)
        {
            UpdateHockey(name, new Dictionary<string, string> { { "User", !string.IsNullOrEmpty(user) ? user : "Null" } }, firebase);
        }

        public static void UpdateHockeyScreen(string screen, string user, bool firebase)
        {
            UpdateHockey("Screen", new Dictionary<string, string> { { "Screen", screen }, { "User", !string.IsNullOrEmpty(user) ? user : "Null" } }, firebase);
        }

        public static void InitImageLoaderApp(Context context)
        {
            ImageLoader.Instance.Init(new ImageLoaderConfiguration.Builder(context).Build());
        }

        /// <summary>
        /// Markup the text holds is rendered rather than shown literally.
        /// </summary>
        public static ISpanned GetFormatted(string html)
        {
            return Html.FromHtml(html ?? "", FromHtmlOptions.ModeLegacy);
        }

        /// <summary>
        /// Schedules the recurring background job; replace starts the schedule over.
        /// </summary>
        public static void InitServ(Context context, bool replace)
        {
            var dispatcher = context.CreateJobDispatcher();
            var job = dispatcher.NewJobBuilder()
                .SetService<BackgroundJob>(nameof(BackgroundJob))
                .SetRecurring(true)
                .SetTrigger(Trigger.ExecutionWindow(Constants.DefaultServciceRefreshRate * 60, Constants.DefaultServciceRefreshRate * 60 * 2))
                .SetReplaceCurrent(replace)
                .SetLifetime(Lifetime.Forever)
                .Build();
            dispatcher.Schedule(job);
        }
    }
}
