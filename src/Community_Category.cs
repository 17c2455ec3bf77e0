/*
 * Holds one SQLite-stored category, keyed by Uid, with an icon plus English and Hindi titles and
 * values.
 */
namespace Shared.Sydero
{
    public class Community_Category
    {
        [SQLite.PrimaryKey]
        public string Uid { get; set; }
        public string Icon { get; set; }
        public string Title_English { get; set; }
        public string Value_English { get; set; }
        public string Title_Hindi { get; set; }
        public string Value_Hindi { get; set; }
    }
}
