using SQLite;

namespace Shared.Sydero
{
    /// <summary>
    /// The header of one group of links.
    /// </summary>
    public class HLinks
    {
        [PrimaryKey]
        public string Id { get; set; }

        public string Category { get; set; }

        public string Type { get; set; }

        public string Title { get; set; }
    }
}
