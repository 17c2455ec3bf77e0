using System.Collections.Generic;

namespace Shared.Sydero
{
    /// <summary>
    /// One matched SMS prepared for display.
    /// </summary>
    public class BusinessMessageSMS
    {
        public string _id { get; set; }

        public string Date { get; set; }

        public string Logo { get; set; }

        /// <summary>
        /// The sender OrgId, or the raw address when no label matched.
        /// </summary>
        public string Title { get; set; }

        public string SMSbody { get; set; }

        public List<BusinessMessageDisplay> Messagedisplay { get; set; }

        public string SubCategorization { get; set; }
    }
}
