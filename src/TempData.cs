/*
 * Holds an organisation id, a filter-keys string and a list of messages. SMS starts as an empty
 * list.
 */
using System.Collections.Generic;

namespace Shared.Sydero
{
    public class TempData
    {
        public TempData()
        {
            SMS = new List<BusinessSMS>();
        }  
        public string FilterKeys { get; set; }
        public string OrgId { get; set; }
        public List<BusinessSMS> SMS { get; set; }
    }
}
