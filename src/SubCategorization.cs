/*
 * Pairs a subcategory key with a keyword list, which starts empty, and an isRegex flag.
 */
using System.Collections.Generic;

namespace Shared.Sydero
{
    public class SubCategorization
    {
        public SubCategorization()
        {
            keywords = new List<string>();            
        }
        public string key { get; set; }
        public List<string> keywords { get; set; }
        public bool isRegex { get; set; }
    }
}
