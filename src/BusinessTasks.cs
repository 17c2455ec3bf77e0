/*
 * Keeps a local SQLite store of business data in step with a server and derives per-business
 * summaries from it. FetchAllBusiness downloads the full business list and replaces the user's
 * stored business and detail rows. StoreBusinessUI reads those rows back and matches senders from
 * each configured mail account to a business through keyword rows. It then writes per-business
 * counts and analyzer rows. SaveAllSMS runs SMS through a two-stage keyword filter and stores the
 * grouped result and its counts, and the ConvertToList overloads join stored businesses with their
 * UI count rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Android.App;
using Android.Content;
using Newtonsoft.Json;
using Shared.Sydero.BusinessMailModel;
using Shared.Sydero.Dashboard;

namespace Shared.Sydero
{
    public class BusinessTasks
    {
        public static List<string> ExceptionList = new List<string>();
        public static bool IsFirstTime { get; set; } = false;

        /// <summary>
        /// Downloads the JSON at url and deserializes it into a BusinessComplete whose two lists
        /// replace the stored rows for userpath.
        /// </summary>
        public static void FetchAllBusiness(string userpath, string url, IHockeyHelper helper)
        {
            try
            {
                using (WebClient webClient = new WebClient())
                {
                    MailSqlite sqlite = new MailSqlite();
                    // Request headers are built from the login stored under userpath.
                    UserLogin login = sqlite.GetSingle_UserLogin(userpath);
                    HeaderHelper.AddHeader(webClient, login);
                    var response = webClient.DownloadString(url);

                    var r = JsonConvert.DeserializeObject<BusinessComplete>(response);
                    // The deletes run only after the download and deserialization succeed, so a
                    // network or JSON failure leaves the previous rows in place. The inserts then
                    // refill the emptied tables, making each run a full replace rather than a
                    // merge.
                    var v = sqlite.DeleteData_BusinessMail(userpath);
                    var b = sqlite.DeleteData_Business_Generic(userpath);
                    var res1 = sqlite.InsertorUpdateList_BusinessMail(r.Businesses, userpath);
                    var res2 = sqlite.InsertorUpdateList_Business_Generic(r.Businesses_Details, userpath);
                }
            }
            catch (Exception e)
            {
                // Logs the current user's address (or "Null"), the message and any inner message,
                // then rethrows so the caller still sees the failure.
                helper.TrackEvent("FetchAllBusiness Error", new Dictionary<string, string> { { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null"}, { "Error", e.Message }, { "InnerError", e.InnerException != null ? e.InnerException.Message : "Null" } });
                throw e;
            }
        }
        /// <summary>
        /// path selects the store that holds business rows. pathHolder names up to three account
        /// stores, and each null or empty entry is skipped.
        /// </summary>
        public static void StoreBusinessUI(string path, AccountPathHolder pathHolder)
        {
            MailSqlite sqlite = new MailSqlite();
            List<string> items_all = new List<string>();
            List<Business_Generic> businesses_keyword_mail = sqlite.GetBusinessDetailsByBusiness_Type(path, GType.KW_MAIL);
            List<BusinessMail> buzz = sqlite.GetList_BusinessMail(path);
            // For each configured account, every distinct sender is mapped to an OrgId by
            // GetOrgid. Senders matching no keyword become empty strings, which are dropped below.
            // Each list has one entry per sender, so an OrgId can repeat.
            var wondermail = !string.IsNullOrEmpty(pathHolder.Wondermail) ? sqlite.GetDistinctFroms(pathHolder.Wondermail).Select(x => GetOrgid(x, businesses_keyword_mail)).ToList() : null;
            var gmail = !string.IsNullOrEmpty(pathHolder.Gmail) ? sqlite.GetDistinctFroms(pathHolder.Gmail).Select(x => GetOrgid(x, businesses_keyword_mail)).ToList() : null;
            var hotmail = !string.IsNullOrEmpty(pathHolder.Hotmail) ? sqlite.GetDistinctFroms(pathHolder.Hotmail).Select(x => GetOrgid(x, businesses_keyword_mail)).ToList() : null;
            if (wondermail != null)
            {
                items_all.AddRange(wondermail);
            }
            if (gmail != null)
            {
                items_all.AddRange(gmail);
            }
            if (hotmail != null)
            {
                items_all.AddRange(hotmail);
            }
            var source = new List<BusinessMailsUIModel>();
            // Drops unmatched senders and keeps one OrgId per AppConfig.GetDomain result, the
            // first found in Wondermail, Gmail, Hotmail order. Only businesses whose OrgId
            // survives this step are processed below.
            items_all = items_all.Where(s => !string.IsNullOrEmpty(s)).DistinctBy(x => AppConfig.GetDomain(x)).ToList();
            buzz = buzz.Where(x => items_all.Any(y => x.OrgId.Equals(y))).ToList();
            List<BusinessMailsUIModel> uIModels = sqlite.Get_BusinessMailUI(path);
            var dA_List = new List<DataAnalyzer>();
            foreach (var item in buzz)
            {
                var kws = businesses_keyword_mail.Where(y => y.OrgId.Equals(item.OrgId) && !string.IsNullOrEmpty(y.TValue)).Select(z => z.TValue).ToList();
                // Builds a path holder naming only the accounts where this business had a sender,
                // so its counts come from those accounts alone. For example, an OrgId found only
                // in the gmail list yields Gmail set, with Hotmail and Wondermail null.
                string g = gmail != null && gmail.Count > 0 && gmail.Any(x => x == item.OrgId) ? pathHolder.Gmail : null;
                string w = hotmail != null && hotmail.Count > 0 && hotmail.Any(x => x == item.OrgId) ? pathHolder.Hotmail : null;
                string m = wondermail != null && wondermail.Count > 0 && wondermail.Any(x => x == item.OrgId) ? pathHolder.Wondermail : null;
                var pathHolder_new = new AccountPathHolder { Gmail = g, Hotmail = w, Wondermail = m };
                var cc = DataAnalyzerHelper.GetItemWithCounts(uIModels,sqlite,item, pathHolder_new, kws);
                if (cc != null && cc.Item1 != null)
                {
                    source.Add(cc.Item1);
                }
                // The whole Item2 list is added, nulls included, once it holds at least one
                // non-null analyzer.
                if (cc != null && cc.Item2 != null && cc.Item2.Where(x => x != null).Count() > 0)
                {
                    dA_List.AddRange(cc.Item2);
                }

            }
            // Both results are written only after every business has been processed, and both go
            // to the same path.
            sqlite.InsertorUpdate_BusinessMailUI(source, path);
            sqlite.InsertorUpdate_DataAnalyzerList(dA_List, path, DAType.MAIL);
        }
        /// <summary>
        /// Inner join on OrgId: businesses with an empty OrgId or with no UI row are left out, and
        /// a business with several UI rows appears once per row. Returns null, not an empty list,
        /// when either input is null. The totals add only the three mail accounts, while the SMS
        /// counts stay separate; for example, doc counts of 2, 3 and 0 give All_DocsCount 5.
        /// </summary>
        public static List<BusinessMailWithCounts> ConvertToList(List<BusinessMail> buzz, List<BusinessMailsUIModel> list)
        {
            if(buzz != null && list != null)
            return (from b in buzz.Where(x => !string.IsNullOrEmpty(x.OrgId)).ToList()
                    join x in list on b.OrgId equals x.OrgID
                    select new BusinessMailWithCounts()
                    {
                        Business = b,
                        GmailCount_Docs = x.GmailCount_Docs,
                        GmailCount_Total = x.GmailCount_Total,
                        HotmailCount_Docs = x.HotmailCount_Docs,
                        HotmailCount_Total = x.HotmailCount_Total,
                        SMSCount_Total = x.SMSCount_Total,
                        SMSCount_UnRead = x.SMSCount_UnRead,
                        WondermailCount_Docs = x.WondermailCount_Docs,
                        WondermailCount_Total = x.WondermailCount_Total,
                        All_DocsCount = (x.GmailCount_Docs) + (x.HotmailCount_Docs) + (x.WondermailCount_Docs),
                        All_MailCount = (x.GmailCount_Total) + (x.HotmailCount_Total) + (x.WondermailCount_Total)
                    }).ToList();

            return null;
        }
        /// <summary>
        /// Same join as the two-argument overload, without its empty-OrgId filter, plus a left join
        /// on analyzers. A UI row with no matching analyzer still yields one item with Analyzer
        /// null, and several matching analyzers yield one item each. Any null argument, analyzers
        /// included, returns null.
        /// </summary>
        public static  List<BusinessMailWithCounts> ConvertToList(List<BusinessMail> buzz, List<BusinessMailsUIModel> list, List<DataAnalyzer> analyzers)
        {
            if (buzz != null && list != null && analyzers != null)
                return (from b in buzz
                        join x in list on b.OrgId equals x.OrgID
                        join y in analyzers on x.OrgID equals y.Orgid into gg
                        from a in gg.DefaultIfEmpty()
                        select new BusinessMailWithCounts()
                        {
                            Business = b,
                            GmailCount_Docs = x.GmailCount_Docs,
                            GmailCount_Total = x.GmailCount_Total,
                            HotmailCount_Docs = x.HotmailCount_Docs,
                            HotmailCount_Total = x.HotmailCount_Total,
                            SMSCount_Total = x.SMSCount_Total,
                            SMSCount_UnRead = x.SMSCount_UnRead,
                            WondermailCount_Docs = x.WondermailCount_Docs,
                            WondermailCount_Total = x.WondermailCount_Total, 
                            All_DocsCount = (x.GmailCount_Docs) + (x.HotmailCount_Docs) + (x.WondermailCount_Docs),
                            All_MailCount = (x.GmailCount_Total) + (x.HotmailCount_Total) + (x.WondermailCount_Total),
                            Analyzer = a

                        }).ToList();

            return null;
        }

        public static string GetOrgid(string input, List<Business_Generic> businesses_keyword)
        {
            try
            {
                var business = businesses_keyword.FirstOrDefault(x => !string.IsNullOrEmpty(x.TValue) && input.ToLower().Contains(x.TValue.ToLower()));
                return business != null ? business.OrgId : string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public static void SaveAllSMS(List<BusinessSMS> SMS, MailSqlite sqlite, string path, List<BusinessLabels> businessLabels,bool delete = false)
        {
            try
            {
                var businesses_keyword_collection = sqlite.GetBusinessDetailsByBusiness_Type(path, GType.KW_SPECIAL);
                // Keeps only rows whose GType equals the special keyword type string and parses
                // each GSType as SpecialFilterJSON. A malformed JSON value throws and ends the
                // method in the catch below.
                var special_keywords = businesses_keyword_collection.Where(x => x.GType == BConstants.GetBuzzGType(GType.KW_SPECIAL)).
                    Select(x => JsonConvert.DeserializeObject<SpecialFilterJSON>(x.GSType)).ToList();

                // Stage one narrows the SMS using only the special keywords. Stage two adds the
                // labels, the other keyword types, the business list and the organisations of the
                // four special card groups.
                var afterPriCheck_Split = ExtensionKeywordsFilter.PrimaryCheckFilter(SMS, special_keywords);
                var businesses_keyword = sqlite.GetBusinessDetailsByBusiness_Type(path, GType.KW_SMS, GType.KW_COMBINED, GType.KW_COMPARE);
                var businesses_mail = sqlite.GetList_BusinessMail(path);
                var allorgs = sqlite.GetAllOrgByGroup(path, BConstants.GETAllCardGroupsString());
                SpecialFilterContainer container = new SpecialFilterContainer();
                // Each of the four special card groups is read from allorgs by its group key.
                container = ExtensionKeywordsFilter.FinalCheckFilter(afterPriCheck_Split, special_keywords, businessLabels, businesses_keyword, businesses_mail, allorgs[BConstants.GetSpecialCardGroup(SpecialCardGroup.Finances)], allorgs[BConstants.GetSpecialCardGroup(SpecialCardGroup.Reminders)], allorgs[BConstants.GetSpecialCardGroup(SpecialCardGroup.Offers)], allorgs[BConstants.GetSpecialCardGroup(SpecialCardGroup.Events)]);

                var businesses = new List<BusinessFiltered>();
                // The whole filtered result is stored as one JSON row. Its id is always "1", and
                // Date is the local time of this run.
                BusinessFiltered businesses1 = new BusinessFiltered()
                {
                    id = 1.ToString(),
                    FilteredJson = JsonConvert.SerializeObject(container.JsonData),
                    ItemType = BConstants.GetBuzzMsgType(BMSGType.SMS),
                    Date = DateTime.Now.ToString(),
                    ContentType = BConstants.GetBuzzMsgType(BMSGType.SPECIAL),
                };
                businesses.Add(businesses1);

                // Produces one count row per group holding at least one SMS, keyed by its OrgID,
                // with TotalCount and ReadCount both set to that SMS count.
                var businessFilteredSMSCounts = container.JsonData
                .Where(x => x.SMS.Count() != 0)
                        .Select(x =>
                        new BusinessFilteredSMSCount
                        {
                            CategoryID = x.OrgID,
                            TotalCount = x.SMS.Count(),
                            ReadCount = x.SMS.Count()
                        }).ToList();
                sqlite.InsertorUpdateList_SpecialSMS_Count(businessFilteredSMSCounts, path);
                sqlite.InsertorUpdateList_Business_SMS_Filtered(businesses, path);

                // With delete set, the stored filter cards are cleared before the new ones are
                // written, so the new cards replace the old ones instead of being added to them.
                if (delete)
                    sqlite.Delete_SpecialFilterCards(path);
                sqlite.insertorupdateSpecialFilterCards(container.FilterCards, path);
                // Rebinding runs last, after all writes for path.
                BusinessHolderData.BusinessHolderDataBind(path);
            }
            catch (Exception)
            {

            }
        }
    }
}
