/*
 * sqlite-net row keyed by Uuid that records a Uid, a folder name and a Deleted flag.
 */
using SQLite;

namespace Shared.Sydero
{
    public class OfflineDelete
    {
        [PrimaryKey]
        public string Uuid { get; set; }

        public string Uid { get; set; }

        public string FolderName { get; set; }

        public bool Deleted { get; set; }
    }
}
