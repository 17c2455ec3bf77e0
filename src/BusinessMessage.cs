using SQLite;

namespace Shared.Sydero
{
    /// <summary>
    /// One SMS assigned to a business (Type "SMS") or to a personal contact (Type "CONTACT").
    /// </summary>
    public class BusinessMessage
    {
        /// <summary>
        /// "&lt;type&gt;_&lt;sms id&gt;".
        /// </summary>
        [PrimaryKey]
        public string Uid { get; set; }

        public string OrgId { get; set; }

        public string Type { get; set; }

        /// <summary>
        /// The sender number.
        /// </summary>
        public string Address { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// The SMS body.
        /// </summary>
        public string Description { get; set; }

        public string Date { get; set; }

        /// <summary>
        /// The message as a RawSMS; not a column.
        /// </summary>
        [Ignore]
        public RawSMS SMSBody
        {
            get
            {
                return new RawSMS { Source = Address, Date = Date, Type = Type, Body = Description, DateString = Date };
            }
        }
    }
}
