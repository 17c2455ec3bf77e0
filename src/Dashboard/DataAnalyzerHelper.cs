/*
 * Builds per-organisation dashboard data from the mail database: counts of documents and inbox
 * mails for each configured account path, and DataAnalyzer rows made from mails or business
 * messages. GetItemWithCounts queries the Gmail, Hotmail and Galvevel paths in turn and compares
 * each new total with the previous UI model for the same org to set read or unread status. It
 * returns the new counts model together with up to three DataAnalyzer rows. The
 * ConvertToDataAnalyzer extensions fill every DataAnalyzer field from a source record, account,
 * org and type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Sydero.Dashboard;
namespace Shared.Sydero.Dashboard
{
    public static class DataAnalyzerHelper
    {
        /// <summary>
        /// This method will give the docs count presented int he phone.
        /// </summary>
        /// <returns>The count docs.</returns>
        public static int GetCount_Docs(MailSqlite sqlite, List<string> email, string cpath)
        {
            // Counts come from the Inbox folder only, matched against the given email filter list.
            return sqlite.GetDocsBusinessCount(cpath, email, "Inbox");
        }

        /// <summary>
        /// This method will give the Total count of mails presented int he phone.
        /// </summary>
        /// <returns>The count mails.</returns>
        public static int GetCount_Mails(MailSqlite sqlite, List<string> email, string cpath)
        {

            return sqlite.GetDocsMailCount(cpath, email, "Inbox");//only inbox mails
        }

        public static Tuple<BusinessMailsUIModel, List<DataAnalyzer>> GetItemWithCounts(List<BusinessMailsUIModel> items, MailSqlite sqlite, BusinessMail item, AccountPathHolder paths, List<string> filter)
        {
            int Gmail_Docs = 0, Hotmail_Docs = 0, Galvevel_Docs = 0, Gmail_Total = 0, Hotmail_Total = 0, Galvevel_Total = 0, Sms_Total = 0, Sms_UnRead = 0;
            // The previous model for this org, if any, supplies the SMS counts unchanged and the
            // old mail totals used to judge unread status; with no previous model every status is
            // BUnread and the SMS counts are 0.
            var oldItem = items?.FirstOrDefault(x => x.OrgID == item.OrgId);
            if (oldItem != null)
            {
                Sms_Total = oldItem.SMSCount_Total;
                Sms_UnRead = oldItem.SMSCount_UnRead;
            }
            //Prepare this list
            List<DataAnalyzer> dALlist = new List<DataAnalyzer>();
            // An empty or null path skips the account entirely: its counts stay 0 and no row is
            // added.
            if (!string.IsNullOrEmpty(paths.Gmail))
            {
                Gmail_Docs = DataAnalyzerHelper.GetCount_Docs(sqlite, filter, paths.Gmail);
                Gmail_Total = DataAnalyzerHelper.GetCount_Mails(sqlite, filter, paths.Gmail);
                // Status is BRead when the new total is not above the old one: an old total of 10
                // with a new total of 10 gives BRead, while a new total of 12 gives BUnread.
                DAStatus status = oldItem != null && Gmail_Total <= oldItem.GmailCount_Total ? DAStatus.BRead : DAStatus.BUnread;
                // Only the first inbox mail matching the filter becomes a row; if none is found
                // the counts are still kept.
                var c = sqlite.GetBuzzFirstMail(paths.Gmail, filter, "Inbox");
                if (c != null)
                {
                    dALlist.Add(c.ConvertToDataAnalyzer(DAType.GMAIL, Mail.CurrentUser_Gmail.Address, item.OrgId, DACType.BUZZ, status));
                }

            }

            if (!string.IsNullOrEmpty(paths.Hotmail))
            {

                Hotmail_Docs = DataAnalyzerHelper.GetCount_Docs(sqlite, filter, paths.Hotmail);
                Hotmail_Total = DataAnalyzerHelper.GetCount_Mails(sqlite, filter, paths.Hotmail);
                // Hotmail paths are recorded as DAType.OUTLOOK with the Outlook user's address.
                DAStatus status = oldItem != null && Hotmail_Total <= oldItem.HotmailCount_Total ? DAStatus.BRead : DAStatus.BUnread;
                var h = sqlite.GetBuzzFirstMail(paths.Hotmail, filter, "Inbox");
                if (h != null)
                {
                    dALlist.Add(h.ConvertToDataAnalyzer(DAType.OUTLOOK, Mail.CurrentUser_Outlook.Address, item.OrgId, DACType.BUZZ, status));
                }
            }


            if (!string.IsNullOrEmpty(paths.Galvevel))
            {

                Galvevel_Docs = DataAnalyzerHelper.GetCount_Docs(sqlite, filter, paths.Galvevel);
                Galvevel_Total = DataAnalyzerHelper.GetCount_Mails(sqlite, filter, paths.Galvevel);
                DAStatus status = oldItem != null && Galvevel_Total <= oldItem.GalvevelCount_Total ? DAStatus.BRead : DAStatus.BUnread;
                // Galvevel paths map to DAType.WDMAIL and to Mail.CurrentUser, not to a
                // Galvevel-specific user.
                var w = sqlite.GetBuzzFirstMail(paths.Galvevel, filter, "Inbox");

                if (w != null)
                {
                    dALlist.Add(w.ConvertToDataAnalyzer(DAType.WDMAIL, Mail.CurrentUser.Address, item.OrgId, DACType.BUZZ, status));
                }
            }



            // The returned model carries freshly computed mail and doc counts, but the SMS counts
            // are copied from the old model and are not recomputed here.
            return new Tuple<BusinessMailsUIModel, List<DataAnalyzer>>(new BusinessMailsUIModel()
            {
                OrgID = item.OrgId,
                GmailCount_Docs = Gmail_Docs,
                HotmailCount_Docs = Hotmail_Docs,
                GalvevelCount_Docs = Galvevel_Docs,
                GmailCount_Total = Gmail_Total,
                HotmailCount_Total = Hotmail_Total,
                GalvevelCount_Total = Galvevel_Total,
                SMSCount_Total = Sms_Total,
                SMSCount_UnRead = Sms_UnRead
            }, dALlist);
        }

        /// <summary>
        /// Each element is converted on its own; a null element yields a null entry in the returned
        /// list rather than being dropped.
        /// </summary>
        public static List<DataAnalyzer> ConvertToDataAnalyzerList(this List<MailTable> items, DAType type, string account, string org, DACType dACType = DACType.BUZZ, DAStatus status = DAStatus.BUnread)
        {
            return items.Select(x => x.ConvertToDataAnalyzer(type, account, org, dACType, status)).ToList();
        }
        public static List<DataAnalyzer> ConvertToDataAnalyzerList(this List<BusinessMessage> items, DAType type, string account, string org, DACType dACType = DACType.BUZZ, DAStatus status = DAStatus.BUnread)
        {
            return items.Select(x => x.ConvertToDataAnalyzer(type, account, org, dACType, status)).ToList();
        }
        public static DataAnalyzer ConvertToDataAnalyzer(this MailTable x, DAType datype, string account, string org, DACType dACType = DACType.BUZZ, DAStatus status = DAStatus.BUnread)
        {
            // A null mail returns null instead of throwing, because an extension method can be
            // called on a null reference.
            if (x != null)
            {
                // If GetDate returns null, CreatedAt is 0 and the expiry is counted from now
                // instead of from the mail date.
                var date = SpecialFormatDate.GetDate(x.DateTime);
                DataAnalyzer da = new DataAnalyzer()
                {
                    Account = account,
                    CreatedAt = date != null ? date.Value.ToFileTimeUtc() : 0,
                    Category = "",//business
                    Cid = x.Uuid,
                    CType = DataAnalyzer.GetCType(dACType),
                    Expiry = date != null ? DataAnalyzer.GetExpiry(date.Value) : DataAnalyzer.GetExpiry(),
                    Files = x.Attachment_Count,
                    From = x.From,
                    Orgid = org,
                    SCategory = "",
                    Status = DataAnalyzer.GetStatus(status),
                    SType = "",//Sql or Custom
                    Text = ObjectTypeHelper.Ellipsize(x.Subject, 50, ".."),
                    Type = DataAnalyzer.GetType(datype),
                    Uid = DataAnalyzer.GetUid(org, datype)
                };
                return da;
            }
            return null;

        }

        /// <summary>
        /// Business messages carry no attachment count, so Files is 0; the message Title fills From
        /// and its Description supplies the text.
        /// </summary>
        public static DataAnalyzer ConvertToDataAnalyzer(this BusinessMessage x, DAType datype, string account, string org, DACType dACType = DACType.BUZZ, DAStatus status = DAStatus.BUnread)
        {
            if (x != null)
            {
                var date = SpecialFormatDate.GetDate(x.Date);
                DataAnalyzer da = new DataAnalyzer()
                {
                    Account = account,
                    CreatedAt = date != null ? date.Value.ToFileTimeUtc() : 0,
                    Category = "",//business
                    Cid = x.Uid,
                    CType = DataAnalyzer.GetCType(dACType),
                    Expiry = date != null ? DataAnalyzer.GetExpiry(date.Value) : DataAnalyzer.GetExpiry(),
                    Files = 0,
                    From = x.Title,
                    Orgid = org,
                    SCategory = "",
                    Status = DataAnalyzer.GetStatus(status),
                    SType = "",//Sql or Custom
                    Text = ObjectTypeHelper.Ellipsize(x.Description, 50, ".."),
                    Type = DataAnalyzer.GetType(datype),
                    Uid = DataAnalyzer.GetUid(org, datype)
                };
                return da;
            }
            return null;

        }
    }
}
