using System.Collections.Generic;
using System.Linq;

namespace Shared.Sydero
{
    public static class BusinessMailWithCountsHelper
    {
        /// <summary>
        /// Newest activity first, by the analyzer's CreatedAt file time; businesses with no analyzer
        /// come last in their original order.
        /// </summary>
        public static List<BusinessMailWithCounts> OrderByDate(this List<BusinessMailWithCounts> items)
        {
            if (items == null)
                return null;
            return items.OrderBy(x => x.Analyzer == null ? 1 : 0)
                .ThenByDescending(x => x.Analyzer != null && x.Analyzer.CreatedAt.HasValue ? x.Analyzer.CreatedAt.Value : 0)
                .ToList();
        }
    }
}
