using System.Collections.Generic;

namespace Shared.Sydero
{
    /// <summary>
    /// One group of links under its header's title.
    /// </summary>
    public class CLinks
    {
        public string Title { get; set; }

        public List<Links> Links { get; set; }
    }
}
