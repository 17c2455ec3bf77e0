using SQLite;

namespace Shared.Sydero
{
    /// <summary>
    /// One message of the outbox in the per-user database.
    /// </summary>
    public class OfflineSend
    {
        /// <summary>
        /// UTC file time at creation.
        /// </summary>
        [PrimaryKey]
        public long Uid { get; set; }

        public string OldUid { get; set; }

        public string DateTime { get; set; }

        public string References { get; set; }

        public string MessageId { get; set; }

        public string To { get; set; }

        public string CC { get; set; }

        public string BCC { get; set; }

        public string Subject { get; set; }

        public string From { get; set; }

        public string Body { get; set; }

        /// <summary>
        /// JSON of a MailReference.
        /// </summary>
        public string MailReference { get; set; }

        /// <summary>
        /// "New", "Reply", "ReplyAll" or "Forward" (case-sensitive).
        /// </summary>
        public string MessageType { get; set; }

        /// <summary>
        /// Comma-separated local file paths.
        /// </summary>
        public string Attachments { get; set; }

        /// <summary>
        /// JSON of the SmsObj for recipients that get an SMS.
        /// </summary>
        public string SMS_To { get; set; }

        public bool Is_MailSent { get; set; }

        public bool Is_SMSSent { get; set; }

        public bool Is_Copied { get; set; }

        public bool Is_Confirm { get; set; }
    }
}
