using SQLite;

namespace Shared.Sydero
{
    /// <summary>
    /// One typed detail of a business: a contact, email, link, CTA, button or keyword.
    /// </summary>
    public class Business_Generic
    {
        [PrimaryKey]
        public string Uid { get; set; }

        public string OrgId { get; set; }

        /// <summary>
        /// BConstants.GetBuzzGType(GType).
        /// </summary>
        public string GType { get; set; }

        /// <summary>
        /// For KW_SPECIAL the JSON of a SpecialFilterJSON; for LINK a GSType name.
        /// </summary>
        public string GSType { get; set; }

        /// <summary>
        /// The keyword or value (sender substring, comma list, phone, email, URL).
        /// </summary>
        public string TValue { get; set; }

        public string STValue { get; set; }

        public string Title { get; set; }

        public string STitle { get; set; }
    }
}
