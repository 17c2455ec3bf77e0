using System.Collections.Generic;

namespace Shared.Sydero
{
    /// <summary>
    /// The links feed as the server sends it.
    /// </summary>
    public class CHLinks
    {
        public List<HLinks> Headers { get; set; }

        public List<Links> Links { get; set; }
    }
}
