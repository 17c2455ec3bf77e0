using SQLite;

namespace Shared.Sydero
{
    /// <summary>
    /// One mail of a folder in the per-user database. SMailTable is its short form
    /// (ObjectTypeHelper.ConvertToSMailTable).
    /// </summary>
    public class MailTable
    {
        /// <summary>
        /// "&lt;foldername&gt;_&lt;uid&gt;", the key the local store upserts on.
        /// </summary>
        [PrimaryKey]
        public string Uuid { get; set; }

        /// <summary>
        /// The IMAP UID as text; SQL sorts it numerically with "Uid * 1".
        /// </summary>
        public string Uid { get; set; }

        public string MessageId { get; set; }

        /// <summary>
        /// Message ids of the thread, each followed by a comma.
        /// </summary>
        public string References { get; set; }

        public string Subject { get; set; }

        public string BCC { get; set; }

        public string CC { get; set; }

        public string ContentType { get; set; }

        /// <summary>
        /// Empty after a Gmail/Outlook populate run; filled later.
        /// </summary>
        public string Body { get; set; }

        public string To { get; set; }

        public string From { get; set; }

        public string DateTime { get; set; }

        /// <summary>
        /// Lower case, whitespace removed ("Sent Items" is "sentitems").
        /// </summary>
        public string FolderName { get; set; }

        public int Attachment_Count { get; set; }

        public int Inline_Count { get; set; }

        public bool IsFirst { get; set; }

        /// <summary>
        /// Marks the oldest mail on the server.
        /// </summary>
        public bool IsLast { get; set; }

        public bool IsRead { get; set; }
    }
}
