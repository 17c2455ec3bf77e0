/*
 * sqlite-net row for one settings entry keyed by Uid. It holds display text, category grouping,
 * icon styling as strings, an integer image icon and a tint.
 */
using SQLite;

namespace Shared.Sydero
{
    public class SettingPref
    {
        [PrimaryKey]
        public string Uid { get; set; }
        public string Icon { get; set; }
        public string Title { get; set; }
        public string Value { get; set; }
        public string Category { get; set; }
        public string Category_Icon { get; set; }
        public string Category_Icon_Color { get; set; }
        public string Category_Icon_Size { get; set; }
        public int ImageIcon { get; set; }
        public string Tint { get; set; }
    }

}
