namespace Shared.Sydero
{
    /// <summary>
    /// The short form of a mail row: exactly the columns of MailSqlite.GetShortInboxColumns. It has
    /// no table of its own; short-list queries read MailTable rows into it.
    /// </summary>
    public class SMailTable
    {
        public string Uuid { get; set; }

        public string Uid { get; set; }

        public string Subject { get; set; }

        public string From { get; set; }

        public string To { get; set; }

        public string DateTime { get; set; }

        public bool IsLast { get; set; }

        public bool IsRead { get; set; }

        public int Attachment_Count { get; set; }

        public int Inline_Count { get; set; }
    }
}
