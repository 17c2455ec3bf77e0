/*
 * Holds one organisation's filter setup. It has keyword and regex lists for three tiers plus
 * exclusions, subcategory rules, message lists, display mappings, a secured flag and a display
 * type. The constructor starts every list empty, so nothing is null until a caller or deserialiser
 * sets it.
 */
using System.Collections.Generic;

namespace Shared.Sydero
{
    public class SpecialFilterJSON
    {
        public SpecialFilterJSON()
        {
            DisplayContent = new List<DisplayLogic>();
            DisplayingMessage = new List<BusinessMessageSMS>();
            SMS = new List<BusinessSMS>();
            PrimaryFilter = new List<string>();
            PrimaryRegex = new List<string>();
            SecondaryFilters = new List<string>();
            SecondaryRegex = new List<string>();
            ThirdFilters = new List<string>();
            ThirdRegex = new List<string>();
            ExcludingFilter = new List<string>();
            Subcategory = new List<SubCategorization>();
        }
        public string OrgID { get; set; }
        public string Categories { get; set; }
        /// <summary>
        /// Each tier pairs a plain keyword list with a regex list: Primary, Secondary and Third.
        /// </summary>
        public List<string> PrimaryFilter { get; set; }
        public List<string> PrimaryRegex { get; set; }
        public List<string> SecondaryFilters { get; set; }
        public List<string> SecondaryRegex { get; set; }
        public List<string> ThirdFilters { get; set; }
        public List<string> ThirdRegex { get; set; }
        public List<string> ExcludingFilter { get; set; }
        public List<SubCategorization> Subcategory { get; set; }           
        public List<BusinessSMS> SMS { get; set; }
        public List<DisplayLogic> DisplayContent { get; set; }
        public List<BusinessMessageSMS> DisplayingMessage { get; set; }
        public bool IsSecured { get; set; }
        public DisplayType DisplayType { get; set; }
    }

    /// <summary>
    /// One display rule: a key and value, a sender-check number and a Hid.
    /// </summary>
    public class DisplayLogic
    {        
        public string Key { get; set; }

        public string Value { get; set; }
        
        public int senderCheck { get; set; }

        public int Hid { get; set; }
    }

    /// <summary>
    /// Not generic, so this does not clash with
    /// System.Collections.Generic.KeyValuePair&lt;TKey,TValue&gt;, even though both namespaces are
    /// in use.
    /// </summary>
    public class KeyValuePair
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
