using SQLite;

namespace Shared.Sydero
{
    public class RssItem
    {
        [PrimaryKey]
        public string Id { get; set; }

        public string Title { get; set; }

        public string Link { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Constants.Category_English or Constants.Category_Hindi.
        /// </summary>
        public string Category { get; set; }

        /// <summary>
        /// Text in a SQLite date format ("yyyy-MM-dd HH:mm:ss"), so datetime("PubDate") sorts it.
        /// </summary>
        public string PubDate { get; set; }
    }
}
