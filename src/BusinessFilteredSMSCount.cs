using SQLite;

namespace Shared.Sydero
{
    /// <summary>
    /// The SMS count of one special-filter category.
    /// </summary>
    public class BusinessFilteredSMSCount
    {
        [PrimaryKey]
        public string CategoryID { get; set; }

        public int TotalCount { get; set; }

        public int ReadCount { get; set; }
    }
}
