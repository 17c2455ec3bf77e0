/*
 * Process-wide running flags and status strings, together with launchers for the app's background
 * tasks. Each guarded Run_ method starts its task only while the matching flag is false; setting
 * and clearing the flag is left to the task, as Send_TaskBackground does. The download launchers
 * have no guard. Every launch goes through StartAsyncTaskinParallel, so tasks run on the shared
 * thread pool instead of the serial default.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Widget;
using System;

namespace Shared.Sydero.Android
{
    public class TaskHelper
    {
        /// <summary>
        /// These are plain static properties with no locking. Because OnPreExecute runs
        /// synchronously inside ExecuteOnExecutor, a task that sets its flag there is already
        /// marked running by the time its launcher returns.
        /// </summary>
        public static bool Is_ForeGroundRefreshTaskRunning { get; set; }
        public static bool Is_BackGroundRefreshTaskRunning { get; set; }
        public static bool Is_ContactTaskRunning { get; set; }
        public static bool Is_UsersTaskRunning { get; set; }
        public static bool Is_SendTaskRunning { get; set; }
        public static bool Is_DeleteTaskRunning { get; set; }
        public static bool Is_NewsTaskRunning { get; set; }
        public static bool Is_DownloadTaskRunning { get; set; }
        public static bool Is_SpecialFolderTaskRunning { get; set; }
        public static bool Is_First_TaskBackgroundRunning { get; set; }
        public static bool Is_LoginTaskRunning { get; set; }
        public static bool Is_CopySent_TaskRunning { get; set; }
        public static bool Is_Business_TaskRunning { get; set; }
        public static bool Is_BackGroundRefreshTaskOthersRunning { get; set; }
        public static bool Is_BackGroundRefreshTaskOthersBodyRunning { get; set; }
        public static bool loadmore { get; set; }
        public static bool Is_AnalyzeSmsTaskRunning { get; set; }

        /// <summary>
        /// Holds the latest status text pushed by Send_TaskBackground.updateStatus.
        /// </summary>
        public static string SendTask_CurrentStatus { get; set; }
        public static string RefreshTask_CurrentStatus { get; set; }

        public static void StartAsyncTaskinParallel(AsyncTask task, Context cont)
        {
            try
            {
                // From API level 11 onward, plain Execute runs tasks one after another, so the
                // thread-pool executor is chosen to let these tasks overlap. Older versions fall
                // back to Execute.
                if ((int)Build.VERSION.SdkInt >= 11)
                {
                    task.ExecuteOnExecutor(AsyncTask.ThreadPoolExecutor);
                }
                else
                {
                    task.Execute();
                }
            }
            catch (Exception ex)
            {
                // Start failures, such as executing the same AsyncTask instance a second time, are
                // shown as a short toast instead of crashing.
                Toast.MakeText(cont, ex.Message, ToastLength.Short).Show();
            }
        }

        public static void Run_AnalyzeSMSTask(MainActivity context, bool issilent, int screen)
        {
            if (!Is_AnalyzeSmsTaskRunning)
            {
                AnalyzeSmsTask task = new AnalyzeSmsTask(context, BuzzHolderHelper.StoreBuzzType.BOTH, screen, issilent);
                StartAsyncTaskinParallel(task, context);
            }
        }

        public static void Run_ContactTask(AppCompatActivity context)
        {
            if (!Is_ContactTaskRunning)
            {
                Contact_TaskBackground background = new Contact_TaskBackground(context);
                StartAsyncTaskinParallel(background, context);
            }
        }

        public static void Run_RefreshTask(Context context, bool forcerun)
        {
            if (!Is_BackGroundRefreshTaskRunning)
            {
                StartAsyncTaskinParallel(new Refresh_TaskBackground(context, forcerun), context);
            }
        }

        public static void Run_RefreshTaskOthers(Context context)
        {
            if (!Is_BackGroundRefreshTaskOthersRunning)
            {
                StartAsyncTaskinParallel(new Refresh_TaskBackground_Others(context), context);
            }
        }

        public static void Run_ForeGround_RefreshTask_Upwards(Context context, string foldername, IMailUpdate mailUpdate)
        {
            if (!Is_ForeGroundRefreshTaskRunning)
            {
                StartAsyncTaskinParallel(new Refresh_TaskForeground_Upwards(context, foldername, mailUpdate), context);
            }
        }
        public static void Run_ForeGround_RefreshTask_Downwards(BaseFragment context, IMailUpdate mailUpdate, string uid)
        {
            if (!Is_ForeGroundRefreshTaskRunning)
            {
                // The fragment's Activity serves as the toast context for start failures.
                StartAsyncTaskinParallel(new Refresh_TaskForeground_Downwards(context, mailUpdate, uid), context.Activity);
            }
        }

        public static void Run_NewsTask(Context context)
        {
            if (!Is_NewsTaskRunning)
            {
                StartAsyncTaskinParallel(new Feed_TaskBackground(context), context);
            }
        }

        public static void Run_SendTask(Context context, bool sendsmsauto)
        {
            if (!Is_SendTaskRunning)
            {
                Send_TaskBackground task = new Send_TaskBackground(context);
                StartAsyncTaskinParallel(task, context);
            }
        }

        /// <summary>
        /// Unlike the guarded launchers, this starts a new download every time it is called.
        /// </summary>
        public static void Run_DownloadTask(Activity context, string uuid, string email)
        {
            StartAsyncTaskinParallel(new DownloadTask(context, uuid, email), context);
        }
        public static void Run_DownloadInlineTask(Context context, string id, string email)
        {
            StartAsyncTaskinParallel(new DownloadInlineTask(context, id, email), context);
        }

        public static void Run_FirstTaskBackground(AppCompatActivity context, UserLogin item, InitSplashDialog_Status dialog_status, InitSplashDialog_Email dialog)
        {
            if (!Is_First_TaskBackgroundRunning)
            {
                StartAsyncTaskinParallel(new First_TaskBackground(item, context, dialog_status, dialog), context);
            }
        }

        public static void Run_FirstTaskBackground_old(Activity context)
        {
            if (!Is_First_TaskBackgroundRunning)
            {
                StartAsyncTaskinParallel(new First_TaskBackground_Old(context, null), context);
            }
        }

        public static void Run_LoginTask(Fragment_Login context, string name, string number, string otp, OUser user)
        {
            if (!Is_LoginTaskRunning)
            {
                StartAsyncTaskinParallel(new LoginTask(context, name, number, otp, user), context.CompatActivity);
            }
        }

        public static void Run_BusinessTask(Context context)
        {
            if (!Is_Business_TaskRunning)
            {
                StartAsyncTaskinParallel(new Business_TaskBackground(context), context);
            }
        }

        public static void Run_OtherMailsBodyTask(Context context)
        {
            if (!Is_BackGroundRefreshTaskOthersBodyRunning)
            {
                StartAsyncTaskinParallel(new Refresh_TaskBackground_Others_Body(context), context);
            }
        }

        /// <summary>
        /// Starts the send, refresh, news, business and other-mail refresh tasks in that order.
        /// Each one is guarded by its own flag, so a repeated call starts only the tasks that are
        /// not already running.
        /// </summary>
        public static void RunBackgroundTasks(Context context)
        {
            TaskHelper.Run_SendTask(context, false);
            TaskHelper.Run_RefreshTask(context, false);
            TaskHelper.Run_NewsTask(context);
            TaskHelper.Run_BusinessTask(context);
            TaskHelper.Run_RefreshTaskOthers(context);
        }
    }
}
