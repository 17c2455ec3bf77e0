using System.Collections.Generic;

namespace Shared.Sydero
{
    public class FeedComplete
    {
        public List<RssItem> Feeds { get; set; }
        public List<Links> Links { get; set; }
    }
}
