/*
 * Matches incoming business SMS messages against keyword filter definitions and turns the
 * surviving messages into display entries and summary cards. PrimaryCheckFilter makes a first
 * pass, grouping messages under the org ids whose primary keywords appear in the body.
 * FinalCheckFilter then narrows each org's group with secondary, third and excluding keywords. The
 * survivors go through ArrangeSmsForView, which resolves a sender title and logo, a subcategory
 * and per-field values (by regex, or by sender lookup in CheckBodySender), and then through
 * AddToSpecialFilterCards, which picks a card key by category list. Keyword tests throughout are
 * case-insensitive substring checks, so "bill" also matches inside "billing", and GetRegexFiltered
 * is the shared regex extraction helper.
 */
using Newtonsoft.Json;
using Shared.Sydero;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Shared.Sydero
{
    public static class ExtensionKeywordsFilter
    {
        /// <summary>
        /// Matches the last four characters of a value, whatever they are. A value shorter than
        /// four characters gives no match, so GetRegexFiltered returns null for it.
        /// </summary>
        public const string AccountN4Regex = ".{4}$";
        /// <summary>
        /// Takes the amount that follows "rs", "inr" or "mrp", with an optional dot and one
        /// optional whitespace that the lookbehind leaves out of the match. Commas and up to four
        /// decimal digits are kept. Example: with GetRegexFiltered's ignore-case option, "Avl Bal
        /// Rs. 1,234.50" gives "1,234.50".
        /// </summary>
        public const string BalanceRegex = @"(?<=(?:rs|inr|mrp)\.?\s?)(\d+(:?\,\d+)?(\,\d+)?(\.\d{1,4})?)";

        /// <summary>
        /// First pass. Each distinct primary keyword (compared lowercase, first spelling kept) is
        /// mapped to the org ids of every filter that lists it, and every message whose body
        /// contains that keyword is attached to each of those org ids. The entries are then merged
        /// per org id, so the result holds one TempData per org id with no repeated message _id,
        /// newest first by numeric _id. FilterKeys ends up holding the org id, not a keyword, and
        /// an _id that is not a valid long makes long.Parse throw.
        /// </summary>
        public static List<TempData> PrimaryCheckFilter(this List<BusinessSMS> str, List<SpecialFilterJSON> FilterJson)
        {
            List<string> PrimaryJson = new List<string>();
            List<TempData> FilteredData = new List<TempData>();

            // All primary keywords of all filters are pooled before the per-keyword pass.
            FilterJson.ForEach(x => PrimaryJson.AddRange(x.PrimaryFilter));

            var Primaryfilter = PrimaryJson.DistinctBy(x => x.ToLower()).ToList();

            Dictionary<string, List<string>> dictPrimarykeywords = new Dictionary<string, List<string>>();

            Primaryfilter.ForEach(x =>
            {
                // Keys are unique ignoring case, so Add cannot hit a duplicate key. The org list
                // may repeat an id when two filters share an OrgID; the loop below skips those
                // repeats.
                var cs = FilterJson.Where(y => y.PrimaryFilter.Any(z => z.ToLower() == x.ToLower())).Select(a => a.OrgID).ToList();
                dictPrimarykeywords.Add(x, cs);
            });

            foreach (KeyValuePair<string, List<string>> item in dictPrimarykeywords)
            {
                // Each keyword is searched against the whole message list, so one message can be
                // collected under several keywords for the same org id; the merge below removes
                // those repeats.
                var FilteredSMS = str.Where(x => x.Body.ToLower().Contains(item.Key.ToLower())).ToList();

                if (FilteredSMS != null && FilteredSMS.Count != 0)
                {
                    foreach (string id in item.Value.DistinctBy(x => x).ToList())
                    {
                        TempData tempData = new TempData();
                        tempData.FilterKeys = item.Key;
                        tempData.OrgId = id;
                        tempData.SMS.AddRange(FilteredSMS);
                        FilteredData.Add(tempData);
                    }
                }
            }

            // Example: keywords "salary" and "credited" both map to org "A" and match messages
            // with ids 5, 7 and 7, 9. The result is one entry for "A" holding 9, 7, 5.
            FilteredData = FilteredData.GroupBy(x => x.OrgId).Select(x => new TempData() { OrgId = x.Key, FilterKeys = x.Key, SMS = x.SelectMany(y => y.SMS).DistinctBy(z => z._id).OrderByDescending(i => long.Parse(i._id)).ToList() }).ToList();
            return FilteredData;
        }

        /// <summary>
        /// For each filter definition, takes the org's group from the first pass and keeps the
        /// messages that contain at least one secondary keyword, then at least one third keyword,
        /// then none of the excluding keywords. A filter with an empty SecondaryFilters list
        /// produces nothing, while an empty third or excluding list skips that stage instead of
        /// rejecting everything. The filter objects are changed in place and returned in the
        /// container together with the cards of all filters.
        /// </summary>
        public static SpecialFilterContainer FinalCheckFilter(this List<TempData> ParsedData, List<SpecialFilterJSON> FilterJson, List<BusinessLabels> BusinessMail, List<Business_Generic> Business_Contacts, List<BusinessMail> BusinessMailList, List<string> Finances, List<string> Dues, List<string> Offers, List<string> Travel)
        {
            List<SpecialFilterCards> RetunrCard = new List<SpecialFilterCards>();

            foreach (SpecialFilterJSON jsonitem in FilterJson)
            {
                try
                {
                    // SMS is replaced so that it holds only the survivors of this call.
                    jsonitem.SMS = new List<BusinessSMS>();
                    // Only the first TempData with this org id is used; PrimaryCheckFilter yields
                    // at most one per org id.
                    var filtereditem = ParsedData.FirstOrDefault(x => x.OrgId == jsonitem.OrgID);

                    if (filtereditem != null)
                    {
                        if (jsonitem.SecondaryFilters.Count() != 0)
                        {
                            // Example: with secondary keywords "debited" and "credited", a body
                            // "Rs 500 Debited from a/c" passes, because both sides are lowercased.
                            var SecondCheck = filtereditem.SMS.Where(y => jsonitem.SecondaryFilters.Any(x => y.Body.ToLower().Contains(x.ToLower()))).ToList();

                            if (SecondCheck.Count != 0)
                            {

                                if (jsonitem.ThirdFilters.Count() != 0)
                                {
                                    var ThirdCheck = SecondCheck.Where(y => jsonitem.ThirdFilters.Any(x => y.Body.ToLower().Contains(x.ToLower()))).ToList();

                                    if (ThirdCheck.Count != 0)
                                    {
                                        if (jsonitem.ExcludingFilter.Count() != 0)
                                        {
                                            // Example: the excluding keyword "otp" drops "Rs 500
                                            // debited, OTP 1234" even though it passed the earlier
                                            // stages.
                                            var ExcludeChecked = ThirdCheck.Where(y => !jsonitem.ExcludingFilter.Any(x => y.Body.ToLower().Contains(x.ToLower()))).ToList();

                                            if (ExcludeChecked.Count != 0)
                                            {
                                                // Every surviving branch runs the same three steps:
                                                // store the raw messages, build display entries,
                                                // then build cards from those entries. A change here
                                                // must be repeated in the other three branches.
                                                jsonitem.SMS.AddRange(ExcludeChecked);
                                                var displaysms = ArrangeSmsForView(ExcludeChecked, jsonitem.DisplayContent, BusinessMail, jsonitem.Subcategory, Business_Contacts, BusinessMailList);
                                                jsonitem.DisplayingMessage.AddRange(displaysms);
                                                RetunrCard.AddRange(AddToSpecialFilterCards(BusinessMailList, displaysms, jsonitem.OrgID, Finances, Dues, Offers, Travel));
                                            }
                                        }
                                        else
                                        {
                                            jsonitem.SMS.AddRange(ThirdCheck);
                                            var displaysms = ArrangeSmsForView(ThirdCheck, jsonitem.DisplayContent, BusinessMail, jsonitem.Subcategory, Business_Contacts, BusinessMailList);
                                            jsonitem.DisplayingMessage.AddRange(displaysms);
                                            RetunrCard.AddRange(AddToSpecialFilterCards(BusinessMailList, displaysms, jsonitem.OrgID, Finances, Dues, Offers, Travel));
                                        }
                                    }
                                }
                                else
                                {
                                    if (jsonitem.ExcludingFilter.Count() != 0)
                                    {
                                        var ExcludeChecked = SecondCheck.Where(y => !jsonitem.ExcludingFilter.Any(x => y.Body.ToLower().Contains(x.ToLower()))).ToList();

                                        if (ExcludeChecked.Count != 0)
                                        {
                                            jsonitem.SMS.AddRange(ExcludeChecked);
                                            var displaysms = ArrangeSmsForView(ExcludeChecked, jsonitem.DisplayContent, BusinessMail, jsonitem.Subcategory, Business_Contacts, BusinessMailList);
                                            jsonitem.DisplayingMessage.AddRange(displaysms);
                                            RetunrCard.AddRange(AddToSpecialFilterCards(BusinessMailList, displaysms, jsonitem.OrgID, Finances, Dues, Offers, Travel));
                                        }
                                    }
                                    else
                                    {
                                        jsonitem.SMS.AddRange(SecondCheck);
                                        var displaysms = ArrangeSmsForView(SecondCheck, jsonitem.DisplayContent, BusinessMail, jsonitem.Subcategory, Business_Contacts, BusinessMailList);
                                        jsonitem.DisplayingMessage.AddRange(displaysms);
                                        RetunrCard.AddRange(AddToSpecialFilterCards(BusinessMailList, displaysms, jsonitem.OrgID, Finances, Dues, Offers, Travel));
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception for one filter, such as from an invalid pattern or a
                    // non-numeric _id, is recorded as text and the loop moves on to the next
                    // filter. That filter keeps whatever was added to it before the failure.
                    BusinessTasks.ExceptionList.Add("ex:-" + ex.Message);
                }
            }

            // JsonData is the same list that was passed in, now carrying each filter's SMS and
            // display messages.
            SpecialFilterContainer container = new SpecialFilterContainer();
            container.JsonData = FilterJson;
            container.FilterCards = RetunrCard;
            return container;
        }

        /// <summary>
        /// Builds one card per display message. Values is a JSON array of (Hid, Title, Value)
        /// copied from the message's fields, and Key is chosen by which category lists contain
        /// orgid. The checks run in the order Finances, Dues, Offers, Travel, so when orgid is in
        /// several lists, the last one whose field has a value sets Key.
        /// </summary>
        public static List<SpecialFilterCards> AddToSpecialFilterCards(List<BusinessMail> Bmails, List<BusinessMessageSMS> PartialSMS, string orgid, List<string> Finances, List<string> Dues, List<string> Offers, List<string> Travel)

        {
            List<SpecialFilterCards> RetunrCards = new List<SpecialFilterCards>();

            foreach (BusinessMessageSMS p in PartialSMS)
            {
                List<SFC_Values> bank_values = new List<SFC_Values>();

                SpecialFilterCards bank_card = new SpecialFilterCards();
                // int.Parse throws for an _id that is not numeric or is outside int range; the
                // exception reaches FinalCheckFilter's catch.
                bank_card.Uid = int.Parse(p._id);
                bank_card.Full = p.SMSbody;
                bank_card.Org = p.Title;
                bank_card.Logo = p.Logo;
                bank_card.RefId = p._id;
                bank_card.Type = orgid;
                bank_card.Date = p.Date;

                // The fields are copied into new SFC_Values, so the rewrites below change only the
                // card, not the display message.
                p.Messagedisplay.ForEach(x =>
                {
                    bank_values.Add(new SFC_Values() { Hid = x.Hid, Title = x.Key, Value = x.Value });
                });

                // The field whose value equals the sender title is replaced with the BusinessMail
                // title when a BusinessMail has an OrgId equal to that sender title.
                var bank_org = bank_values.FirstOrDefault(x => x.Value == bank_card.Org);

                if (bank_org != null && Bmails != null && Bmails.Count > 0)
                {
                    var smail = Bmails.FirstOrDefault(x => x.OrgId == bank_card.Org);

                    if (smail != null)
                    {
                        bank_org.Value = smail.Title;
                    }
                }

                // Finance cards: Key is the last four characters of field Hid 2 (for example "A/c
                // XX1234" gives "1234"). Field Hid 3 in the card values is cut down to the amount,
                // so "Bal Rs 2,000.00 as on" becomes "2,000.00". Hid 2 is read from the display
                // message and Hid 3 from the copy.
                if (Finances != null && Finances.Count > 0 && Finances.Any(x => x == orgid))
                {
                    var bank_account_c = p.Messagedisplay.FirstOrDefault(x => x.Hid == 2);

                    if (bank_account_c != null)
                    {
                        if (!string.IsNullOrEmpty(bank_account_c.Value))
                        {
                            bank_card.Key = bank_account_c.Value.GetRegexFiltered(ExtensionKeywordsFilter.AccountN4Regex).TrimIfNotNull();
                        }
                    }

                    var bank_balance_c = bank_values.FirstOrDefault(x => x.Hid == 3);

                    if (bank_balance_c != null)
                    {
                        if (!string.IsNullOrEmpty(bank_balance_c.Value))
                        {
                            (bank_balance_c.Value) = bank_balance_c.Value.GetRegexFiltered(ExtensionKeywordsFilter.BalanceRegex).TrimIfNotNull();
                        }
                    }
                }

                // Dues, Offers and Travel cards set Key from GetDateValidity of fields Hid 4, Hid
                // 2 and Hid 6 respectively, converted with ToString.
                if (Dues != null && Dues.Count > 0 && Dues.Any(x => x == orgid))
                {
                    var bill_validity_c = p.Messagedisplay.FirstOrDefault(x => x.Hid == 4);

                    if (bill_validity_c != null)
                    {
                        if (!string.IsNullOrEmpty(bill_validity_c.Value))
                        {
                            bank_card.Key = bill_validity_c.Value.GetDateValidity().ToString();
                        }
                    }
                }

                if (Offers != null && Offers.Count > 0 && Offers.Any(x => x == orgid))
                {
                    var offer_validity_c = p.Messagedisplay.FirstOrDefault(x => x.Hid == 2);

                    if (offer_validity_c != null)
                    {
                        if (!string.IsNullOrEmpty(offer_validity_c.Value))
                        {
                            bank_card.Key = offer_validity_c.Value.GetDateValidity().ToString();
                        }
                    }
                }

                if (Travel != null && Travel.Count > 0 && Travel.Any(x => x == orgid))
                {
                    var offer_travel_c = p.Messagedisplay.FirstOrDefault(x => x.Hid == 6);

                    if (offer_travel_c != null)
                    {
                        if (!string.IsNullOrEmpty(offer_travel_c.Value))
                        {
                            bank_card.Key = offer_travel_c.Value.GetDateValidity().ToString();
                        }
                    }
                }

                // Values is serialized after the title and amount rewrites, so the stored JSON
                // holds them.
                bank_card.Values = JsonConvert.SerializeObject(bank_values);
                RetunrCards.Add(bank_card);
            }

            return RetunrCards;
        }

        /// <summary>
        /// Builds one display message per SMS, in input order. Title and Logo come from the first
        /// label whose Address occurs in the sender address; otherwise Title is the raw address and
        /// Logo is null. Each DisplayLogic entry yields one field. The field holds a sender-derived
        /// value when senderCheck equals SubData.SenderCombined or SubData.Sender, and otherwise
        /// the regex match from the body. The fields are then ordered by Hid.
        /// </summary>
        public static List<BusinessMessageSMS> ArrangeSmsForView(this List<BusinessSMS> SMSdata, List<DisplayLogic> displayregex, List<BusinessLabels> BusinessMail, List<SubCategorization> Sub, List<Business_Generic> Business_Contacts, List<BusinessMail> BusinessMailList)
        {
            List<BusinessMessageSMS> RetunrArranged = new List<BusinessMessageSMS>();


            foreach (var SMS in SMSdata)
            {
                BusinessMessageSMS Message = new BusinessMessageSMS();
                Message.Messagedisplay = new List<BusinessMessageDisplay>();

                var res = BusinessMail.GetFilteredNameandLogo(SMS.Address);

                Message.Date = SMS.Date;
                Message.SMSbody = SMS.Body;
                Message._id = SMS._id;

                if (res != null)
                {
                    Message.Logo = res.Logo;
                    Message.Title = res.Title;
                }
                else
                {
                    Message.Logo = null;
                    Message.Title = SMS.Address;
                }

                // When the first Sub entry is marked as regex, only its first keyword is used, as
                // a pattern, and the matched text itself is stored. Otherwise the key of the first
                // entry with any keyword in the body is stored, and nothing is stored when no
                // entry matches.
                if (Sub.Count() != 0)
                {
                    if (Sub.FirstOrDefault().isRegex)
                    {
                        Message.SubCategorization = SMS.Body.ToLower().GetRegexFiltered(Sub.FirstOrDefault().keywords.FirstOrDefault());
                    }
                    else
                    {
                        var subitem = Sub.FirstOrDefault(y => y.keywords.Any(x => SMS.Body.ToLower().Contains(x.ToLower())));
                        if (subitem != null)
                        {
                            Message.SubCategorization = subitem.key;
                        }
                    }
                }

                if (displayregex.Count != 0)
                {
                    foreach (var regex in displayregex)
                    {
                        BusinessMessageDisplay msg = new BusinessMessageDisplay();
                        msg.Key = regex.Key;
                        msg.Hid = regex.Hid;

                        if (regex.senderCheck == Convert.ToInt32(SubData.SenderCombined))
                        {
                            // SenderCombined passes isSender false and Sender passes true;
                            // CheckBodySender returns different kinds of value for each.
                            msg.Value = CheckBodySender(SMS.Body, SMS.Address, Business_Contacts, BusinessMailList, false);
                        }
                        else if (regex.senderCheck == Convert.ToInt32(SubData.Sender))
                        {
                            msg.Value = CheckBodySender(SMS.Body, SMS.Address, Business_Contacts, BusinessMailList, true);
                        }
                        else
                        {
                            var msgvalue = string.Empty;
                            msgvalue = SMS.Body.GetRegexFiltered(regex.Value);

                            // A key containing "date" gets its value normalised by
                            // CheckDateWithRegex, and if that throws, the raw match is kept. A
                            // pattern with no match leaves Value null.
                            if (msg.Key.ToLower().Contains("date"))
                            {
                                if (!string.IsNullOrEmpty(msgvalue))
                                {
                                    try
                                    {
                                        msgvalue = msgvalue.CheckDateWithRegex();
                                    }
                                    catch (Exception) { }
                                }
                            }

                            msg.Value = msgvalue;
                        }

                        Message.Messagedisplay.Add(msg);
                    }
                }
                else
                {
                    // With no display logic, the card gets a single field holding the whole body,
                    // with Hid left at its default.
                    Message.Messagedisplay.Add(new BusinessMessageDisplay() { Key = "SMS:", Value = SMS.Body });
                }

                // OrderBy is stable, so fields with equal Hid keep their display-logic order.
                Message.Messagedisplay = Message.Messagedisplay.OrderBy(x => x.Hid).ToList();
                RetunrArranged.Add(Message);
            }


            return RetunrArranged;
        }
        /// <summary>
        /// First identifies the sender: GetOrgidSMS finds an org id from the address, and that
        /// org's BusinessMail entry gives SenderMatch (OrgId, Title) and BSType. With isSender
        /// true, it returns the address when no sender is known; otherwise the KW_COMBINED org id
        /// when one of its title words is in the body; otherwise the sender OrgId. With isSender
        /// false, it returns a keyword-compare org id when a KW_COMPARE keyword is in the body;
        /// otherwise the sender's BSType when a sender is known; otherwise "".
        /// </summary>
        public static string CheckBodySender(string body, string address, List<Business_Generic> Business_Contacts, List<BusinessMail> BusinessMailList, bool isSender)
        {
            string kSKey = GetOrgidSMS(address, Business_Contacts);
            // SenderMatch starts as two empty strings, which the checks below read as "no sender
            // found".
            Tuple<string, string> SenderMatch = new Tuple<string, string>("", "");
            var keywordOrgId = string.Empty;
            var returnsenderoview = string.Empty;
            if (!string.IsNullOrEmpty(kSKey))
            {
                var res = BusinessMailList.FirstOrDefault(x => x.OrgId == kSKey);
                if (res != null)
                {
                    SenderMatch = new Tuple<string, string>(res.OrgId, res.Title);
                    returnsenderoview = res.BSType;
                }
            }

            if (SenderMatch == null || (string.IsNullOrEmpty(SenderMatch.Item1) && string.IsNullOrEmpty(SenderMatch.Item2)))
            {
                if (isSender)
                {
                    return address;
                }
                else
                {
                    //Check Via Keyword comparison
                    var businesses_keyword_compare = Business_Contacts.Where(x => x.GType == BConstants.GetBuzzGType(GType.KW_COMPARE)).ToList();

                    if (businesses_keyword_compare != null)
                    {
                        // Maps each KW_COMPARE org id to its comma-separated keywords. Two such
                        // contacts with the same OrgId make ToDictionary throw ArgumentException.
                        var kwOrgids = businesses_keyword_compare.Select(x => new { key = x.OrgId, Checkitem = x.TValue.Split(',') }).ToDictionary(x => x.key, x => x.Checkitem);

                        List<string> vvd = kwOrgids.SelectMany(x => x.Value).ToList();

                        // Example: keywords "bill" and "recharge" give
                        // \b(bill|recharge)(s|es||d|ed)\b, which finds "bills" or "recharged" as
                        // whole words. GetRegexFiltered returns only the first match in the body.
                        string xd = string.Format(@"\b({0})(s|es||d|ed)\b", string.Join("|", vvd));

                        var SelectedItem = body.GetRegexFiltered(xd);

                        if (!string.IsNullOrEmpty(SelectedItem))
                        {
                            // The whole match is compared with each keyword plus an optional
                            // ending, so a match like "bills" finds the organisation of "bill".
                            var matchkeyitem = kwOrgids.FirstOrDefault(x => x.Value.Any(y => Regex.IsMatch(SelectedItem, "^" + Regex.Escape(y) + "(s|es||d|ed)$", RegexOptions.IgnoreCase))).Key;
                            keywordOrgId = matchkeyitem;
                        }
                    }
                }
            }

            // Reached when a sender is known and no keyword org was found. With isSender false,
            // the same keyword comparison runs and its org id is returned on a hit. With isSender
            // true, a KW_COMBINED contact listing the sender OrgId is searched for.
            if (string.IsNullOrEmpty(keywordOrgId) && SenderMatch != null && !string.IsNullOrEmpty(SenderMatch.Item1))
            {
                if (!isSender)
                {
                    var businesses_keyword_compare = Business_Contacts.Where(x => x.GType == BConstants.GetBuzzGType(GType.KW_COMPARE)).ToList();

                    if (businesses_keyword_compare != null)
                    {
                        var kwOrgids = businesses_keyword_compare.Select(x => new { key = x.OrgId, Checkitem = x.TValue.Split(',') }).ToDictionary(x => x.key, x => x.Checkitem);

                        List<string> vvd = kwOrgids.SelectMany(x => x.Value).ToList();

                        string xd = string.Format(@"\b({0})(s|es||d|ed)\b", string.Join("|", vvd));

                        var SelectedItem = body.GetRegexFiltered(xd);

                        if (!string.IsNullOrEmpty(SelectedItem))
                        {
                            var matchkeyitem = kwOrgids.FirstOrDefault(x => x.Value.Any(y => Regex.IsMatch(SelectedItem, "^" + Regex.Escape(y) + "(s|es||d|ed)$", RegexOptions.IgnoreCase))).Key;
                            if (!string.IsNullOrEmpty(matchkeyitem))
                            {
                                return matchkeyitem;
                            }
                        }
                    }
                }
                else
                {
                    var businesses_combined = Business_Contacts.Where(x => x.GType == BConstants.GetBuzzGType(GType.KW_COMBINED)).ToList();

                    if (businesses_combined != null)
                    {
                        // STitle entries are compared to the sender OrgId exactly, with no
                        // trimming or case folding.
                        var combineditem = businesses_combined.FirstOrDefault(y => y.STitle.Split(',').Any(x => SenderMatch.Item1.Equals(x)));

                        if (combineditem != null)
                        {
                            // The org id is returned only when at least one title word appears
                            // in the body.
                            var bodymatches = combineditem.Title.Split(',').Where(y => body.ToLower().Contains(y));

                            if (bodymatches.Any())
                            {
                                return combineditem.OrgId;
                            }
                        }
                    }
                }
            }
            else if (!string.IsNullOrEmpty(keywordOrgId))
            {
                return keywordOrgId;
            }

            // Reached when no earlier branch returned. With a known sender, it returns the OrgId
            // for isSender or BSType otherwise; without one, it returns the raw address or an
            // empty string.
            if (!string.IsNullOrEmpty(SenderMatch.Item1))
            {
                return isSender ? SenderMatch.Item1 : returnsenderoview;
            }
            else
            {
                return isSender ? address : "";
            }
        }

        /// <summary>
        /// Returns the OrgId of the first contact whose non-empty TValue occurs in input, ignoring
        /// case, or an empty string when none does. Any exception during the search also yields an
        /// empty string. Contacts are not filtered by GType here, so any contact with a TValue can
        /// match.
        /// </summary>
        public static string GetOrgidSMS(string input, List<Business_Generic> businesses_keyword_sms)
        {
            string keywords_sms = string.Empty;

            try
            {
                var key_match = businesses_keyword_sms.FirstOrDefault(x => !string.IsNullOrEmpty(x.TValue) ? input.ToLower().Contains(x.TValue.ToLower()) : false);

                keywords_sms = key_match != null ? key_match.OrgId : string.Empty;

            }
            catch (Exception)
            {
                keywords_sms = string.Empty;
            }

            return keywords_sms;
        }




        /// <summary>
        /// Returns the first label whose Address occurs in the given address, ignoring case, or
        /// null when none does.
        /// </summary>
        public static BusinessLabels GetFilteredNameandLogo(this List<BusinessLabels> labels, string address)
        {
            return labels.FirstOrDefault(x => address.ToLower().Contains(x.Address.ToLower()));
        }


        /// <summary>
        /// Tests every non-empty pattern against every lowercased message body and adds one
        /// TempData per hit. Each entry holds that single message, with the pattern in FilterKeys.
        /// Nothing is grouped or deduplicated, so a message matched by three patterns appears in
        /// three entries, and OrgId is not set.
        /// </summary>
        public static List<TempData> CheckRegexFilter(this List<string> str, List<BusinessSMS> Messages)
        {
            List<TempData> WrapperData = new List<TempData>();
            List<BusinessSMS> FilteredMessages = new List<BusinessSMS>();
            foreach (BusinessSMS message in Messages)
            {
                foreach (string regex in str)
                {
                    if (!string.IsNullOrEmpty(regex))
                    {
                        // The pattern is built again for each message; an invalid pattern throws
                        // ArgumentException, which is not caught here.
                        Regex regexy = new Regex(regex, RegexOptions.IgnoreCase);
                        Match match = regexy.Match(message.Body.ToLower());
                        string output_value = match.Groups[0].Value;
                        if (!string.IsNullOrEmpty(output_value))
                        {
                            TempData temp = new TempData();
                            temp.SMS.Add(message);
                            temp.FilterKeys = regex;
                            WrapperData.Add(temp);
                        }
                    }
                }
            }

            return WrapperData;
        }

        /// <summary>
        /// The regex argument may hold several patterns joined by the literal text "(#$****$)".
        /// They are tried in order, each case-insensitively against str, and the first non-empty
        /// whole match is returned, or null if none matches. Example: "due on (\d+)(#$****$)pay by
        /// \w+" on "Please pay by Monday" fails the first pattern and returns "pay by Monday". An
        /// invalid piece throws ArgumentException.
        /// </summary>
        public static string GetRegexFiltered(this string str, string regex)
        {
            // The separator is split on as plain text, not as a regex.
            string regexseperator = @"(#$****$)";
            Array a = regex.Split(new string[] { regexseperator }, StringSplitOptions.None);

            foreach (string regexitem in a)
            {
                Regex regexy = new Regex(regexitem, RegexOptions.IgnoreCase);
                Match match = regexy.Match(str);
                // Here we check the Match instance.
                var positive = match.Groups[0];
                if (positive != null)
                {
                    string output_value = positive.Value;
                    if (!string.IsNullOrEmpty(output_value))
                    {
                        return output_value;
                    }
                }
            }

            return null;
        }
    }
}
