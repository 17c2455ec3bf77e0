/*
 * Row type for sqlite-net holding a database's name, version and file path, keyed by name so each
 * name has one row.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SQLite;

namespace Shared.Sydero
{
    public class DatabaseManager
    {
        [PrimaryKey]
        public string Database_Name { get; set; }
        public string Database_Version { get; set; }
        public string Database_Path { get; set; }
    }
}
