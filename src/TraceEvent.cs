using SQLite;

namespace Shared.Sydero
{
    /// <summary>
    /// When an event (a send, a refresh) last ran; upserted under a fixed Uid per event.
    /// </summary>
    public class TraceEvent
    {
        [PrimaryKey]
        public string Uid { get; set; }

        /// <summary>
        /// UTC time of the last run.
        /// </summary>
        public System.DateTime Timestamp { get; set; }
    }
}
