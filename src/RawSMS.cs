using SQLite;

namespace Shared.Sydero
{
    /// <summary>
    /// One SMS as the raw list shows it.
    /// </summary>
    public class RawSMS
    {
        public string Body { get; set; }

        public string DateString { get; set; }

        /// <summary>
        /// DateString parsed by SpecialFormatDate.GetDateTime; not a column.
        /// </summary>
        [Ignore]
        public CustomeDateTime DateTime { get; set; }

        public string Source { get; set; }

        public string Target { get; set; }

        public string Date { get; set; }

        public string Type { get; set; }
    }
}
