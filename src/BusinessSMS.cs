using SQLite;

namespace Shared.Sydero
{
    /// <summary>
    /// One device SMS.
    /// </summary>
    public class BusinessSMS
    {
        /// <summary>
        /// The numeric SMS id as text.
        /// </summary>
        [PrimaryKey]
        public string _id { get; set; }

        public string Address { get; set; }

        public string Body { get; set; }

        /// <summary>
        /// Day first, "dd/MM/yyyy HH:mm:ss".
        /// </summary>
        public string Date { get; set; }
    }
}
