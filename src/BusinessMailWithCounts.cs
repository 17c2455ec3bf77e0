using Shared.Sydero.Dashboard;

namespace Shared.Sydero
{
    /// <summary>
    /// A business with its counts, as the dashboard shows it.
    /// </summary>
    public class BusinessMailWithCounts
    {
        public BusinessMail Business { get; set; }

        public int GmailCount_Docs { get; set; }

        public int GmailCount_Total { get; set; }

        public int HotmailCount_Docs { get; set; }

        public int HotmailCount_Total { get; set; }

        public int WondermailCount_Docs { get; set; }

        public int WondermailCount_Total { get; set; }

        public int SMSCount_Total { get; set; }

        public int SMSCount_UnRead { get; set; }

        public int All_DocsCount { get; set; }

        public int All_MailCount { get; set; }

        public DataAnalyzer Analyzer { get; set; }
    }
}
