using Shared.Sydero.BusinessMailModel;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Sydero.BusinessMailModel
{
    public class BusinessHolder
    {
        public BusinessHolder()
        {
            SpecialFilteredJson = new List<SpecialFilterJSON>();
        }
        public List<SpecialFilterJSON> SpecialFilteredJson { get; set; }

    }

    /// <summary>
    /// Process-wide static state. Until BusinessHolderDataBind runs, GalvevelAppData is null and
    /// both lookups return their defaults.
    /// </summary>
    public static class BusinessHolderData
    {
        public static BusinessHolder GalvevelAppData { get; set; }

        /// <summary>
        /// After login, this has to be called so that static class of Business Mails are fillup.
        /// </summary>
        public static void BusinessHolderDataBind(string path)
        {
            MailSqlite sqlite = new MailSqlite();
            List<SpecialFilterJSON> items = sqlite.GetJsonData(path);
            // Contacts are appended as an extra entry with OrgID "personal", and only when at
            // least one exists.
            var contacts = sqlite.GetList_BusinessMessageContacts(path, BMSGType.CONTACT);
            if (contacts != null && contacts.Count > 0)
            {
                items.Add(new SpecialFilterJSON() { OrgID = "personal", DisplayingMessage = contacts });
            }
            // Each bind replaces the holder completely instead of merging with earlier data.
            GalvevelAppData = new BusinessHolder();
            GalvevelAppData.SpecialFilteredJson = items;
        }
        /// <summary>
        /// This method has to be called before the sql db is created, once the database is created means, 
        /// all the sms will be initialized so new jsondata will be the problem.
        /// <para>This class is mostly based on the appdata and shared that data using this class, so if appdata is not loaded class wont be called.
        /// </para>
        /// </summary>
        public static bool IsSecured(string org)
        {
            if (!string.IsNullOrEmpty(org) && GalvevelAppData != null && GalvevelAppData.SpecialFilteredJson != null && GalvevelAppData.SpecialFilteredJson.Count > 0)
                return GalvevelAppData.SpecialFilteredJson.FirstOrDefault(x => x.OrgID == org)?.IsSecured ?? false;
            return false;
        }
        public static DisplayType GetDisplayType(string org)
        {
            if (!string.IsNullOrEmpty(org) && GalvevelAppData != null && GalvevelAppData.SpecialFilteredJson != null && GalvevelAppData.SpecialFilteredJson.Count > 0)
                return GalvevelAppData.SpecialFilteredJson.FirstOrDefault(x => x.OrgID == org)?.DisplayType ?? DisplayType.FullSMS;
            return DisplayType.FullSMS;
        }
    }
}
