/*
 * Row keyed by Uid, so each Uid keeps exactly one flag name-value pair.
 */
using SQLite;

namespace Shared.Sydero
{
    public class OfflineFlag
    {
        [PrimaryKey]
        public string Uid { get; set; }

        public string FlagName { get; set; }

        public string FlagValue { get; set; }
    }
}
