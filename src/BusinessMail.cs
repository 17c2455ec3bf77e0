using SQLite;

namespace Shared.Sydero
{
    /// <summary>
    /// One business of the directory.
    /// </summary>
    public class BusinessMail
    {
        [PrimaryKey]
        public string Uid { get; set; }

        public string OrgId { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// Logo URL.
        /// </summary>
        public string Logo { get; set; }

        /// <summary>
        /// A BType name; also the SpecialCardGroup string of the SMS cards.
        /// </summary>
        public string BType { get; set; }

        /// <summary>
        /// The category shown; also the card cover (CType) of the SMS cards.
        /// </summary>
        public string BSType { get; set; }

        /// <summary>
        /// HTML description.
        /// </summary>
        public string STitle { get; set; }

        /// <summary>
        /// "#rrggbb" brand colour or a SpecialCardCover name.
        /// </summary>
        public string Cover { get; set; }
    }
}
