/*
 * Holds cards and filter definitions. The constructor makes both lists empty, so callers can add
 * items without null checks.
 */
using System.Collections.Generic;

namespace Shared.Sydero
{
    public class SpecialFilterContainer
    {
        public SpecialFilterContainer()
        {            
            FilterCards = new List<SpecialFilterCards>();
            JsonData = new List<SpecialFilterJSON>();
        }
        public List<SpecialFilterCards> FilterCards { get; set; }
        public List<SpecialFilterJSON> JsonData { get; set; }
    }
}
