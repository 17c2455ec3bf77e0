/*
 * Sends the current user's queued outbox mails over SMTP in the background and reports progress
 * through broadcasts. OnPreExecute sets TaskHelper.Is_SendTaskRunning and OnPostExecute clears it;
 * Run_SendTask reads that flag before starting another send. The background step logs in, checks
 * for queued rows, prunes with DeleteOlderSendMails, loads the rows not yet sent and checks for
 * internet. Each row then gets a message built, its type read, and a send attempt. Successful rows
 * are marked sent, with SMS details and a trace event. The result string ("Success", "NoInternet",
 * "NoActon" or an error message) drives the post step.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Widget;
using HockeyApp.Android.Metrics;
using MimeKit;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Sydero.Android
{
    public class Send_TaskBackground : AsyncTask
    {
        private Context context;
        private string result;
        private List<OfflineSend> outbox_list;
        private MailSqlite sqlite;

        /// <summary>
        /// Used only to build the "Sending n/m Mails" progress text.
        /// </summary>
        int current_item_pos = 0;
        int total_items = 0;

        protected override void OnPreExecute()
        {
            TaskHelper.Is_SendTaskRunning = true;
        }

        /// <summary>
        /// Stores each message in the static SendTask_CurrentStatus so screens can read the latest
        /// one later, and broadcasts it as action "SendTask_Status" with extra "SendTask_Message".
        /// Messages are status keys, counted progress text, or raw exception messages.
        /// </summary>
        public void updateStatus(string message)
        {
            Intent intent = new Intent("SendTask_Status");
            TaskHelper.SendTask_CurrentStatus = message;
            intent.PutExtra("SendTask_Message", message);
            context.SendBroadcast(intent);
        }

        public Send_TaskBackground(Context _context)
        {
            this.context = _context;
            this.outbox_list = new List<OfflineSend>();
            this.sqlite = new MailSqlite();
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            try
            {
                {
                    App.InitLogin(false);
                    var useremail = Mail.CurrentUser.Address;
                    var path_current_user = Folder.DataBasePath_Current_User(useremail);
                    var path_account_user = Folder.DataBasePath_Accounts_User();

                    // The count is checked first so that an empty outbox ends with "NoActon"
                    // without any further database work.
                    var get_offline_send = sqlite.FindCount_OfflineSend(path_current_user);
                    if (get_offline_send > 0)
                    {
                        var del = sqlite.DeleteOlderSendMails(Folder.DataBasePath_Current_User(Mail.CurrentUser.Address),3);
                        // Only rows with Is_MailSent false are attempted; updatesent sets that
                        // flag to true after a send, so those rows are skipped on later runs.
                        outbox_list = sqlite.GetList_OfflineSend_Full(path_current_user).Where(x => x.Is_MailSent == false).ToList();
                        if (outbox_list.Count > 0)
                        {
                            // Connectivity is checked once before the loop, not before each mail.
                            if (((App)global::Android.App.Application.Context).IsInternetWorking)
                            {
                                // The login row is read once and reused for every mail in this
                                // run.
                                var user_login = sqlite.GetSingle_UserLogin(path_account_user);
                                total_items = outbox_list.Count();
                                updateStatus("SendTask_Status_Sending_Mails");
                                foreach (var offlinesend in outbox_list)
                                {
                                    try
                                    {
                                        // The position is one-based. For the third of five rows,
                                        // IndexOf returns 2, so the status reads "Sending 3/5
                                        // Mails".
                                        current_item_pos = outbox_list.IndexOf(offlinesend) + 1;

                                        updateStatus($"Sending {current_item_pos}/{total_items} Mails");
                                        {
                                            {
                                                SmtpTasks smtptasks = new SmtpTasks(new Utilities.HockeyIHelper());
                                                MimeMessage mimemessage = smtptasks.GetMessage(offlinesend, path_account_user);
                                                EmailType emailtype = smtptasks.GetType(mimemessage);
                                                // A null result marks a failed send: the row keeps
                                                // Is_MailSent false and is attempted again on the
                                                // next run.
                                                EmailObj item = smtptasks.SendMailFunction(mimemessage, user_login, emailtype);

                                                if (item != null)
                                                {
                                                    SmsObj obj = item.SmsObj;
                                                    if (obj != null)
                                                    {
                                                        // With Is_Confirm set, the SMS notification is sent
                                                        // and recorded as sent; otherwise only the SMS
                                                        // recipient text is stored. Both branches mark the
                                                        // mail as sent and copied.
                                                        if (offlinesend.Is_Confirm)
                                                        {
                                                            SmsNotificationHelper.sendMailSMS(obj, context);
                                                            updatesent(offlinesend, obj.ToString(), true, true, true, path_current_user);
                                                        }
                                                        else if (!offlinesend.Is_Confirm)
                                                        {
                                                            updatesent(offlinesend, obj.ToString(), true, false, true, path_current_user);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // With no SMS details, the recipient text is left
                                                        // empty and only the mail is marked sent.
                                                        updatesent(offlinesend, "", true, false, true, path_current_user);
                                                    }
                                                    // Set per mail, so the last mail that succeeded or
                                                    // threw decides the outcome. If mail 2 of 3 throws
                                                    // and mail 3 succeeds, result ends as "Success"; if
                                                    // mail 3 then throws instead, result ends as that
                                                    // mail's message. A null send result does not touch
                                                    // result.
                                                    result = "Success";
                                                    updateStatus("SendTask_Status_Sending_Completed_Mail");

                                                    var _traceHelper = new TraceEventHelper();
                                                    sqlite.InsertUpdateSingle_TraceEvent(_traceHelper.Event_Mail_Send, path_current_user);
                                                }
                                                else if (item == null)
                                                {
                                                    updateStatus("SendTask_Status_Sending_Failed");
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        // This catch covers a single mail, so the loop moves on to
                                        // the remaining rows.
                                        result = e.Message;
                                        updateStatus(e.Message);
                                    }
                                }

                                // Runs after the loop whenever there was internet, even if no mail
                                // succeeded. It is skipped if a foreground refresh is already
                                // running.
                                TrySyncSentFolder();
                            }
                            else
                            {
                                result = "NoInternet";
                                updateStatus("SendTask_Status_Sending_NoInternet");
                            }
                        }
                        else
                        {
                            // OnPostExecute compares against this exact spelling, so both no-work
                            // branches must keep it.
                            result = "NoActon";
                        }
                    }
                    else
                    {
                        result = "NoActon";
                    }
                }
            }
            catch (Exception e)
            {
                // Failures outside the per-mail catch, such as login or database errors, are
                // reported to HockeyApp under "SendMailError" only when a current user exists.
                if (Mail.CurrentUser != null)
                {
                    var list = new Dictionary<string, string>()
                        {
                            { "Id",(Mail.CurrentUser!=null)? Mail.CurrentUser.Address:"Null"},
                            { "Error",e.Message}
                        };

                    Utility.UpdateHockey("SendMailError", list, true);
                }
                result = e.Message;
                updateStatus("SendTask_Status_Sending_Failed");
            }
            return null;
        }

        /// <summary>
        /// Starts a refresh of "Sent Items" through TaskHelper. Any error is reported under
        /// "SentSyncError" and not rethrown, so it cannot reach the outer catch of DoInBackground.
        /// </summary>
        void TrySyncSentFolder()
        {
            try
            {
                string Foldername = "Sent Items";
                TaskHelper.Run_ForeGround_RefreshTask_Upwards(context, Foldername, null);
            }
            catch (Exception e)
            {
                if (Mail.CurrentUser != null)
                {
                    var list = new Dictionary<string, string>()
                        {
                            { "Message",  e.Message},
                            { "User", (Mail.CurrentUser != null)? Mail.CurrentUser.Address:"Null"}
                        };
                    Utility.UpdateHockey("SentSyncError", list, true);
                }
            }
        }

        /// <summary>
        /// Changes the passed row in place and writes it back. In the shown callers, email_sent and
        /// copied are true, and smssent follows Is_Confirm.
        /// </summary>
        public void updatesent(OfflineSend offlinesend,string smsto, bool email_sent, bool smssent, bool copied, string path)
        {
            var sql = new MailSqlite();
            offlinesend.SMS_To = smsto;
            offlinesend.Is_MailSent = email_sent;
            offlinesend.Is_SMSSent = smssent;
            offlinesend.Is_Copied = copied;
            sql.InsertUpdateSingle_OffflineSendItem(offlinesend, path);
        }

        public void SendMessagetoAsk()
        {
            Intent intent = new Intent("SmsNotificationRunTask");
            intent.PutExtra("SmsNotificationRunTask", "SmsNotificationRunTask");
            context.SendBroadcast(intent);
        }

        /// <summary>
        /// The activity gets "SentMails" only when the final result is "Success". The dismiss
        /// status and the flag reset happen on every path.
        /// </summary>
        protected override void OnPostExecute(Java.Lang.Object result)
        {
            if (this.result != null)
            {
                if (this.result != "NoActon")
                {
                    if (this.result == "Success")
                    {
                        if (outbox_list.Count > 0)
                        {
                            ServiceHelper.sendMessageToActivity(context, "SentMails");
                        }
                    }
                }
            }
            updateStatus("SendTask_Status_Dismiss");
            // Cleared last, so a new send cannot start until the dismiss status has been
            // broadcast.
            TaskHelper.Is_SendTaskRunning = false;
        }

    }
}
