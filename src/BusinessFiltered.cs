using SQLite;

namespace Shared.Sydero
{
    /// <summary>
    /// The single stored result of the SMS special-filter run (id "1").
    /// </summary>
    public class BusinessFiltered
    {
        [PrimaryKey]
        public string id { get; set; }

        /// <summary>
        /// JSON of a List&lt;SpecialFilterJSON&gt;.
        /// </summary>
        public string FilteredJson { get; set; }

        public string ItemType { get; set; }

        public string Date { get; set; }

        public string ContentType { get; set; }
    }
}
