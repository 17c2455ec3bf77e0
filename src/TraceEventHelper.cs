using System;

namespace Shared.Sydero
{
    /// <summary>
    /// The trace events the sync and send jobs stamp, and the check whether a job is due.
    /// </summary>
    public class TraceEventHelper
    {
        public TraceEvent Event_Mail_Send { get { return Stamp("Event_Mail_Send"); } }

        public TraceEvent Event_Mail_Refresh_Foreground { get { return Stamp("Event_Mail_Refresh_Foreground"); } }

        public TraceEvent Event_Mail_Refresh_Background { get { return Stamp("Event_Mail_Refresh_Background"); } }

        public TraceEvent Event_Mail_Refresh_Background_Gmail { get { return Stamp("Event_Mail_Refresh_Background_Gmail"); } }

        public TraceEvent Event_Mail_Refresh_Background_Outlook { get { return Stamp("Event_Mail_Refresh_Background_Outlook"); } }

        static TraceEvent Stamp(string uid)
        {
            return new TraceEvent { Uid = uid, Timestamp = DateTime.UtcNow };
        }

        /// <summary>
        /// True when the event was never stored, or was stored more than hours ago: the job is
        /// due.
        /// </summary>
        public bool EventLastRefreshed(string dbPath, TraceEvent ev, int hours)
        {
            var stored = new MailSqlite().GetSingle_TraceEvent(ev.Uid, dbPath);
            return stored == null || stored.Timestamp.AddHours(hours) < DateTime.UtcNow;
        }
    }
}
