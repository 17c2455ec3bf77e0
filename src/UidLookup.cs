using SQLite;

namespace Shared.Sydero
{
    /// <summary>
    /// Top and bottom markers of the Gmail/Outlook incremental sync, one pair per account.
    /// </summary>
    public class UidLookup
    {
        /// <summary>
        /// "&lt;email&gt;_top" or "&lt;email&gt;_bottom".
        /// </summary>
        [PrimaryKey]
        public string uuid { get; set; }

        public string email { get; set; }

        public string folder { get; set; }

        public bool istop { get; set; }

        public string timestamp { get; set; }

        /// <summary>
        /// The IMAP UID at this end of the synced range.
        /// </summary>
        public string uid { get; set; }
    }
}
