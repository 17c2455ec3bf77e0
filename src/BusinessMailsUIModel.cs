using SQLite;

namespace Shared.Sydero
{
    /// <summary>
    /// The dashboard counts of one business.
    /// </summary>
    public class BusinessMailsUIModel
    {
        [PrimaryKey]
        public string OrgID { get; set; }

        public int GmailCount_Docs { get; set; }

        public int GmailCount_Total { get; set; }

        public int HotmailCount_Docs { get; set; }

        public int HotmailCount_Total { get; set; }

        public int WondermailCount_Docs { get; set; }

        public int WondermailCount_Total { get; set; }

        /// <summary>
        /// Old name of WondermailCount_Docs.
        /// </summary>
        [Ignore]
        public int GalvevelCount_Docs { get => WondermailCount_Docs; set => WondermailCount_Docs = value; }

        /// <summary>
        /// Old name of WondermailCount_Total.
        /// </summary>
        [Ignore]
        public int GalvevelCount_Total { get => WondermailCount_Total; set => WondermailCount_Total = value; }

        public int SMSCount_Total { get; set; }

        public int SMSCount_UnRead { get; set; }
    }
}
