/*
 * Describes a menu entry stored in SQLite under an integer Id, with icon, title and color text
 * plus a drawable resource id.
 */
using SQLite;

namespace Shared.Sydero
{
    public class Menu
    {
        [PrimaryKey]
        public int Id { get; set; }

        public string Icon { get; set; }

        public string Title { get; set; }

        public string Title_Color { get; set; }

        public string Icon_Color { get; set; }

        /// <summary>
        /// drawable id <see cref="Resource.Drawable"/>
        /// </summary>
        public int ImageIcon { get; set; }

        /// <summary>
        /// Prints only Id, Icon and Title; the colors and ImageIcon are left out.
        /// </summary>
        public override string ToString()
        {
            return string.Format("[Menu:Id={0},Icon={1}, Title={2} ]", Id, Icon, Title);
        }
    }
}
