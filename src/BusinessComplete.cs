using System.Collections.Generic;

namespace Shared.Sydero
{
    /// <summary>
    /// The business directory as the server sends it.
    /// </summary>
    public class BusinessComplete
    {
        public List<BusinessMail> Businesses { get; set; }

        public List<Business_Generic> Businesses_Details { get; set; }
    }
}
