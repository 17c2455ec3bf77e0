using SQLite;

namespace Shared.Sydero
{
    public class Links
    {
        [PrimaryKey]
        public string Id { get; set; }

        public string Category { get; set; }

        /// <summary>
        /// The group key, joined to HLinks.Type.
        /// </summary>
        public string Type { get; set; }

        public string Title { get; set; }

        public string ImageUrl { get; set; }

        public string Url { get; set; }
    }
}
