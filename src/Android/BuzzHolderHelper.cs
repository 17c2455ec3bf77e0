using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Android.Content;
using Shared.Sydero.Dashboard;
using SQLite;

namespace Shared.Sydero.Android
{
    /// <summary>
    /// Sorts the stored mail and the device's SMS against the business directory: per-business
    /// counts for the dashboard, business and personal messages, and the MySMS cards. Runs on the
    /// caller's background thread and reports its own errors.
    /// </summary>
    public static class BuzzHolderHelper
    {
        public enum StoreBuzzType
        {
            MAILSONLY,
            SMSONLY,
            BOTH
        }

        /// <summary>
        /// SMS dates are stored day first, the form the card and personal queries slice in SQL.
        /// </summary>
        public const string SmsDateFormat = "dd/MM/yyyy HH:mm:ss";

        static readonly object Gate = new object();

        /// <summary>
        /// caller only names the run in the error report. Runs one at a time: a second caller waits
        /// for the first, then sorts again with what the first stored.
        /// </summary>
        public static void StoreBusinessUi(Context context, string caller, StoreBuzzType type)
        {
            lock (Gate)
            {
                try
                {
                    if (Mail.CurrentUser == null)
                    {
                        return;
                    }
                    var path = Folder.DataBasePath_Accounts_User();
                    if (type != StoreBuzzType.SMSONLY)
                    {
                        StoreMails(path);
                    }
                    if (type != StoreBuzzType.MAILSONLY)
                    {
                        StoreSms(context, path);
                    }
                }
                catch (Exception e)
                {
                    Utility.UpdateHockey("StoreBusinessUiError", new Dictionary<string, string>
                    {
                        { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" },
                        { "Caller", caller },
                        { "Type", type.ToString() },
                        { "Error", e.Message },
                        { "InnerError", e.InnerException != null ? e.InnerException.Message : "Null" }
                    }, true);
                }
            }
        }

        /// <summary>
        /// Recounts each business's mails and documents in the three accounts. An account that is
        /// not linked, or whose database does not exist yet, is skipped.
        /// </summary>
        static void StoreMails(string path)
        {
            var holder = new AccountPathHolder
            {
                Wondermail = GetAccountPath(Mail.CurrentUser),
                Gmail = GetAccountPath(Mail.CurrentUser_Gmail),
                Hotmail = GetAccountPath(Mail.CurrentUser_Outlook)
            };
            BusinessTasks.StoreBusinessUI(path, holder);
        }

        static string GetAccountPath(MimeKit.MailboxAddress user)
        {
            if (user == null)
            {
                return null;
            }
            var dbpath = Folder.DataBasePath_Current_User(user.Address);
            return File.Exists(dbpath) ? dbpath : null;
        }

        /// <summary>
        /// Reads the whole SMS inbox, stores the new messages, files each one under its business or
        /// saved contact, rebuilds the MySMS cards from the full list, and updates the per-business
        /// SMS counts and "new SMS" entries.
        /// </summary>
        static void StoreSms(Context context, string path)
        {
            var all = ReadInbox(context);
            if (all == null)
            {
                return;
            }
            var sqlite = new MailSqlite();

            var known = sqlite.GetBusinessSMS_id(path) ?? new List<string>();
            var knownSet = new HashSet<string>(known);
            var fresh = all.Where(x => !knownSet.Contains(x._id)).ToList();
            if (fresh.Count > 0)
            {
                sqlite.InsertorUpdateList_Business_SMS(fresh, path);
            }
            var freshIds = new HashSet<string>(fresh.Select(x => x._id));

            var messages = Classify(context, sqlite, path, all);
            if (messages.Count > 0)
            {
                sqlite.InsertorUpdateList_BusinessMessage(messages, path);
            }

            // The special filters rewrite the single filtered result and every category count on
            // each call, so they always get the whole inbox; the cards are rebuilt from it.
            if (all.Count > 0)
            {
                BusinessTasks.SaveAllSMS(all, sqlite, path, sqlite.GetBusinessLabels(path) ?? new List<BusinessLabels>(), true);
            }

            var account = Mail.CurrentUser != null ? Mail.CurrentUser.Address : string.Empty;
            var smsType = BConstants.GetBuzzMsgType(BMSGType.SMS);
            var analyzers = new List<DataAnalyzer>();
            foreach (var org in messages.Where(x => x.Type == smsType).Select(x => x.OrgId).Distinct())
            {
                // Newest first, as the store orders them by SMS id.
                var orgMessages = sqlite.GetList_BusinessMessage(path, org, BMSGType.SMS) ?? new List<BusinessMessage>();
                var newCount = orgMessages.Count(x => freshIds.Contains(GetSmsId(x.Uid, smsType)));

                // SMS-only businesses have no row from the mail count yet; they are shown once
                // they have SMS.
                var row = sqlite.GetSingle_BusinessMailsUIModel(path, org) ?? new BusinessMailsUIModel { OrgID = org };
                row.SMSCount_Total = orgMessages.Count;
                row.SMSCount_UnRead = newCount;
                sqlite.InsertUpdate_BusinessMailsUIModel(path, row);

                if (newCount > 0 && orgMessages.Count > 0)
                {
                    var analyzer = orgMessages[0].ConvertToDataAnalyzer(DAType.SMS, account, org, DACType.BUZZ, DAStatus.BUnread);
                    if (analyzer != null)
                    {
                        analyzers.Add(analyzer);
                    }
                }
            }
            if (analyzers.Count > 0)
            {
                sqlite.InsertorUpdate_DataAnalyzerList(analyzers, path, DAType.SMS);
            }
        }

        /// <summary>
        /// The device's received SMS, newest first; null when they cannot be read (no READ_SMS
        /// permission or no provider).
        /// </summary>
        static List<BusinessSMS> ReadInbox(Context context)
        {
            if (context == null || (int)context.CheckSelfPermission(global::Android.Manifest.Permission.ReadSms) != (int)global::Android.Content.PM.Permission.Granted)
            {
                return null;
            }
            var list = new List<BusinessSMS>();
            using (var cursor = context.ContentResolver.Query(global::Android.Net.Uri.Parse("content://sms/inbox"), new[] { "_id", "address", "body", "date" }, null, null, "date DESC"))
            {
                if (cursor == null)
                {
                    return null;
                }
                int idIndex = cursor.GetColumnIndex("_id");
                int addressIndex = cursor.GetColumnIndex("address");
                int bodyIndex = cursor.GetColumnIndex("body");
                int dateIndex = cursor.GetColumnIndex("date");
                if (cursor.MoveToFirst())
                {
                    do
                    {
                        var address = cursor.GetString(addressIndex);
                        var body = cursor.GetString(bodyIndex);
                        if (string.IsNullOrEmpty(address) || body == null)
                        {
                            continue;
                        }
                        list.Add(new BusinessSMS
                        {
                            _id = cursor.GetLong(idIndex).ToString(CultureInfo.InvariantCulture),
                            Address = address,
                            Body = body,
                            Date = DateTimeOffset.FromUnixTimeMilliseconds(cursor.GetLong(dateIndex)).LocalDateTime.ToString(SmsDateFormat, CultureInfo.InvariantCulture)
                        });
                    } while (cursor.MoveToNext());
                }
                cursor.Close();
            }
            return list;
        }

        /// <summary>
        /// A sender that matches a business's SMS keyword gives an "SMS" message of that business;
        /// otherwise a sender saved as a contact gives a "CONTACT" message under the contact's
        /// number, the key the personal lists join on. Other senders give none.
        /// </summary>
        static List<BusinessMessage> Classify(Context context, MailSqlite sqlite, string path, List<BusinessSMS> all)
        {
            var result = new List<BusinessMessage>();
            var keywords = sqlite.GetBusinessDetailsByBusiness_Type(path, GType.KW_SMS) ?? new List<Business_Generic>();
            var businesses = (sqlite.GetList_BusinessMail(path) ?? new List<BusinessMail>())
                .Where(x => !string.IsNullOrEmpty(x.OrgId)).GroupBy(x => x.OrgId).ToDictionary(x => x.Key, x => x.First());
            var contacts = GetContactsByNumber(context, sqlite, path);
            var smsType = BConstants.GetBuzzMsgType(BMSGType.SMS);
            var contactType = BConstants.GetBuzzMsgType(BMSGType.CONTACT);

            foreach (var sms in all)
            {
                var org = ExtensionKeywordsFilter.GetOrgidSMS(sms.Address, keywords);
                BusinessMail business;
                if (!string.IsNullOrEmpty(org) && businesses.TryGetValue(org, out business))
                {
                    result.Add(new BusinessMessage
                    {
                        Uid = smsType + "_" + sms._id,
                        OrgId = org,
                        Type = smsType,
                        Address = sms.Address,
                        Title = business.Title,
                        Description = sms.Body,
                        Date = sms.Date
                    });
                    continue;
                }
                Contact contact;
                var key = GetNumberKey(sms.Address);
                if (key != null && contacts.TryGetValue(key, out contact))
                {
                    result.Add(new BusinessMessage
                    {
                        Uid = contactType + "_" + sms._id,
                        Type = contactType,
                        Address = contact.Number,
                        Title = !string.IsNullOrEmpty(contact.Name) ? contact.Name : contact.Number,
                        Description = sms.Body,
                        Date = sms.Date
                    });
                }
            }
            return result;
        }

        /// <summary>
        /// The saved contacts that have a number, by the number's last ten digits. The device's
        /// numbers not stored yet are stored first, as the personal lists join the stored contacts.
        /// </summary>
        static Dictionary<string, Contact> GetContactsByNumber(Context context, MailSqlite sqlite, string path)
        {
            var map = new Dictionary<string, Contact>();
            try
            {
                using (var conn = new SQLiteConnection(path, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create, true))
                {
                    foreach (var contact in conn.Table<Contact>().Where(x => x.Number != null).ToList())
                    {
                        var key = GetNumberKey(contact.Number);
                        if (key != null && !map.ContainsKey(key))
                        {
                            map[key] = contact;
                        }
                    }
                }
            }
            catch (SQLiteException)
            {
            }
            var device = ContactHelper.GetAllNumbers(context).Where(x => GetNumberKey(x.Number) != null && !map.ContainsKey(GetNumberKey(x.Number))).ToList();
            if (device.Count > 0)
            {
                sqlite.InsertorUpdateList_Contact(device, path);
                device.ForEach(x => map[GetNumberKey(x.Number)] = x);
            }
            return map;
        }

        /// <summary>
        /// The last ten digits of a phone number, so "+91 98450 12345" and "09845012345" agree;
        /// null for a sender name such as "VM-HDFCBK" or a short code.
        /// </summary>
        static string GetNumberKey(string number)
        {
            if (string.IsNullOrEmpty(number))
            {
                return null;
            }
            var digits = new string(number.Where(char.IsDigit).ToArray());
            if (digits.Length < 7 || number.Any(char.IsLetter))
            {
                return null;
            }
            return digits.Length > 10 ? digits.Substring(digits.Length - 10) : digits;
        }

        static string GetSmsId(string uid, string type)
        {
            return uid != null && uid.StartsWith(type + "_") ? uid.Substring(type.Length + 1) : uid;
        }
    }
}
