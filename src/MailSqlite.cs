/*
 * Keeps an app's local SQLite data (mail, attachments, contacts, RSS items, offline send and
 * delete queues, links, business records, message cards and analyzer rows) in one database file,
 * named by the path argument that each method takes. Most methods open their own
 * SQLiteConnectionWithLock from GetConnectionString, do one unit of work and dispose it, so no
 * connection or state is shared between calls. Opening a missing file creates it. A table's
 * CreateTable_ method must run before other calls use that table, because queries on a missing
 * table raise SQLiteException. Errors come back as ordinary values: writers return the exception
 * text, most readers return null, and counters and deleters return -1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using Shared.Sydero.Dashboard;
using Newtonsoft.Json;

namespace Shared.Sydero
{
    /// <summary>
    /// Has no fields, so one instance can serve any number of database files. Every call is
    /// independent and is keyed only by the path string it receives.
    /// </summary>
    public class MailSqlite
    {

        /// <summary>
        /// Builds the connection settings that every locked-connection method here uses.
        /// storeDateTimeAsTicks: true stores DateTime properties as integer tick counts rather than
        /// text, so a reader opened with a different setting would see numbers in those columns.
        /// The methods that open a plain SQLiteConnection pass true as the third constructor
        /// argument to get the same storage format.
        /// </summary>
        public SQLiteConnectionString GetConnectionString(string path)
        {
            return new SQLiteConnectionString(path, storeDateTimeAsTicks: true);
        }

        /// <summary>
        /// Creates the DataAnalyzer table if it is absent. On an existing table, sqlite-net's
        /// CreateTable adds any columns the mapped class has gained, so calling it again on an
        /// older file updates the schema instead of failing. The fixed success text or the
        /// SQLiteException message is the only result, so callers can tell success from failure
        /// only by comparing strings.
        /// </summary>
        public string CreateTable_DataAnalyzer(string path)
        {

            try
            {
                // ReadWrite | Create opens the file at path and creates an empty database there if
                // none exists yet. The using block closes the handle before the method returns,
                // including through the return inside it.
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    conn.CreateTable<DataAnalyzer>();
                    return "Database created";
                }
            }
            catch (SQLiteException ex)
            {
                // Only SQLiteException is turned into a returned message; any other exception type
                // propagates to the caller.
                return ex.Message;
            }
        }

        //Mail Table sqlite
        public string CreateTable_Mail(string path)
        {

            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // The schema comes from the MailTable mapping. The mail queries below name its
                    // columns (FolderName, Uid, Uuid, Body, Attachment_Count, From, References) in
                    // raw SQL text, so renaming those properties breaks those queries only when
                    // they run.
                    conn.CreateTable<MailTable>();
                    return "Database created";
                }
            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        //Uid Table sqlite
        public string CreateTable_UidLookUp(string path)
        {

            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // UidLookup rows are read back by GetSingle_Uid, which filters on the istop
                    // flag and the email column.
                    conn.CreateTable<UidLookup>();
                    return "Database created";
                }
            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        //TraceEvent Table sqlite
        public string CreateTable_TraceEvent(string path)
        {

            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // The TraceEvent table is later read whole, or one row at a time by its Uid.
                    conn.CreateTable<TraceEvent>();
                    return "TraceEvent Database created";
                }
            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        //User Table sqlite
        public string CreateTable_UserLogin(string path)
        {

            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // UserLogin rows are looked up by Email and by the Is_Current flag, so the
                    // mapping must keep both properties for those readers to work.
                    conn.CreateTable<UserLogin>();
                    return "user Database created";
                }

            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }

        }

        //Attachment Table sqlite
        public string CreateTable_Attachment(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // MailAttachments rows are tied to mails only by value: their Uid column holds
                    // the owning MailTable row's Uuid, which is the join key used by
                    // GetDocsBusiness and GetAllAttachments.
                    conn.CreateTable<MailAttachments>();
                    return "AtachmentDatabase created";
                }

            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        //OfflineDelete Table sqlite
        public string CreateTable_OfflineDelete(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Creates the table that holds OfflineDelete records. They are written,
                    // listed, counted and deleted through the OfflineDelete methods below.
                    conn.CreateTable<OfflineDelete>();
                    return "OfflineDeleteDatabase created";
                }

            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        //Contact Table sqlite
        public string CreateTable_Contact(string path)
        {

            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Contact rows feed the contact list (filtered on Email), the suggestion list,
                    // and the Personal queries, which match Contact.Number against a message's
                    // Address.
                    conn.CreateTable<Contact>();
                    return "ContactDatabase created";
                }

            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        //Rss Table sqlite
        public string CreateTable_RssItem(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // RssItem rows are grouped by their Category column, which drives listing and
                    // bulk deletion.
                    conn.CreateTable<RssItem>();
                    return "RSSDatabase created";
                }

            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        //OfflineSend Table sqlite
        public string CreateTable_OfflineSend(string path)
        {

            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // OfflineSend rows carry the Is_MailSent, Is_Copied, Is_Confirm and Is_SMSSent
                    // flags and the SMS_To column, which the pending-work queries filter on.
                    conn.CreateTable<OfflineSend>();
                    return "OfflineSend Database created";
                }
            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }


        //BusinessMail Table sqlite
        public string CreateTable_BusinessMail(string path)
        {

            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // BusinessMail rows are the lookup side of most card queries: their OrgId is
                    // matched against a card's Type and Org, and their BType and BSType select
                    // card groups.
                    conn.CreateTable<BusinessMail>();
                    return "BusinessMail Database created";
                }
            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        //Business_Generic Table sqlite
        public string CreateTable_Business_Generic(string path)
        {

            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Business_Generic rows are keyed by OrgId and typed by GType. Their GSType
                    // column holds JSON that insertorupdateSpecialJson rewrites.
                    conn.CreateTable<Business_Generic>();
                    return "BusinessContact Database created";
                }

            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        //Links Table sqlite
        public string CreateTable_Links(string path)
        {

            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Links rows are filtered by Category and Type in the list readers.
                    conn.CreateTable<Links>();
                    return "Links Database created";
                }
            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        //HLinks Table sqlite
        public string CreateTable_HLinks(string path)
        {

            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // HLinks share the Links query shape (Category, Type, Id), and
                    // FindCount_CHLinks reads both tables together.
                    conn.CreateTable<HLinks>();
                    return "HLinks Database created";
                }
            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        //DatabaseManager Table sqlite
        public string CreateTable_DatabaseManger(string path)
        {

            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // DatabaseManager rows are found by Database_Name in
                    // GetSingle_DatabaseManager.
                    conn.CreateTable<DatabaseManager>();
                    return "Links Database created";
                }
            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Upserts one mail. InsertOrReplace issues INSERT OR REPLACE, so a stored row with the
        /// same primary key or unique value is deleted and replaced by all of data's columns.
        /// Fields are overwritten, not merged, so a data object with an empty Body replaces a
        /// stored body.
        /// </summary>
        public string InsertUpdateSingle_Mail(MailTable data, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // One statement runs in SQLite's own implicit transaction, so the replaced row
                    // is never half-written.
                    conn.InsertOrReplace(data);
                    return "Single data file inserted or updated";
                }

            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Upserts one RegisterUser with the same whole-row replace semantics. GetSingle_SyderoUser
        /// later finds it by Email.
        /// </summary>
        public string InsertUpdateSingle_SyderoUser(RegisterUser data, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    conn.InsertOrReplace(data);
                    return "Single data file inserted or updated";
                }

            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Upserts one TraceEvent. The returned text is the only signal of success; a failure
        /// returns the SQLite error message instead.
        /// </summary>
        public string InsertUpdateSingle_TraceEvent(TraceEvent data, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    conn.InsertOrReplace(data);
                    return "Single event trace  inserted or updated";
                }
            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Upserts one UserLogin. The Is_Current flag written here decides which row
        /// GetSingle_UserLogin(path) returns.
        /// </summary>
        public string InsertUpdateSingle_UserLogin(UserLogin data, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    conn.InsertOrReplace(data);
                    return "Single data user inserted or updated";
                }
            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Upserts one contact, replacing any stored contact with the same key in full.
        /// </summary>
        public string InsertUpdateSingle_Contact(Contact data, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    conn.InsertOrReplace(data);
                    return "Single contact data file inserted or updated";
                }

            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Upserts one attachment row. Its Uid must equal the owning mail's Uuid for the join
        /// queries to find it.
        /// </summary>
        public string InsertUpdateSingle_Attachment(MailAttachments data, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    conn.InsertOrReplace(data);
                    return "Single Attachment data file inserted or updated";
                }

            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Upserts one RSS item. Its Category decides which GetList_RssItem and
        /// DeleteMultiple_RssItem_ByCategory calls will see it.
        /// </summary>
        public string InsertUpdateSingle_RssItem(RssItem data, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    conn.InsertOrReplace(data);
                    return "Single Rss data file inserted or updated";
                }

            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Upserts one OfflineSend row. Rewriting a row with changed flags is how it moves in or
        /// out of the copy and SMS pending lists.
        /// </summary>
        public string InsertUpdateSingle_OffflineSendItem(OfflineSend data, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    conn.InsertOrReplace(data);
                    return "Single oflinesend data file inserted or updated";
                }

            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Upserts one OfflineDelete row with whole-row replace semantics.
        /// </summary>
        public string InsertUpdateSingle_OfflineDelete(OfflineDelete data, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    conn.InsertOrReplace(data);
                    return "Single Attachment data file inserted or updated";
                }

            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Upserts one BusinessMail. Because card queries join on OrgId, changing an OrgId here
        /// changes which cards list this business.
        /// </summary>
        public string InsertUpdateSingle_BusinessMail(BusinessMail data, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    conn.InsertOrReplace(data);
                    return "Single data file inserted or updated";
                }

            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Upserts one Business_Generic row, including its GSType JSON text as given.
        /// </summary>
        public string InsertUpdateSingle_BusinessGeneric(Business_Generic data, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    conn.InsertOrReplace(data);
                    return "Single data file inserted or updated";
                }

            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Upserts one Links row.
        /// </summary>
        public string InsertUpdateSingle_Links(Links data, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    conn.InsertOrReplace(data);
                    return "Single data file inserted or updated";
                }

            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Upserts one DatabaseManager row.
        /// </summary>
        public string InsertUpdateSingle_DatabaseManager(DatabaseManager data, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    conn.InsertOrReplace(data);
                    return "Single data file inserted or updated";
                }

            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        //insert data into sqlite..//
        public string InsertorUpdateList_Mail(IEnumerable<MailTable> data, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock db = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // RunInTransaction runs the loop as one transaction. All rows commit together,
                    // and if any InsertOrReplace throws, the whole batch is rolled back and the
                    // exception reaches the catch, so either every row is stored or none is. An
                    // empty sequence commits an empty transaction and still returns the success
                    // text.
                    db.RunInTransaction(() =>
                    {
                        foreach (MailTable item in data)
                        {
                            // Within a batch, two items with the same key leave only the later
                            // one, because each replace deletes the earlier row.
                            db.InsertOrReplace(item);
                        }
                    });



                    return "List of mail data inserted or updated";
                }
            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        public string InsertorUpdateList_SyderoUser(IEnumerable<RegisterUser> data, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock db = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Batch upsert of RegisterUser rows, all or nothing, with the same transaction
                    // behaviour as the mail batch.
                    db.RunInTransaction(() =>
                    {
                        foreach (RegisterUser item in data)
                        {
                            db.InsertOrReplace(item);
                        }
                    });



                    return "List of mail data inserted or updated";
                }
            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        public string InsertorUpdateList_TraceEvent(IEnumerable<TraceEvent> data, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock db = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Batch upsert of TraceEvent rows. A single transaction keeps a large batch
                    // from paying one commit per row.
                    db.RunInTransaction(() =>
                    {
                        foreach (TraceEvent item in data)
                        {
                            db.InsertOrReplace(item);
                        }
                    });



                    return "List of trace data inserted or updated";
                }
            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        public string InsertorUpdateList_Contact(IEnumerable<Contact> data, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock db = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Batch upsert of contacts. A failing row rolls back every earlier row in this
                    // call.
                    db.RunInTransaction(() =>
                    {
                        foreach (Contact item in data)
                        {
                            db.InsertOrReplace(item);
                        }
                    });
                    return "List of contact data inserted or updated";
                }
            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }


        public string InsertorUpdateList_OfflineDelete(IEnumerable<OfflineDelete> data, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock db = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Batch upsert of OfflineDelete rows in one transaction.
                    db.RunInTransaction(() =>
                    {
                        foreach (OfflineDelete item in data)
                        {
                            db.InsertOrReplace(item);
                        }
                    });
                    return "List of offline data inserted or updated";
                }
            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        public string InsertorUpdateList_Attachment(IEnumerable<MailAttachments> data, string path)
        {

            try
            {
                using (SQLiteConnectionWithLock db = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Batch upsert of attachments. Each item's Uid should point at an existing
                    // mail's Uuid, but nothing here checks it.
                    db.RunInTransaction(() =>
                    {
                        foreach (MailAttachments item in data)
                        {
                            db.InsertOrReplace(item);
                        }
                    });
                    return "List of attach data inserted or updated";
                }
            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        public string InsertorUpdateList_RssItem(IEnumerable<RssItem> data, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock db = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Batch upsert of RSS items in one transaction.
                    db.RunInTransaction(() =>
                    {
                        foreach (RssItem item in data)
                        {
                            db.InsertOrReplace(item);
                        }
                    });
                    return "List of rss data inserted or updated";
                }
            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        public string InsertorUpdateList_OfflineSend(IEnumerable<OfflineSend> data, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock db = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Batch upsert of OfflineSend rows in one transaction.
                    db.RunInTransaction(() =>
                    {
                        foreach (OfflineSend item in data)
                        {
                            db.InsertOrReplace(item);
                        }
                    });
                    return "List of offline data inserted or updated";
                }
            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        public string InsertorUpdateList_BusinessMail(IEnumerable<BusinessMail> data, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock db = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Batch upsert of BusinessMail rows; a rollback leaves the earlier rows as
                    // they were.
                    db.RunInTransaction(() =>
                    {
                        foreach (BusinessMail item in data)
                        {
                            db.InsertOrReplace(item);
                        }
                    });
                    return "List of mail data inserted or updated";
                }
            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        public string InsertorUpdateList_Business_Generic(IEnumerable<Business_Generic> data, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock db = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Batch upsert of Business_Generic rows in one transaction.
                    db.RunInTransaction(() =>
                    {
                        foreach (Business_Generic item in data)
                        {
                            db.InsertOrReplace(item);
                        }
                    });
                    return "List of mail data inserted or updated";
                }
            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        public string InsertorUpdateList_Links(IEnumerable<Links> data, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock db = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Batch upsert of Links rows in one transaction.
                    db.RunInTransaction(() =>
                    {
                        foreach (Links item in data)
                        {
                            db.InsertOrReplace(item);
                        }
                    });



                    return "List of links data inserted or updated";
                }
            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        public string InsertorUpdateList_HLinks(IEnumerable<HLinks> data, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock db = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Batch upsert of HLinks rows in one transaction.
                    db.RunInTransaction(() =>
                    {
                        foreach (HLinks item in data)
                        {
                            db.InsertOrReplace(item);
                        }
                    });



                    return "List of hlinks data inserted or updated";
                }
            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        public string InsertorUpdateList_UserLogin(IEnumerable<UserLogin> data, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock db = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Batch upsert of UserLogin rows in one transaction.
                    db.RunInTransaction(() =>
                    {
                        foreach (UserLogin item in data)
                        {
                            db.InsertOrReplace(item);
                        }
                    });



                    return "List of mail data inserted or updated";
                }
            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        public string InsertorUpdateList_DatabaseManager(IEnumerable<DatabaseManager> data, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock db = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Batch upsert of DatabaseManager rows in one transaction.
                    db.RunInTransaction(() =>
                    {
                        foreach (DatabaseManager item in data)
                        {
                            db.InsertOrReplace(item);
                        }
                    });



                    return "List of mail data inserted or updated";
                }
            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        //GET MESSAGES FROM SQLITE//
        public List<SMailTable> GetList_Mails_ShortByCount(string path, string folder, int count)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Returns the count newest mails of one folder as summaries, newest first. Uid
                    // * 1 makes SQLite compare Uids as numbers: as text, '9' sorts above '10', but
                    // 9 and 10 order correctly. count is formatted into LIMIT, so 0 yields an
                    // empty list and a negative value removes the limit, since SQLite treats a
                    // negative LIMIT as no limit.
                    var list = conn.Query<SMailTable>(
                    string.Format("select {0} from MailTable where FolderName = ?  order by Uid * 1 DESC LIMIT {1}",
                    GetShortInboxColumns(), count), new object[] { HtmlUtilities.RemoveWhitespace(folder).ToLower() }).ToList();
                    // The folder argument is passed through HtmlUtilities.RemoveWhitespace,
                    // lower-cased and bound as a parameter, then compared with plain equality.
                    // Only rows whose stored FolderName is already in that normalized form match.
                    return list;
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        /// <summary>
        /// Column list shared by every SMailTable summary query. Bracket quoting lets names such as
        /// From and To, which are SQL keywords, be used as columns. Body is left out so list
        /// queries stay light. Adding a name here changes all summary queries at once and only has
        /// an effect if SMailTable has a property of that name.
        /// </summary>
        public string GetShortInboxColumns()
        {
            return "[Uuid],[Uid],[Subject],[From],[To],[DateTime],[IsLast],[IsRead],[Attachment_Count],[Inline_Count]";
        }

        /// <summary>
        /// Same folder filter and numeric Uid ordering as GetList_Mails_ShortByCount, but with no
        /// LIMIT, so the whole folder is read.
        /// </summary>
        public List<SMailTable> GetList_Mails_Short(string path, string folder)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    return conn.Query<SMailTable>(
                    string.Format("select {0} from MailTable where FolderName = ?  order by Uid * 1 DESC",
                    GetShortInboxColumns()), new object[] { HtmlUtilities.RemoveWhitespace(folder).ToLower() }).ToList();
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public List<MailTable> GetList_MailsEmptyBody(string path, string folder)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Fetches up to 100 mails of one folder whose Body is the empty string,
                    // highest numeric Uid first. A NULL Body does not satisfy Body = '', so only
                    // rows stored with an empty string are returned. The batch size is the literal
                    // 100 formatted into the text.
                    return conn.Query<MailTable>(
                    string.Format("select * from MailTable where Body = '' and FolderName = ?  order by (Uid * 1) DESC limit {0}", 100), new object[] { HtmlUtilities.RemoveWhitespace(folder).ToLower() }).ToList();
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }


        public List<SMailTable> GetList_Mails_Short(string path, string folder, string keyword)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // keyword is spliced in verbatim as an SQL boolean condition ANDed with the
                    // folder test. It must therefore be a complete expression over the alias x,
                    // such as x.IsRead = 0. An empty keyword leaves AND with nothing after it, the
                    // statement fails to parse, and the method returns null.
                    return conn.Query<SMailTable>(
                    string.Format("select {0} from MailTable as x where x.FolderName = ? AND {1}  order by x.Uid * 1 DESC",
                    GetShortInboxColumns(), keyword), new object[] {HtmlUtilities.RemoveWhitespace(folder).ToLower() }).ToList();
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        /// <summary>
        /// Builds an OR-joined LIKE condition for raw SQL. For example, column x.[From] with
        /// keywords a and b'c gives: lower(x.[From]) like '%a%' OR lower(x.[From]) like '%b''c%'.
        /// Any substring match counts.
        /// </summary>
        public string GetBuzzKeyword(string column, List<string> keywords)
        {
            // Single quotes inside a keyword are doubled so the keyword stays inside its SQL
            // string literal. Only the column side is lower-cased, so keywords must already be
            // lower case to match. A null keyword formats as nothing and yields like '%%', which
            // matches every non-null value.
            var keywordstr = keywords.Select(c => string.Format("lower({0}) like '%{1}%'", column, c?.Replace("'", "''"))).ToList();
            // An empty list yields an empty string, so a caller that wraps the result in
            // parentheses produces "()", which does not parse. GetList_Mails_Short_Business and
            // GetList_Mails_Short_BusinessDocs check Count first for this reason.
            return string.Join(" OR ", keywordstr);
        }

        /// <summary>
        /// Lists a folder's mail summaries whose From contains any of the keywords. With a null or
        /// empty keyword list it returns the whole folder instead of nothing.
        /// </summary>
        public List<SMailTable> GetList_Mails_Short_Business(string path, string folder, List<string> keywords)
        {
            try
            {
                // The guard avoids building an empty OR clause, which would be invalid SQL.
                if (keywords != null && keywords.Count > 0)
                {
                    // The x alias in the column name matches the "MailTable as x" alias used in
                    // the query text below.
                    var keywordstr = GetBuzzKeyword("x.[From]", keywords);
                    using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                    {
                        return conn.Query<SMailTable>(
                        string.Format("select {0} from MailTable as x where x.FolderName = ? AND  ({1}) order by x.Uid * 1 DESC",
                        GetShortInboxColumns(), keywordstr), new object[] { HtmlUtilities.RemoveWhitespace(folder).ToLower() }).ToList();
                    }
                }
                else
                {
                    // Without keywords, the sender filter is dropped entirely, so the result is
                    // the same as GetList_Mails_Short.
                    using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                    {
                        return conn.Query<SMailTable>(
                        string.Format("select {0} from MailTable as x where x.FolderName = ?  order by x.Uid * 1 DESC",
                        GetShortInboxColumns()), new object[] { HtmlUtilities.RemoveWhitespace(folder).ToLower() }).ToList();
                    }
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        /// <summary>
        /// Chooses between the attachment-only and the all-mail sender lists. Both take the same
        /// keyword rules and both return null on SQLiteException.
        /// </summary>
        public List<SMailTable> GetList_MailsOrDocsBusiness(string path, string folder, List<string> keyword, bool docsonly)
        {
            if (docsonly)
            { return GetList_Mails_Short_BusinessDocs(path, folder, keyword); }
            else
            {
                return GetList_Mails_Short_Business(path, folder, keyword);
            }
        }

        /// <summary>
        /// Same sender filtering as GetList_Mails_Short_Business, plus Attachment_Count &gt; 0, so
        /// only mails recorded as having attachments come back.
        /// </summary>
        public List<SMailTable> GetList_Mails_Short_BusinessDocs(string path, string folder, List<string> keywords)
        {
            try
            {
                if (keywords != null && keywords.Count > 0)
                {
                    var keywordstr = GetBuzzKeyword("x.[From]", keywords);
                    using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                    {
                        // The parentheses around the OR clause keep it from binding looser than
                        // the AND conditions around it. Without them, one matching keyword would
                        // bypass the folder and attachment tests.
                        return conn.Query<SMailTable>(
                        string.Format("select {0} from MailTable as x where x.FolderName = ? AND  ({1}) AND x.Attachment_Count > 0 order by x.Uid * 1 DESC",
                        GetShortInboxColumns(), keywordstr), new object[] { HtmlUtilities.RemoveWhitespace(folder).ToLower() }).ToList();
                    }
                }
                else
                {
                    using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                    {
                        // With no keywords, every mail in the folder that has attachments is
                        // returned.
                        return conn.Query<SMailTable>(
                        string.Format("select {0} from MailTable as x where x.FolderName = ? AND x.Attachment_Count > 0 order by x.Uid * 1 DESC",
                        GetShortInboxColumns()), new object[] { HtmlUtilities.RemoveWhitespace(folder).ToLower() }).ToList();
                    }
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }


        public List<TraceEvent> GetList_TraceEvent(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Reads every TraceEvent row in storage order; no ordering is applied.
                    return conn.Table<TraceEvent>().ToList();
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public List<RegisterUser> GetList_SyderoUser(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Reads every RegisterUser row.
                    return conn.Table<RegisterUser>().ToList();
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public List<Contact> GetList_Contact(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // C.Email NOT NULL is SQLite's postfix form of IS NOT NULL, so contacts
                    // without an email are dropped. Rows are ordered by Name ascending, and a NULL
                    // Name sorts first.
                    return conn.Query<Contact>("SELECT * FROM Contact AS C WHERE C.Email NOT NULL order by C.Name ASC").ToList();
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public List<EmailDetail> GetList_ContactsSuggestion(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // The aliases Email_Name, Email_Address and Photo_Path match EmailDetail
                    // property names, which is how sqlite-net fills each object. Renaming either
                    // side breaks the mapping and leaves those properties empty.
                    return conn.Query<EmailDetail>("SELECT C.Name as Email_Name, C.Email as Email_Address , C.Photo_Path as Photo_Path FROM Contact AS C WHERE C.Email NOT NULL order by C.Name ASC").ToList();
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public List<MailAttachments> GetList_Attachment_ByUuid(string path, string uuid)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Looks attachments up by their own Uuid value, bound as a parameter, so an
                    // unknown value yields an empty list, not null.
                    return conn.Query<MailAttachments>("select * from MailAttachments where Uuid = ?", new object[] { uuid }).ToList();
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public List<MailAttachments> GetList_Attachment_ByUid(string path, string uid)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Matches MailAttachments.Uid, which holds the owning mail's Uuid. This lists
                    // every attachment of one mail.
                    return conn.Query<MailAttachments>("select * from MailAttachments where Uid = ?", new object[] { uid }).ToList();
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public List<MailAttachments> GetList_Attachment_All(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Reads every attachment row of all mails.
                    return conn.Table<MailAttachments>().ToList();
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }


        public List<OfflineDelete> GetList_OfflineDelete(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Reads the whole OfflineDelete table.
                    return conn.Table<OfflineDelete>().ToList();
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public List<RssItem> GetList_RssItem(string path, string category)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Exact, case-sensitive match on Category, newest PubDate first as computed by
                    // SQLite's datetime() over the column value.
                    return conn.Query<RssItem>("select * from RssItem where Category = ? order by datetime(\"PubDate\") desc", new object[] { category }).ToList();
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public List<OfflineSend> GetList_OfflineSend_CopyTo(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Lists rows with Is_MailSent set and Is_Copied not set. sqlite-net stores
                    // bool properties as 0 or 1, so the columns work directly as conditions. A
                    // NULL in either flag makes the test unknown and leaves the row out.
                    return conn.Query<OfflineSend>("SELECT * FROM OfflineSend WHERE Is_MailSent AND NOT(Is_Copied)").ToList();
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public List<OfflineSend> GetList_OfflineSend_Sms(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Pending-SMS rule: a non-empty SMS_To, mail already sent, not confirmed, and
                    // SMS not yet sent. FindCount_OfflineSend_Sms repeats this WHERE clause, so
                    // both must change together or the count and the list disagree.
                    return conn.Query<OfflineSend>("SELECT * FROM OfflineSend WHERE SMS_To IS NOT NULL AND SMS_To != \"\" AND Is_MailSent AND NOT(Is_Confirm) AND NOT(Is_SMSSent)").ToList();
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public List<OfflineSend> GetList_OfflineSend_Short(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Selects every column plus an extra column named Body that holds at most the
                    // first 100 characters of the body; substr is 1-based, so it keeps positions 1
                    // to 100. A body of 250 characters is cut to 100; one of 80 is returned whole.
                    return conn.Query<OfflineSend>(string.Format(@"select * ,  CASE WHEN length(Body) > 100  THEN substr(Body,1,100) ELSE Body  END as 'Body' from OfflineSend")).ToList();
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public List<OfflineSend> GetList_OfflineSend_Full(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Unlike the short variant, this reads complete rows with full bodies.
                    return conn.Table<OfflineSend>().ToList();
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public List<BusinessMail> GetList_BusinessMail(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Reads every BusinessMail row.
                    return conn.Table<BusinessMail>().ToList();
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public List<Business_Generic> GetList_BusinessContact(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Reads every Business_Generic row, whatever its GType.
                    return conn.Table<Business_Generic>().ToList();
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public List<Links> GetList_Links(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Reads every Links row.
                    return conn.Table<Links>().ToList();
                }

            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public List<HLinks> GetList_HLinks(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Reads every HLinks row.
                    return conn.Table<HLinks>().ToList();
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public List<Links> GetList_LinksByCategory(string path, string category)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // sqlite-net turns Equals into an SQL = test, so the category match is exact
                    // and case-sensitive.
                    var list = conn.Table<Links>().Where(x => x.Category.Equals(category)).ToList();
                    return list;
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public List<Links> GetList_LinksByCategoryAndType(string path, string category, string type)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Both Category and Type must match exactly. The two Equals tests are combined
                    // with AND in the generated SQL.
                    var list = conn.Table<Links>().Where(x => x.Category.Equals(category) && x.Type.Equals(type)).ToList();
                    return list;
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public List<HLinks> GetList_HLinksByCategory(string path, string category)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // HLinks counterpart of GetList_LinksByCategory, with the same exact match.
                    var list = conn.Table<HLinks>().Where(x => x.Category.Equals(category)).ToList();
                    return list;
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public List<HLinks> GetList_HLinksByCategoryAndType(string path, string category, string type)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // HLinks counterpart of the category-and-type filter.
                    var list = conn.Table<HLinks>().Where(x => x.Category.Equals(category) && x.Type.Equals(type)).ToList();
                    return list;
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public List<UserLogin> GetList_UserLogins(string path)
        //get all users
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Reads every stored login row.
                    return conn.Table<UserLogin>().ToList();
                }

            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public List<DatabaseManager> GetList_DatabaseManager(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Reads every DatabaseManager row.
                    return conn.Table<DatabaseManager>().ToList();
                }

            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public MailTable GetSingle_Mail(string id, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // The predicate becomes a WHERE clause with LIMIT 1, so at most one row is
                    // read. null is returned both when no mail has that Uuid and on
                    // SQLiteException.
                    return conn.Table<MailTable>().FirstOrDefault(x => x.Uuid == id);
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public TraceEvent GetSingle_TraceEvent(string id, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // TraceEvent is matched on its Uid string; null when absent.
                    return conn.Table<TraceEvent>().FirstOrDefault(x => x.Uid == id);
                }

            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public OfflineSend GetSingle_OfflineSend(long id, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // OfflineSend is matched on a numeric Uid, unlike the string ids used
                    // elsewhere.
                    return conn.Table<OfflineSend>().FirstOrDefault(x => x.Uid == id);
                }

            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public RegisterUser GetSingle_SyderoUser(string id, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // The id parameter is compared with Email, so callers pass the user's email
                    // address.
                    return conn.Table<RegisterUser>().FirstOrDefault(x => x.Email == id);
                }

            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public UserLogin GetSingle_UserLogin(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Returns the first row flagged Is_Current. If several rows carry the flag,
                    // SQLite does not define which one comes first; none flagged gives null.
                    var login = conn.Table<UserLogin>().Where(x => x.Is_Current).FirstOrDefault();
                    return login;
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }


        public UserLogin GetSingle_UserLogin(string path, string[] type)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Loads every login into memory first, then keeps those whose Email contains
                    // any entry of type, ignoring case. For example, type { "xy" } matches an
                    // Email containing "XY" anywhere. A row with a null Email throws
                    // NullReferenceException, which the SQLiteException catch does not handle.
                    var login = conn.Table<UserLogin>().ToList().Where(x => type.ToList().Any(y => x.Email.ToLower().Contains(y.ToLower()))).FirstOrDefault();
                    return login;
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public BusinessMail GetSingle_BusinessMail(string id, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Finds a BusinessMail by its Uid; null when absent.
                    return conn.Table<BusinessMail>().FirstOrDefault(x => x.Uid == id);
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public BusinessMail GetSingle_BusinessMailByOrg(string id, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Same table, looked up by OrgId instead. GetBusinessByOrgid does the same
                    // through raw SQL.
                    return conn.Table<BusinessMail>().FirstOrDefault(x => x.OrgId == id);
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public Business_Generic GetSingle_Business_Generic(string id, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Finds a Business_Generic by Uid.
                    return conn.Table<Business_Generic>().FirstOrDefault(x => x.Uid == id);
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public Links GetSingle_Links(string id, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Finds a Links row by Id.
                    return conn.Table<Links>().FirstOrDefault(x => x.Id == id);
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public HLinks GetSingle_HLinks(string id, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Finds an HLinks row by Id.
                    return conn.Table<HLinks>().FirstOrDefault(x => x.Id == id);
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public DatabaseManager GetSingle_DatabaseManager(string Database_Name, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Matches the Database_Name column; the parameter name is the value being
                    // compared.
                    return conn.Table<DatabaseManager>().FirstOrDefault(x => x.Database_Name == Database_Name);
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public Contact GetSingle_Contact(string id, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Finds a contact by Id.
                    return conn.Table<Contact>().FirstOrDefault(x => x.Id == id);
                }

            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public int DeleteSingle_UserLogin(string id, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Delete<T>(id) removes the row whose primary key equals id and returns the
                    // number of rows removed: 1 on a match, 0 when nothing has that key. -1 is
                    // reserved for SQLiteException.
                    var delete = conn.Delete<UserLogin>(id);
                    return delete;
                }
            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int DeleteSingle_Mail(string id, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Deletes one mail by primary key. Its attachment rows are left untouched; use
                    // DeleteSingle_Attachment for those.
                    var delete = conn.Delete<MailTable>(id);
                    return delete;
                }
            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int DeleteSingle_SyderoUser(string id, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Deletes one RegisterUser by primary key.
                    var delete = conn.Delete<RegisterUser>(id);
                    return delete;
                }
            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int DeleteSingle_Contact(string id, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Deletes one contact by primary key.
                    var delete = conn.Delete<Contact>(id);
                    return delete;
                }

            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int DeleteSingle_Attachment(string id, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Deletes one attachment row by primary key.
                    var delete = conn.Delete<MailAttachments>(id);
                    return delete;
                }

            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int DeleteSingle_TraceEvent(string id, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Deletes one TraceEvent by primary key.
                    var delete = conn.Delete<TraceEvent>(id);
                    return delete;
                }
            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int DeleteSingle_OfflineDelete(string id, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Deletes one OfflineDelete row by primary key.
                    var delete = conn.Delete<OfflineDelete>(id);
                    return delete;
                }

            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int DeleteSingle_RssItem(string id, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Deletes one RSS item by primary key.
                    var delete = conn.Delete<RssItem>(id);
                    return delete;
                }

            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int DeleteSingle_OfflineSend(string id, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Deletes one OfflineSend row. The id arrives as a string here although
                    // GetSingle_OfflineSend takes a long; sqlite-net binds the string and SQLite
                    // applies the column's type affinity.
                    var delete = conn.Delete<OfflineSend>(id);
                    return delete;
                }

            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int DeleteSingle_BusinessMail(string id, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Deletes one BusinessMail by primary key.
                    var delete = conn.Delete<BusinessMail>(id);
                    return delete;
                }
            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int DeleteSingle_Business_Generic(string id, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    var delete = conn.Delete<Business_Generic>(id);
                    // Deletes one Business_Generic row by primary key.
                    return delete;
                }

            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int DeleteSingle_Links(string id, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    var delete = conn.Delete<Links>(id);
                    // Deletes one Links row by primary key.
                    return delete;
                }

            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int DeleteSingle_DatabaseManager(string id, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Deletes one DatabaseManager row by primary key.
                    var delete = conn.Delete<DatabaseManager>(id);
                    return delete;
                }
            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int DeleteMultiple_RssItem_ByCategory(string path, string category)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Removes every RSS item of one category in a single statement; the category
                    // is bound as a parameter.
                    return conn.ExecuteScalar<int>("DELETE FROM RssItem WHERE Category = ?", new object[] { category });
                }
            }
            catch (SQLiteException)
            {
                return -1;
            }
        }


        public int DeleteMultiple_Contacts_NumberOnly(string path, bool deletecontactsonly)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // true deletes rows whose AlreadyExist is true, and false deletes the rest.
                    // Calling it once with each value empties the table. Only the choice of
                    // condition is formatted in; no caller text reaches the SQL.
                    string query = string.Format("DELETE FROM Contact WHERE {0}", deletecontactsonly ? "AlreadyExist" : "NOT(AlreadyExist)");
                    var results = conn.ExecuteScalar<int>(query);
                    return results;
                }
            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int DeleteData_Mail(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // DeleteAll empties the table and returns the number of rows removed; an empty
                    // table gives 0.
                    return conn.DeleteAll<MailTable>();
                }
            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int DeleteData_SyderoUser(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Empties the RegisterUser table.
                    return conn.DeleteAll<RegisterUser>();
                }

            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int DeleteData_Contact(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Empties the Contact table.
                    return conn.DeleteAll<Contact>();
                }
            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int DeleteData_Attachment(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Empties the attachment table, which leaves mail rows whose Attachment_Count
                    // no longer matches any stored rows.
                    return conn.DeleteAll<MailAttachments>();
                }
            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int DeleteData_TraceEvent(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Empties the TraceEvent table.
                    return conn.DeleteAll<TraceEvent>();
                }
            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int DeleteData_OfflineDelete(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Empties the OfflineDelete table.
                    return conn.DeleteAll<OfflineDelete>();
                }
            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int DeleteData_RssItem(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Empties the RSS table across all categories;
                    // DeleteMultiple_RssItem_ByCategory removes one category only.
                    return conn.DeleteAll<RssItem>();
                }
            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int DeleteData_OfflineSend(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Empties the OfflineSend table, pending items included.
                    return conn.DeleteAll<OfflineSend>();
                }
            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int DeleteData_BusinessMail(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Empties the BusinessMail table. Card queries that inner-join on it return
                    // nothing afterwards.
                    return conn.DeleteAll<BusinessMail>();
                }

            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int DeleteData_Business_Generic(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Empties the Business_Generic table.
                    return conn.DeleteAll<Business_Generic>();
                }
            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int DeleteData_Links(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Empties the Links table.
                    return conn.DeleteAll<Links>();
                }
            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int DeleteData_HLinks(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Empties the HLinks table.
                    return conn.DeleteAll<HLinks>();
                }
            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int DeleteData_DatabaseManager(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Empties the DatabaseManager table.
                    return conn.DeleteAll<DatabaseManager>();
                }
            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int FindCount_MailwithAttachments(string path, string foldername)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // LOWER(FolderName) makes the stored side case-insensitive here, unlike the
                    // list queries' plain equality. Whitespace is stripped only from the argument,
                    // so a stored name containing spaces does not match. Attachment_Count * 1 > 0
                    // turns text counts into numbers before comparing.
                    return conn.ExecuteScalar<int>(
@"SELECT Count(*) FROM MailTable WHERE LOWER(FolderName) = ? AND Attachment_Count * 1 > 0", 
HtmlUtilities.RemoveWhitespace(foldername).ToLower());
                }

            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int FindCount_Mail(string path, string foldername)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Counts a folder's mails with the same case-insensitive folder test as the
                    // attachment count.
                    return conn.ExecuteScalar<int>(@"SELECT Count(*) FROM MailTable WHERE LOWER(FolderName) = ?", HtmlUtilities.RemoveWhitespace(foldername).ToLower());
                }

            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int FindCount_Mail_All(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Counts every mail across all folders; the empty argument array binds
                    // nothing.
                    return conn.ExecuteScalar<int>("SELECT Count(*) FROM MailTable", new object[] { });
                }

            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int FindCount_TraceEvent(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Counts TraceEvent rows.
                    return conn.ExecuteScalar<int>("SELECT Count(*) FROM TraceEvent", new object[] { });
                }
            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int FindCount_Contact(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Counts all contacts, including those without an email that GetList_Contact
                    // leaves out.
                    return conn.ExecuteScalar<int>("SELECT Count(*) FROM Contact", new object[] { });
                }

            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int FindCount_Attachment(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Counts attachment rows across all mails.
                    return conn.ExecuteScalar<int>("SELECT Count(*) FROM MailAttachments", new object[] { });
                }
            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int FindCount_OfflineDelete(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Counts OfflineDelete rows.
                    return conn.ExecuteScalar<int>("SELECT Count(*) FROM OfflineDelete", new object[] { });
                }
            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int FindCount_RssItem(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Counts RSS items across all categories.
                    return conn.ExecuteScalar<int>("SELECT Count(*) FROM RssItem", new object[] { });
                }
            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int FindCount_UserLogin(string path)
        {
            try
            {

                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Counts stored logins.
                    return conn.ExecuteScalar<int>("SELECT Count(*) FROM UserLogin", new object[] { });
                }

            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int FindCount_OfflineSend(string path)
        {
            try
            {

                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Counts all OfflineSend rows, pending or not.
                    return conn.ExecuteScalar<int>("SELECT Count(*) FROM OfflineSend", new object[] { });
                }

            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int FindCount_BusinessMail(string path)
        {
            try
            {

                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Counts BusinessMail rows.
                    return conn.ExecuteScalar<int>("SELECT Count(*) FROM BusinessMail", new object[] { });
                }

            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int FindCount_Business_Generic(string path)
        {
            try
            {

                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Counts Business_Generic rows of all types.
                    return conn.ExecuteScalar<int>("SELECT Count(*) FROM Business_Generic", new object[] { });
                }

            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int FindCount_Links(string path)
        {
            try
            {

                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Counts Links rows.
                    return conn.ExecuteScalar<int>("SELECT Count(*) FROM Links", new object[] { });
                }

            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int FindCount_CHLinks(string path)
        {
            try
            {

                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Both tables are counted on the same connection, one after the other.
                    var hlinks = conn.ExecuteScalar<int>("SELECT Count(*) FROM HLinks", new object[] { });
                    var links = conn.ExecuteScalar<int>("SELECT Count(*) FROM Links", new object[] { });
                    // The HLinks count is reported only when both tables have rows. With 5 Links
                    // and 3 HLinks it returns 3; with 0 Links and 3 HLinks it returns 0. A zero
                    // result therefore means either table may be empty.
                    if (links > 0 && hlinks > 0)
                    {
                        return hlinks;
                    }
                    else
                    {
                        return 0;
                    }
                }

            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int FindCount_HLinks(string path)
        {
            try
            {

                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Counts HLinks rows alone, without the Links condition that FindCount_CHLinks
                    // applies.
                    return conn.ExecuteScalar<int>("SELECT Count(*) FROM HLinks", new object[] { });
                }

            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int FindCount_DatabaseManager(string path)
        {
            try
            {

                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Counts DatabaseManager rows.
                    return conn.ExecuteScalar<int>("SELECT Count(*) FROM DatabaseManager", new object[] { });
                }

            }
            catch (SQLiteException)
            {
                return -1;
            }
        }
        public int FindCount_OfflineSend_Sms(string path)
        {
            try
            {

                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Counts with the same WHERE clause as GetList_OfflineSend_Sms, so the number
                    // equals that list's length read at the same moment.
                    return conn.ExecuteScalar<int>("SELECT Count(*) FROM OfflineSend WHERE SMS_To IS NOT NULL AND SMS_To != \"\" AND Is_MailSent AND NOT(Is_Confirm) AND NOT(Is_SMSSent)", new object[] { });
                }

            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int UpdateLastMail(string path, string folder)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // In SQLite, plain columns beside MIN() take their values from the row that
                    // holds the minimum, so this reads the folder's row with the smallest numeric
                    // Uid. With Uids 5, 12 and 40 it returns the row with 5.
                    var mail = conn.Query<MailTable>("SELECT * , MIN(Uid * 1) AS Uid FROM MailTable where FolderName = ?", new object[] { HtmlUtilities.RemoveWhitespace(folder).ToLower() }).FirstOrDefault();
                    // Copies the found row field by field into a new object with IsLast forced to
                    // true. Any MailTable property not listed here takes its default value in the
                    // rewritten row.
                    MailTable newmail = new MailTable
                    {
                        Attachment_Count = mail.Attachment_Count,
                        BCC = mail.BCC,
                        Body = mail.Body,
                        CC = mail.CC,
                        ContentType = mail.ContentType,
                        DateTime = mail.DateTime,
                        FolderName = mail.FolderName,
                        From = mail.From,
                        Inline_Count = mail.Inline_Count,
                        IsFirst = mail.IsFirst,
                        IsLast = true,
                        IsRead = mail.IsRead,
                        MessageId = mail.MessageId,
                        References = mail.References,
                        Subject = mail.Subject,
                        To = mail.To,
                        Uid = mail.Uid,
                        Uuid = mail.Uuid
                    };
                    // Because the copy keeps the original key values, InsertOrReplace overwrites
                    // the stored row rather than adding a second one.
                    conn.InsertOrReplace(newmail);
                    // 1 only means the write ran; it does not say whether IsLast actually changed.
                    return 1;
                }
            }
            catch (SQLiteException)
            {
                return -1;
            }
            catch (System.Exception)
            {
                // Any other exception raised while reading or rebuilding the row is also reported
                // as -1.
                return -1;
            }
        }

        public string GetLastUid(string path, string folder)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // The same aggregate trick with MAX() picks the folder's row with the largest
                    // numeric Uid. With Uids 5, 12 and 40 the result is the row holding 40.
                    var mail = conn.Query<MailTable>("SELECT * , MAX(Uid * 1) AS Uid FROM MailTable where FolderName = ?", new object[] { HtmlUtilities.RemoveWhitespace(folder).ToLower() }).FirstOrDefault();
                    // On an empty folder, the aggregate still returns one row with a null Uid, so
                    // the result there is null from either branch.
                    if (mail != null)
                    {
                        return mail.Uid;
                    }
                    return null;
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the Uuid, not the Uid, of the folder's mail with the highest numeric Uid.
        /// </summary>
        public string GetGreatestUuid(string path, string folder)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // ORDER BY with LIMIT 1 returns no row at all for an empty folder, so
                    // FirstOrDefault gives null and the method returns null.
                    var mail = conn.Query<MailTable>("select * from MailTable where FolderName = ?  order by Uid * 1 DESC LIMIT 1", new object[] { HtmlUtilities.RemoveWhitespace(folder).ToLower() }).FirstOrDefault();
                    if (mail != null)
                    {
                        return mail.Uuid;
                    }
                    return null;
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        /// <summary>
        /// Lists attachments in one folder whose mail's From or References contains any of the
        /// given strings.
        /// </summary>
        public List<BusinessDocs> GetDocsBusiness(string path, List<string> emails, string foldername)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Two OR clauses are built from the same list, so a match in either the sender
                    // or the References header qualifies the mail.
                    var keywordstr = GetBuzzKeyword("x.[From]", emails);
                    var referencestr = GetBuzzKeyword("x.[References]", emails);

                    // The join pairs MailTable.Uuid with MailAttachments.Uid, giving one result
                    // row per attachment, so a mail with three attachments appears three times.
                    // foldername is only lower-cased, not stripped of whitespace. An empty emails
                    // list makes both clauses empty, the SQL fails to parse, and null is returned.
                    return conn.Query<BusinessDocs>(
                        string.Format("SELECT x.Subject,x.[DateTime],x.FolderName ,y.Uuid,y.FileName,y.MessageId,y.FileExtension FROM MailTable as x INNER JOIN MailAttachments as y ON x.Uuid=y.Uid WHERE ( lower(x.FolderName)=? AND ({0} Or {1})) order by y.[MessageId] desc;", keywordstr, referencestr), foldername.ToLower()).ToList();
                }
            }
            catch (SQLiteException)
            {
                return null;
            }

        }

        public int GetDocsBusinessCount(string path, List<string> emails, string foldername)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    var keywordstr = GetBuzzKeyword("x.[From]", emails);

                    // Counts attachment rows like GetDocsBusiness but tests only From, not
                    // References. The number can therefore be smaller than the length of that list
                    // for the same inputs.
                    return conn.ExecuteScalar<int>(
                        string.Format("SELECT COUNT(*) FROM MailTable as x INNER JOIN MailAttachments as y ON x.Uuid=y.Uid WHERE ( lower(x.FolderName)=? AND ({0}));", keywordstr), foldername.ToLower());
                }
            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int GetDocsMailCount(string path, List<string> emails, string foldername)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    var keywordstr = GetBuzzKeyword("[From]", emails);

                    // Counts mails, not attachments. FolderName is compared with plain equality
                    // against the lower-cased argument, so stored names must already be lower
                    // case.
                    return conn.ExecuteScalar<int>(
                        string.Format("select COUNT(*) from MailTable where[FolderName] = ? AND ({0});", keywordstr), foldername.ToLower());
                }
            }
            catch (SQLiteException)
            {
                return -1;
            }

        }

        public List<string> GetDistinctFroms(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // DISTINCT runs on the raw From text, aliased Mailbox so it fills
                    // MailFilter.Mailbox. Each value is then turned into an address by
                    // MailboxToAddress, so two differently written senders can give the same
                    // address twice in the list.
                    var list = conn.Query<MailFilter>("SELECT  DISTINCT [From] as 'Mailbox' FROM MailTable;").Select(x => x.MailboxToAddress()).ToList();
                    return list;
                }
            }
            catch (System.Exception)
            {
                // This catch covers every exception, including any raised by MailboxToAddress, and
                // returns null.
                return null;
            }

        }

        public BusinessMail GetBusinessByOrgid(string path, string Orgid)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Returns the first BusinessMail with that OrgId, or null.
                    var item = conn.Query<BusinessMail>("select * from BusinessMail where [OrgId] = ?", Orgid).FirstOrDefault();
                    return item;
                }
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        public List<Business_Generic> GetBusinessDetailsByBusiness_Type(string path, GType gType)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // BConstants.GetBuzzGType turns the enum into the stored GType text, which is
                    // quoted into the SQL. Returns every Business_Generic of that type.
                    var item = conn.Query<Business_Generic>(string.Format("SELECT * from Business_Generic where GType = '{0}'", BConstants.GetBuzzGType(gType)));
                    return item;
                }
            }
            catch (System.Exception)
            {
                return null;
            }
        }


        public List<Business_Generic> GetBusinessDetailsByBusiness_Type(string path, params GType[] gType)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Each type becomes a quoted literal inside IN: types that map to X and Y give
                    // IN ('X','Y'). An empty params array gives IN (), which SQLite accepts and
                    // which matches nothing.
                    var item = conn.Query<Business_Generic>(string.Format("SELECT * from Business_Generic where GType in ({0})", string.Join(",", gType.Select(x => string.Format("'{0}'", BConstants.GetBuzzGType(x))).ToList())));
                    return item;
                }
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        public List<Business_Generic> GetBusinessDetailsByBusiness_Type(string path, GType gType, string orgid)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Both the OrgId and the GType text are bound as parameters; rows must match
                    // both.
                    var item = conn.Query<Business_Generic>("SELECT * from Business_Generic where [OrgId] = ? AND GType = ?", orgid, BConstants.GetBuzzGType(gType));
                    return item;
                }
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        public List<Business_Generic> GetBusinessDetailsByBusiness_Orgid(string path, string Business_Orgid)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Lists every Business_Generic row of one organisation, whatever its type.
                    var item = conn.Query<Business_Generic>("SELECT * from Business_Generic where [OrgId] = ?", Business_Orgid);
                    return item;
                }
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        public List<MailAttachments> GetItemAttachments_Sqlite(string path, string id)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Same result as GetList_Attachment_ByUid but written as LINQ. It catches
                    // every exception rather than only SQLiteException.
                    var list = conn.Table<MailAttachments>().Where(x => x.Uid == id).ToList();
                    return list;
                }
            }
            catch (System.Exception)
            {
                return null;
            }
        }

       
        public List<SMailTable> GetCommunityMails(string path, string id, string folder = "Inbox", int count = -1)
        {
            try
            {
                // The folder is lower-cased here but not passed through RemoveWhitespace, unlike
                // the MailTable queries above; a default of "Inbox" becomes "inbox".
                folder = folder.ToLower();
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // SQLite identifiers are case-insensitive, so [foldername] and [from] refer to
                    // FolderName and From.
                    var query = string.Format("select {0} from MailTable where [foldername] = ? AND [from] like ? order by Uid * 1 DESC;", GetShortInboxColumns());
                    // Only used when count is not -1. The count is formatted into LIMIT, so a
                    // negative count other than -1 also means no limit.
                    var querycount = string.Format("select {0} from MailTable where [foldername] = ? AND [from] like ? order by Uid * 1 DESC LIMIT {1};", GetShortInboxColumns(), count);
                    // id is wrapped as %id% and bound, so any From containing it matches. SQLite's
                    // LIKE ignores case for ASCII letters, so "ab" matches "AB".
                    var list = conn.Query<SMailTable>(count == -1 ? query : querycount, folder, "%" + id + "%").ToList();
                    return list;
                }
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        public int GetCommunityMailsCount(string path, string id, string folder = "Inbox")
        {
            try
            {
                folder = folder.ToLower();
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    var query = "select  COUNT(*) from MailTable where [foldername] = ? AND [from] like ?;";
                    // Counts the same rows GetCommunityMails would return with no limit.
                    var count = conn.ExecuteScalar<int>(query, folder, "%" + id + "%");
                    return count;
                }
            }
            catch (System.Exception)
            {
                return -1;
            }
        }

        public int InsertSingle_Uid(string path, UidLookup uid)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Returns the row count reported by InsertOrReplace, normally 1, or -1 on
                    // SQLiteException.
                    return conn.InsertOrReplace(uid);
                }
            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public UidLookup GetSingle_Uid(string path, string email, bool top)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Both conditions must hold: istop equal to top and email an exact match. At
                    // most the first such row is returned.
                    return conn.Table<UidLookup>().Where(x => x.istop == top && x.email.Equals(email)).FirstOrDefault();
                }

            }
            catch (SQLiteException)
            {
                return null;
            }
        }


        public UserLogin GetUserbyId(string path, string id)
        //get specific user by Id
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Matches id against Email exactly; null when no user has that email.
                    return conn.Table<UserLogin>().FirstOrDefault(x => x.Email.Equals(id));
                }
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        public int DeleteOlderSendMails(string path, int days = 3)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Removes OfflineSend rows whose Uid is at or below the Windows file time
                    // (100-nanosecond ticks since 1601, UTC) of now minus days. With the default
                    // of 3, rows stamped more than three days ago go. The cutoff only works if
                    // Uids are stored as file times.
                    return conn.ExecuteScalar<int>(
                                string.Format("Delete FROM OfflineSend where Uid <= {0};", DateTime.UtcNow.AddDays(-days).ToFileTimeUtc()));
                }

            }
            catch (System.Exception)
            {
                return -1;
            }
        }


        #region Special Filter

        public List<SingleFilterCards> GetLatestSpecialFilterCardSingles(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // The inner GROUP BY Type with MAX(RefId * 1) keeps one card per Type, namely
                    // the one with the highest numeric RefId. The INNER JOIN drops cards whose
                    // Type has no BusinessMail with that OrgId and adds its Title, BSType (as
                    // CType) and BType (as GType). The outer LEFT JOIN looks up Org's title, and
                    // COALESCE falls back to the raw Org text when there is none.
                    var list = conn.Query<SingleFilterCards>("SELECT m.*,COALESCE(t.Title,m.Org) as CTitle from (SELECT m.*,t.Title,t.BSType as CType,t.BType as GType FROM(SELECT *, MAX(RefId * 1) as MRefId FROM SpecialFilterCards GROUP BY Type) AS m INNER  JOIN BusinessMail AS t ON t.OrgId = m.Type) AS m  Left JOIN BusinessMail AS t ON t.OrgId = m.Org").ToList();
                    return list;
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public List<SingleFilterCards> GetLatestSpecialFilterCardSinglesGrpuped(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Adds a second level of grouping to the latest-per-Type set: GROUP BY GType
                    // with MAX(MRefId) keeps one card per BType. If two types share a BType, the
                    // one whose newest RefId is larger wins.
                    var list = conn.Query<SingleFilterCards>("SELECT m.*,COALESCE(t.Title,m.Org) as CTitle from (SELECT *,  MAX(MRefId) as MRefId from  (SELECT m.*,t.Title,t.BSType as CType,t.BType as GType FROM(SELECT *, MAX(RefId * 1) as MRefId FROM SpecialFilterCards GROUP BY Type) AS m INNER  JOIN BusinessMail AS t ON t.OrgId = m.Type) Group by GType ) AS m  Left JOIN BusinessMail AS t ON t.OrgId = m.Org").ToList();
                    return list;
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public List<SingleFilterCards> GetAllSpecialFilterCard(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Joins every card with no per-Type reduction, then sorts by Uid in memory.
                    // Uid is compared as .NET values, so numeric strings of different lengths sort
                    // lexically.
                    var list = conn.Query<SingleFilterCards>("SELECT m.*,COALESCE(t.Title,m.Org) as CTitle from (SELECT m.*,t.Title,t.BSType as CType,t.BType as GType FROM SpecialFilterCards AS m INNER  JOIN BusinessMail AS t ON t.OrgId = m.Type ) AS m  Left JOIN BusinessMail AS t ON t.OrgId = m.Org").ToList();
                    return list.OrderByDescending(x => x.Uid).ToList();
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public List<IGrouping<string, SingleFilterCards>> GetAllSpecialFilterCardGrouped(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    var list = conn.Query<SingleFilterCards>("SELECT m.*,COALESCE(t.Title,m.Org) as CTitle from (SELECT m.*,t.Title,t.BSType as CType,t.BType as GType FROM SpecialFilterCards AS m INNER  JOIN BusinessMail AS t ON t.OrgId = m.Type ) AS m  Left JOIN BusinessMail AS t ON t.OrgId = m.Org").ToList();
                    // Same joined set, grouped in memory by GType. Cards whose BusinessMail has no
                    // BType fall into a group with a null key.
                    return list.GroupBy(x => x.GType).ToList();
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public List<MailAttachments> GetAllAttachments(string path, string keyword)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Returns the attachments of mails whose lower-cased From contains the
                    // lower-cased keyword. A null keyword throws NullReferenceException before the
                    // query, which the catch-all turns into null.
                    var list = conn.Query<MailAttachments>("SELECT t.* FROM  MailTable AS m INNER JOIN MailAttachments AS t ON t.Uid = m.Uuid where  Lower(m.[From]) like ?", "%" + keyword.ToLower() + "%");
                    return list.ToList();
                }
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        public List<RawSMS> GetAllSpecialFilterMsg(string path,string type,string ctitle)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // A null or empty type returns every card as a message; the ctitle argument
                    // does not affect the result.
                    if (!string.IsNullOrEmpty(type))
                    {

                        // The Where and OrderByDescending run as SQL. The projection runs per row
                        // in memory, parsing each Date string with SpecialFormatDate.GetDateTime
                        // while keeping the original text in DateString.
                        var list = conn.Table<SpecialFilterCards>().Where(x => x.Type == type).OrderByDescending(x => x.Uid).Select(x => new RawSMS()
                        { Body = x.Full, DateString = x.Date, DateTime = SpecialFormatDate.GetDateTime(x.Date) });
                        return list.ToList();
                    }
                    else
                    {
                        // Unfiltered path: every card, newest Uid first, in the same RawSMS shape.
                        var list = conn.Table<SpecialFilterCards>().OrderByDescending(x => x.Uid).Select(x => new RawSMS()
                        { Body = x.Full, DateString = x.Date, DateTime = SpecialFormatDate.GetDateTime(x.Date) });
                        return list.ToList();
                    }

                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public List<RawSMS> GetAllSpecialFilterMsgByTitle(string path, string type, string org)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Three cases: type and org both set filter on both; type alone filters on
                    // type; any other combination, including org without type, returns every card.
                    if (!string.IsNullOrEmpty(type) && !string.IsNullOrEmpty(org))
                    {

                        // Org.Contains(org) is a substring test, so an org value of "ab" also
                        // matches cards whose Org is "xaby".
                        var list = conn.Table<SpecialFilterCards>().Where(x => x.Type == type && x.Org.Contains(org)).OrderByDescending(x => x.Uid).Select(x => new RawSMS()
                        { Body = x.Full, DateString = x.Date, DateTime = SpecialFormatDate.GetDateTime(x.Date) });
                        return list.ToList();
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(type) && string.IsNullOrEmpty(org))
                        {
                            var list = conn.Table<SpecialFilterCards>().Where(x => x.Type == type).OrderByDescending(x => x.Uid).Select(x => new RawSMS()
                            { Body = x.Full, DateString = x.Date, DateTime = SpecialFormatDate.GetDateTime(x.Date) });
                            return list.ToList();
                        }
                        else
                        {
                            var list = conn.Table<SpecialFilterCards>().OrderByDescending(x => x.Uid).Select(x => new RawSMS()
                            { Body = x.Full, DateString = x.Date, DateTime = SpecialFormatDate.GetDateTime(x.Date) });
                            return list.ToList();
                        }

                    }

                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public List<SingleFilterCards> GetAllSpecialFilterCardByGroup(string path, SpecialCardGroup group)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // The enum is converted to the BType text that is quoted into every query
                    // below.
                    var b = BConstants.GetSpecialCardGroup(group);
                    switch (group)
                    {
                        case SpecialCardGroup.Finances:
                            // For Finances, GROUP BY m.Key keeps one card per Key value, an
                            // arbitrary row of each group. The list is then sorted by Uid, newest
                            // first, in memory.
                            var lst = conn.Query<SingleFilterCards>(string.Format("SELECT m.*,COALESCE(t.Title,m.Org) as CTitle from (SELECT m.Org, m.*,t.Title,t.BSType as CType,t.BType as GType FROM SpecialFilterCards AS m INNER  JOIN BusinessMail AS t ON t.OrgId = m.Type  where t.BType = '{0}' Group by m.Key ) AS m  Left JOIN BusinessMail AS t ON t.OrgId = m.Org", b)).ToList();
                            return lst.OrderByDescending(x => x.Uid).ToList();
                        case SpecialCardGroup.Events:
                            // Events skip businesses whose BSType equals the event cover text from
                            // BConstants, and no per-Key grouping is applied.
                            var eve = conn.Query<SingleFilterCards>(string.Format("SELECT m.*,COALESCE(t.Title,m.Org) as CTitle from (SELECT m.Org, m.*,t.Title,t.BSType as CType,t.BType as GType FROM SpecialFilterCards AS m INNER  JOIN BusinessMail AS t ON t.OrgId = m.Type  where t.BType = '{0}' and t.BSType != '{1}') AS m  Left JOIN BusinessMail AS t ON t.OrgId = m.Org", b, BConstants.GetSpecialCardCover(SpecialCardCover.Event))).ToList();
                            return eve.OrderByDescending(x => x.Uid).ToList();
                        case SpecialCardGroup.Reminders:
                        // Reminders share the default query: every card of the group's BType, with
                        // no extra filter.
                        default:
                            var list = conn.Query<SingleFilterCards>(string.Format("SELECT m.*,COALESCE(t.Title,m.Org) as CTitle from (SELECT m.Org, m.*,t.Title,t.BSType as CType,t.BType as GType FROM SpecialFilterCards AS m INNER  JOIN BusinessMail AS t ON t.OrgId = m.Type  where t.BType = '{0}') AS m  Left JOIN BusinessMail AS t ON t.OrgId = m.Org", b)).ToList();
                            return list.OrderByDescending(x => x.Uid).ToList();
                    }
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public Dictionary<string, SingleFilterCards> GetTopSpecialFilterCardAll(string path, List<string> groups)
        {
            try
            {
                // Midnight today (UTC) as a Windows file time. Queries compare the card Key column
                // against this number, so a Key of today or later passes.
                var curren = DateTime.UtcNow.Date.ToFileTime();
                // Midnight fourteen days ago as a file time; only the Reminders query uses it.
                var priortime = DateTime.UtcNow.AddDays(-14).Date.ToFileTime();
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    var list = new Dictionary<string, SingleFilterCards>();
                    foreach (var item in groups)
                    {
                        var group = item;
                        // Each string is both parsed to pick a query shape and bound as the
                        // t.BType parameter. It must therefore be a stored BType value as well as
                        // a name ParseSpecialCardGroup recognises.
                        switch (BConstants.ParseSpecialCardGroup(group))
                        {
                            case SpecialCardGroup.Finances:
                                // Finances take the latest card per Type among cards whose Org
                                // length is not 10 and whose Key is non-empty, then keep one per
                                // BType. FindWithQuery returns the first row or null.
                                var lst = conn.FindWithQuery<SingleFilterCards>("SELECT m.*,COALESCE(t.Title,m.Org) as CTitle from (SELECT *,  MAX(MRefId) as MRefId from  (SELECT m.*,t.Title,t.BSType as CType,t.BType as GType FROM(SELECT *, MAX(RefId * 1) as MRefId FROM SpecialFilterCards where Length(Org) != 10 GROUP BY Type) AS m INNER  JOIN BusinessMail AS t ON t.OrgId = m.Type  where m.Key != '' and t.BType = ?) Group by GType) AS m  Left JOIN BusinessMail AS t ON t.OrgId = m.Org", group);
                                // Groups with no matching card are left out of the dictionary
                                // rather than mapped to null, so callers test with TryGetValue or
                                // ContainsKey.
                                if (lst != null)
                                    list[item] = lst; 
                                break;
                            case SpecialCardGroup.Events:
                                // Events limit cards to those with a Key at or after today and
                                // exclude the event cover BSType. The cover text goes in as {0}
                                // and the time as {1}, while the group stays a bound parameter.
                                var eve = conn.FindWithQuery<SingleFilterCards>(string.Format("SELECT m.*,COALESCE(t.Title,m.Org) as CTitle from (SELECT *,  MAX(MRefId) as MRefId from  (SELECT m.*,t.Title,t.BSType as CType,t.BType as GType FROM(SELECT *, MAX(RefId * 1) as MRefId FROM SpecialFilterCards where Key >= {1} GROUP BY Type) AS m INNER  JOIN BusinessMail AS t ON t.OrgId = m.Type  where t.BType = ? and t.BSType != '{0}') Group by GType) AS m  Left JOIN BusinessMail AS t ON t.OrgId = m.Org", BConstants.GetSpecialCardCover(SpecialCardCover.Event), curren), group);
                                if (eve != null)
                                    list[item] = eve;
                                break;
                            case SpecialCardGroup.Reminders:
                                // Reminders here keep cards whose Key falls within the last
                                // fourteen days or later. The Validity variant uses today instead.
                                var rem = conn.FindWithQuery<SingleFilterCards>(string.Format("SELECT m.*,COALESCE(t.Title,m.Org) as CTitle from (SELECT *,  MAX(MRefId) as MRefId from  (SELECT m.*,t.Title,t.BSType as CType,t.BType as GType FROM(SELECT *, MAX(RefId * 1) as MRefId FROM SpecialFilterCards where Key >= {0} GROUP BY Type) AS m INNER  JOIN BusinessMail AS t ON t.OrgId = m.Type  where t.BType = ?) Group by GType )  AS m  Left JOIN BusinessMail AS t ON t.OrgId = m.Org", priortime), group);
                                if (rem != null)
                                    list[item] = rem;
                                break;
                            case SpecialCardGroup.Offers:
                                // Offers pass if Key is today or later, or if Date, rebuilt from
                                // characters 7–10, 4–5 and 1–2 (a DD?MM?YYYY text becomes
                                // YYYY-MM-DD), is later than 30 days ago. The string comparison
                                // works only because both sides use year-month-day order.
                                var offer = conn.FindWithQuery<SingleFilterCards>(string.Format("SELECT m.*,COALESCE(t.Title,m.Org) as CTitle from (SELECT *,  MAX(MRefId) as MRefId from  (SELECT m.*,t.Title,t.BSType as CType,t.BType as GType FROM(SELECT *, MAX(RefId * 1) as MRefId FROM SpecialFilterCards GROUP BY Type) AS m INNER  JOIN BusinessMail AS t ON t.OrgId = m.Type  where t.BType = ? and ( Key >= {0} or (substr([Date], 7, 4) || '-' || substr([Date], 4, 2) || '-' || substr([Date], 1, 2)) > date('now','-30 days') ) ) Group by GType )  AS m  Left JOIN BusinessMail AS t ON t.OrgId = m.Org", curren), group);
                                if (offer != null)
                                    list[item] = offer;
                                break;
                            default:
                                // Any other group, including Personal, gets the latest card for
                                // its BType with no date rule.
                                var def = conn.FindWithQuery<SingleFilterCards>("SELECT m.*,COALESCE(t.Title,m.Org) as CTitle from (SELECT *,  MAX(MRefId) as MRefId from  (SELECT m.*,t.Title,t.BSType as CType,t.BType as GType FROM(SELECT *, MAX(RefId * 1) as MRefId FROM SpecialFilterCards GROUP BY Type) AS m INNER  JOIN BusinessMail AS t ON t.OrgId = m.Type  where t.BType = ?) Group by GType )  AS m  Left JOIN BusinessMail AS t ON t.OrgId = m.Org", group);
                                if (def != null)
                                    list[item] = def;
                                break;
                        }
                    }
                    // A repeated entry in groups runs its query again and overwrites the same key
                    // with the same result.
                    return list;
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public Dictionary<string, SingleFilterCards> GetTopSpecialFilterCardAllValidity(string path, List<string> groups)
        {
            try
            {
                // Only today's midnight is needed here, because every date test in this variant
                // measures from today.
                var curren = DateTime.UtcNow.Date.ToFileTime();
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    var list = new Dictionary<string, SingleFilterCards>();
                    foreach (var item in groups)
                    {
                        var group = item;
                        switch (BConstants.ParseSpecialCardGroup(group))
                        {
                            case SpecialCardGroup.Finances:
                                // Finances query identical to GetTopSpecialFilterCardAll.
                                var lst = conn.FindWithQuery<SingleFilterCards>("SELECT m.*,COALESCE(t.Title,m.Org) as CTitle from (SELECT *,  MAX(MRefId) as MRefId from  (SELECT m.*,t.Title,t.BSType as CType,t.BType as GType FROM(SELECT *, MAX(RefId * 1) as MRefId FROM SpecialFilterCards where Length(Org) != 10 GROUP BY Type) AS m INNER  JOIN BusinessMail AS t ON t.OrgId = m.Type  where m.Key != '' and t.BType = ?) Group by GType) AS m  Left JOIN BusinessMail AS t ON t.OrgId = m.Org", group);
                                if (lst != null)
                                    list[item] = lst;
                                break;
                            case SpecialCardGroup.Events:
                                // Events query identical to GetTopSpecialFilterCardAll: Key at or
                                // after today, event cover excluded.
                                var eve = conn.FindWithQuery<SingleFilterCards>(string.Format("SELECT m.*,COALESCE(t.Title,m.Org) as CTitle from (SELECT *,  MAX(MRefId) as MRefId from  (SELECT m.*,t.Title,t.BSType as CType,t.BType as GType FROM(SELECT *, MAX(RefId * 1) as MRefId FROM SpecialFilterCards where Key >= {1} GROUP BY Type) AS m INNER  JOIN BusinessMail AS t ON t.OrgId = m.Type  where t.BType = ? and t.BSType != '{0}') Group by GType) AS m  Left JOIN BusinessMail AS t ON t.OrgId = m.Org", BConstants.GetSpecialCardCover(SpecialCardCover.Event), curren), group);
                                if (eve != null)
                                    list[item] = eve;
                                break;
                            case SpecialCardGroup.Reminders:
                                // This is the one difference from GetTopSpecialFilterCardAll:
                                // reminders need a Key of today or later, not within the last
                                // fourteen days.
                                var rem = conn.FindWithQuery<SingleFilterCards>(string.Format("SELECT m.*,COALESCE(t.Title,m.Org) as CTitle from (SELECT *,  MAX(MRefId) as MRefId from  (SELECT m.*,t.Title,t.BSType as CType,t.BType as GType FROM(SELECT *, MAX(RefId * 1) as MRefId FROM SpecialFilterCards where Key >= {0} GROUP BY Type) AS m INNER  JOIN BusinessMail AS t ON t.OrgId = m.Type  where t.BType = ?) Group by GType )  AS m  Left JOIN BusinessMail AS t ON t.OrgId = m.Org", curren), group);
                                if (rem != null)
                                    list[item] = rem;
                                break;
                            case SpecialCardGroup.Offers:
                                // Offers keep the same rule: a Key from today on, or a rebuilt
                                // Date within the last 30 days.
                                var offer = conn.FindWithQuery<SingleFilterCards>(string.Format("SELECT m.*,COALESCE(t.Title,m.Org) as CTitle from (SELECT *,  MAX(MRefId) as MRefId from  (SELECT m.*,t.Title,t.BSType as CType,t.BType as GType FROM(SELECT *, MAX(RefId * 1) as MRefId FROM SpecialFilterCards GROUP BY Type) AS m INNER  JOIN BusinessMail AS t ON t.OrgId = m.Type  where t.BType = ? and ( Key >= {0} or (substr([Date], 7, 4) || '-' || substr([Date], 4, 2) || '-' || substr([Date], 1, 2)) > date('now','-30 days') ) ) Group by GType )  AS m  Left JOIN BusinessMail AS t ON t.OrgId = m.Org", curren), group);
                                if (offer != null)
                                    list[item] = offer;
                                break;
                            default:
                                // Default query, unchanged from the non-Validity version.
                                var def = conn.FindWithQuery<SingleFilterCards>("SELECT m.*,COALESCE(t.Title,m.Org) as CTitle from (SELECT *,  MAX(MRefId) as MRefId from  (SELECT m.*,t.Title,t.BSType as CType,t.BType as GType FROM(SELECT *, MAX(RefId * 1) as MRefId FROM SpecialFilterCards GROUP BY Type) AS m INNER  JOIN BusinessMail AS t ON t.OrgId = m.Type  where t.BType = ?) Group by GType )  AS m  Left JOIN BusinessMail AS t ON t.OrgId = m.Org", group);
                                if (def != null)
                                    list[item] = def;
                                break;
                        }
                    }
                    return list;
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns full card lists per requested group, keyed by the enum. Values are boxed as
        /// object because Personal yields List&lt;Personal&gt; while every other group yields
        /// List&lt;SingleFilterCards&gt;.
        /// </summary>
        public Dictionary<SpecialCardGroup, object> GetAllSpecialFilterCardAll(string path, List<SpecialCardGroup> groups)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    var dict = new Dictionary<SpecialCardGroup, object>();
                    foreach (var item in groups)
                    {
                        var b = BConstants.GetSpecialCardGroup(item);
                        switch (item)
                        {
                            case SpecialCardGroup.Finances:
                                // Finances drop cards whose Org length is 10 and cards with an
                                // empty Key. GROUP BY m.Type, lower(m.Key) keeps one card for each
                                // Type and Key, ignoring case, so "Ab" and "ab" collapse into one.
                                var lst = conn.Query<SingleFilterCards>(string.Format("SELECT m.*,COALESCE(t.Title,m.Org) as CTitle from (SELECT  m.*,t.Title,t.BSType as CType,t.BType as GType FROM SpecialFilterCards AS m INNER  JOIN BusinessMail AS t ON t.OrgId = m.Type where Length(m.Org) != 10 and m.Key != '' and t.BType = '{0}' Group by  m.Type,lower(m.Key))  AS m  Left JOIN BusinessMail AS t ON t.OrgId = m.Org  order by (m.Uid) desc", b)).ToList();
                                // Empty results are left out, so a missing key means no cards for
                                // that group.
                                if (lst != null && lst.Count > 0) dict[item] = lst;
                                break;
                            case SpecialCardGroup.Delivery:
                                // Delivery keeps one card per Org, newest Uid first by the SQL
                                // ORDER BY.
                                var shop = conn.Query<SingleFilterCards>(string.Format("SELECT m.*,COALESCE(t.Title,m.Org) as CTitle from (SELECT  m.*,t.Title,t.BSType as CType,t.BType as GType FROM SpecialFilterCards AS m INNER  JOIN BusinessMail AS t ON t.OrgId = m.Type where  t.BType = '{0}' Group by  m.Org )  AS m  Left JOIN BusinessMail AS t ON t.OrgId = m.Org order by (m.Uid) desc", b)).ToList();
                                if (shop != null && shop.Count > 0) dict[item] = shop;
                                break;
                            case SpecialCardGroup.Events:
                                // Events list every card of the group except businesses with the
                                // event cover BSType; unlike the Validity version there is no date
                                // limit.
                                var eve = conn.Query<SingleFilterCards>(string.Format("SELECT m.*,COALESCE(t.Title,m.Org) as CTitle from (SELECT m.*,t.Title,t.BSType as CType,t.BType as GType FROM SpecialFilterCards AS m INNER  JOIN BusinessMail AS t ON t.OrgId = m.Type  where t.BType = '{0}' and t.BSType != '{1}') AS m  Left JOIN BusinessMail AS t ON t.OrgId = m.Org  order by (m.Uid) desc", b, BConstants.GetSpecialCardCover(SpecialCardCover.Event))).ToList();
                                if (eve != null && eve.Count > 0) dict[item] = eve;
                                break;
                            case SpecialCardGroup.Reminders:
                                // Reminders list every card of the group's BType with no date
                                // limit.
                                var rem = conn.Query<SingleFilterCards>(string.Format("SELECT m.*,COALESCE(t.Title,m.Org) as CTitle from (SELECT  m.*,t.Title,t.BSType as CType,t.BType as GType FROM SpecialFilterCards AS m INNER  JOIN BusinessMail AS t ON t.OrgId = m.Type  where t.BType = '{0}')  AS m  Left JOIN BusinessMail AS t ON t.OrgId = m.Org  order by (m.Uid) desc", b)).ToList();
                                if (rem != null && rem.Count > 0) dict[item] = rem;
                                break;
                            case SpecialCardGroup.Offers:
                                // Offers list every card of the group's BType with no date limit.
                                var offer = conn.Query<SingleFilterCards>(string.Format("SELECT m.*,COALESCE(t.Title,m.Org) as CTitle from (SELECT  m.*,t.Title,t.BSType as CType,t.BType as GType FROM SpecialFilterCards AS m INNER  JOIN BusinessMail AS t ON t.OrgId = m.Type  where t.BType = '{0}' )  AS m  Left JOIN BusinessMail AS t ON t.OrgId = m.Org  order by (m.Uid) desc", b)).ToList();
                                if (offer != null && offer.Count > 0) dict[item] = offer;
                                break;
                            default:
                                // Every other group except Personal gets the plain BType filter.
                                // C# matches the Personal case below by value, so its position
                                // after default does not matter.
                                var def = conn.Query<SingleFilterCards>(string.Format("SELECT m.*,COALESCE(t.Title,m.Org) as CTitle from (SELECT  m.*,t.Title,t.BSType as CType,t.BType as GType FROM SpecialFilterCards AS m INNER  JOIN BusinessMail AS t ON t.OrgId = m.Type  where t.BType = '{0}')  AS m  Left JOIN BusinessMail AS t ON t.OrgId = m.Org  order by (m.Uid) desc", b)).ToList();
                                if (def != null && def.Count > 0) dict[item] = def;
                                break;
                            case SpecialCardGroup.Personal:
                                // Personal rows come from BusinessMessage, not from cards.
                                var type = BConstants.GetBuzzMsgType(BMSGType.CONTACT);
                                // substr is 1-based, so starting at Length + 2 skips the type text
                                // plus one more character of each Uid. For a 3-character type the
                                // numeric part starts at character 5; * 1 makes it a number for
                                // max().
                                var count = type.Length + 2;
                                // One row per Address, ordered by that address's largest numeric
                                // Uid suffix. The LEFT JOIN on Contact.Number gives a contact name
                                // and photo when one exists, and COALESCE falls back to the
                                // address as the Title.
                                var per = conn.Query<Personal>(string.Format(@"select COALESCE(c.Name,m.Address) as Title,m.Uid,m.Address,c.Photo_Path as Photo,m.Description as Body,m.Date from (select * from BusinessMessage where Type = '{1}' group by Address order by max(substr(Uid, {0}) * 1) DESC) AS m  Left JOIN Contact AS c ON c.Number = m.Address", count, type)).ToList();
                                if (per != null && per.Count > 0) dict[item] = per;
                                break;
                        }
                    }
                    return dict;
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public Dictionary<string, Tuple<List<object>, SpecialCardGroup>> GetAllSpecialFilterCardAllValidity(string path, List<string> groups)
        {
            try
            {
                // Midnight today as a file time, used by the Events, Reminders and Offers
                // conditions below.
                var curren = DateTime.UtcNow.Date.ToFileTime();
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    var dict = new Dictionary<string, Tuple<List<object>, SpecialCardGroup>>();
                    foreach (var item in groups)
                    {
                        var type = item;
                        // The raw string becomes the dictionary key and the bound BType parameter,
                        // while the parsed enum picks the query and is stored with the list.
                        var group = BConstants.ParseSpecialCardGroup(type);
                        switch (group)
                        {
                            case SpecialCardGroup.Finances:
                                // Same Finances rule as GetAllSpecialFilterCardAll, but with the
                                // BType bound as a parameter instead of quoted in.
                                var lst = conn.Query<SingleFilterCards>("SELECT m.*,COALESCE(t.Title,m.Org) as CTitle from (SELECT  m.*,t.Title,t.BSType as CType,t.BType as GType FROM SpecialFilterCards AS m INNER  JOIN BusinessMail AS t ON t.OrgId = m.Type where Length(m.Org) != 10 and m.Key != '' and t.BType = ? Group by  m.Type,lower(m.Key))  AS m  Left JOIN BusinessMail AS t ON t.OrgId = m.Org", type);
                                // Sorting by Uid happens in memory, and each card is boxed so all
                                // groups share one list type.
                                if (lst != null && lst.Count > 0) dict[item] = new Tuple<List<object>, SpecialCardGroup>(lst.OrderByDescending(x => x.Uid).Select(x => (object)x).ToList(), group);
                                break;
                            case SpecialCardGroup.Events:
                                // Events additionally need a Key of today or later, so past events
                                // drop out.
                                var eve = conn.Query<SingleFilterCards>(string.Format("SELECT m.*,COALESCE(t.Title,m.Org) as CTitle from (SELECT m.*,t.Title,t.BSType as CType,t.BType as GType FROM SpecialFilterCards AS m INNER  JOIN BusinessMail AS t ON t.OrgId = m.Type  where t.BType = ? and t.BSType != '{0}' and Key >= {1}) AS m  Left JOIN BusinessMail AS t ON t.OrgId = m.Org", BConstants.GetSpecialCardCover(SpecialCardCover.Event), curren), type);
                                if (eve != null && eve.Count > 0) dict[item] = new Tuple<List<object>, SpecialCardGroup>(eve.OrderByDescending(x => x.Uid).Select(x => (object)x).ToList(), group);
                                break;
                            case SpecialCardGroup.Reminders:
                                // Reminders also need a Key of today or later.
                                var rem = conn.Query<SingleFilterCards>(string.Format("SELECT m.*,COALESCE(t.Title,m.Org) as CTitle from (SELECT  m.*,t.Title,t.BSType as CType,t.BType as GType FROM SpecialFilterCards AS m INNER  JOIN BusinessMail AS t ON t.OrgId = m.Type  where t.BType = ? and Key >= {0})  AS m  Left JOIN BusinessMail AS t ON t.OrgId = m.Org", curren), type);
                                if (rem != null && rem.Count > 0) dict[item] = new Tuple<List<object>, SpecialCardGroup>(rem.OrderByDescending(x => x.Uid).Select(x => (object)x).ToList(), group);
                                break;
                            case SpecialCardGroup.Offers:
                                // Offers pass with a future Key or with a rebuilt YYYY-MM-DD Date
                                // newer than 30 days ago, as in GetTopSpecialFilterCardAll.
                                var offer = conn.Query<SingleFilterCards>(string.Format("SELECT m.*,COALESCE(t.Title,m.Org) as CTitle from (SELECT  m.*,t.Title,t.BSType as CType,t.BType as GType FROM SpecialFilterCards AS m INNER  JOIN BusinessMail AS t ON t.OrgId = m.Type  where t.BType = ? and ( Key >= {0} or (substr([Date], 7, 4) || '-' || substr([Date], 4, 2) || '-' || substr([Date], 1, 2)) > date('now','-30 days')))  AS m  Left JOIN BusinessMail AS t ON t.OrgId = m.Org", curren), type);
                                if (offer != null && offer.Count > 0) dict[item] = new Tuple<List<object>, SpecialCardGroup>(offer.OrderByDescending(x => x.Uid).Select(x => (object)x).ToList(), group);
                                break;
                            default:
                                // Other groups fall back to the plain BType filter with no date
                                // rule.
                                var def = conn.Query<SingleFilterCards>("SELECT m.*,COALESCE(t.Title,m.Org) as CTitle from (SELECT  m.*,t.Title,t.BSType as CType,t.BType as GType FROM SpecialFilterCards AS m INNER  JOIN BusinessMail AS t ON t.OrgId = m.Type  where t.BType = ?)  AS m  Left JOIN BusinessMail AS t ON t.OrgId = m.Org", type);
                                if (def != null && def.Count > 0) dict[item] = new Tuple<List<object>, SpecialCardGroup>(def.OrderByDescending(x => x.Uid).Select(x => (object)x).ToList(), group);
                                break;
                            case SpecialCardGroup.Personal:
                                var persontype = BConstants.GetBuzzMsgType(BMSGType.CONTACT);
                                var count = persontype.Length + 2;
                                // The Personal query does not use the bound type, since it reads
                                // BusinessMessage rather than cards.
                                var per = conn.Query<Personal>(string.Format(@"select COALESCE(c.Name,m.Address) as Title,m.Uid,m.Address,c.Photo_Path as Photo,m.Description as Body,m.Date from (select * from BusinessMessage where Type = '{1}' group by Address order by max(substr(Uid, {0}) * 1) DESC) AS m  Left JOIN Contact AS c ON c.Number = m.Address", count, persontype)).ToList();
                                // Personal rows keep the SQL order, by latest message per address,
                                // and are not re-sorted by Uid.
                                if (per != null && per.Count > 0) dict[item] = new Tuple<List<object>, SpecialCardGroup>(per.Select(x => (object)x).ToList(), group);
                                break;
                        }
                    }
                    return dict;
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public Dictionary<string, Tuple<List<object>, SpecialCardGroup>> GetAllSpecialFilterCardAll(string path, List<string> groups, List<string> orgs)
        {
            try
            {
                // One "?" per org joined by commas: orgs A and B give "?,?". An empty orgs list
                // gives an empty IN (), which SQLite accepts and which matches nothing.
                var orgPlaceholders = string.Join(",", orgs.Select(x => "?"));
                using (var conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    var dict = new Dictionary<string, Tuple<List<object>, SpecialCardGroup>>();
                    foreach (var item in groups)
                    {
                        var type = item;
                        var group = BConstants.ParseSpecialCardGroup(type);
                        // The argument order must follow the placeholder order in the SQL: the
                        // BType first, then each org. For type T with orgs A and B this yields {
                        // T, A, B }.
                        var args = new object[] { type }.Concat(orgs.Cast<object>()).ToArray();
                        switch (group)
                        {
                            case SpecialCardGroup.Finances:
                                // Finances apply the same Org-length, non-empty Key and per
                                // Type-and-Key grouping as the other list methods, restricted to
                                // the given orgs.
                                var lst = conn.Query<SingleFilterCards>(string.Format("SELECT m.*,COALESCE(t.Title,m.Org) as CTitle from (SELECT  m.*,t.Title,t.BSType as CType,t.BType as GType FROM SpecialFilterCards AS m INNER  JOIN BusinessMail AS t ON t.OrgId = m.Type  where Length(m.Org) != 10 and m.Key != '' and t.BType = ? and  m.Org in({0}) Group by  m.Type,lower(m.Key))  AS m  Left JOIN BusinessMail AS t ON t.OrgId = m.Org", orgPlaceholders), args);
                                if (lst != null && lst.Count > 0) dict[item] = new Tuple<List<object>, SpecialCardGroup>(lst.OrderByDescending(x => x.Uid).Select(x => (object)x).ToList(), group);
                                break;
                            case SpecialCardGroup.Events:
                                // The event cover text is formatted in as {0} and the org
                                // placeholders as {1}; the bound args then fill BType and the
                                // orgs.
                                var eve = conn.Query<SingleFilterCards>(string.Format("SELECT m.*,COALESCE(t.Title,m.Org) as CTitle from (SELECT m.*,t.Title,t.BSType as CType,t.BType as GType FROM SpecialFilterCards AS m INNER  JOIN BusinessMail AS t ON t.OrgId = m.Type  where t.BType = ? and t.BSType != '{0}' and  m.Org in({1})) AS m  Left JOIN BusinessMail AS t ON t.OrgId = m.Org", BConstants.GetSpecialCardCover(SpecialCardCover.Event), orgPlaceholders), args);
                                if (eve != null && eve.Count > 0) dict[item] = new Tuple<List<object>, SpecialCardGroup>(eve.OrderByDescending(x => x.Uid).Select(x => (object)x).ToList(), group);
                                break;
                            default:
                                // Reminders, Offers and every other group except Personal take
                                // this path: the BType filter plus org membership, with no date
                                // rule.
                                var def = conn.Query<SingleFilterCards>(string.Format("SELECT m.*,COALESCE(t.Title,m.Org) as CTitle from (SELECT  m.*,t.Title,t.BSType as CType,t.BType as GType FROM SpecialFilterCards AS m INNER  JOIN BusinessMail AS t ON t.OrgId = m.Type  where t.BType = ? and  m.Org in({0}))  AS m  Left JOIN BusinessMail AS t ON t.OrgId = m.Org", orgPlaceholders), args);
                                if (def != null && def.Count > 0) dict[item] = new Tuple<List<object>, SpecialCardGroup>(def.OrderByDescending(x => x.Uid).Select(x => (object)x).ToList(), group);
                                break;
                            case SpecialCardGroup.Personal:
                                var persontype = BConstants.GetBuzzMsgType(BMSGType.CONTACT);
                                var count = persontype.Length + 2;
                                // Selecting max(...) as Mid and ordering by that alias gives the
                                // same per-address order as the other Personal queries. The orgs
                                // list does not apply to Personal rows.
                                var per = conn.Query<Personal>(string.Format(@"select COALESCE(c.Name,m.Address) as Title,m.Uid,m.Address,c.Photo_Path as Photo,m.Description as Body,m.Date from (select *, max(substr(Uid, {0}) * 1) as Mid from BusinessMessage where Type = '{1}' group by Address order by Mid DESC) AS m  Left JOIN Contact AS c ON c.Number = m.Address", count, persontype)).ToList();
                                if (per != null && per.Count > 0) dict[item] = new Tuple<List<object>, SpecialCardGroup>(per.Select(x => (object)x).ToList(), group);
                                break;
                        }
                    }
                    return dict;
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public List<string> GetAllOrgByGroup(string path, SpecialCardGroup _group)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // The enum becomes BType text, and the BusinessMail OrgIds under that BType
                    // are returned in storage order.
                    var group = BConstants.GetSpecialCardGroup(_group);
                    var list = conn.Table<BusinessMail>().Where(x => x.BType == group).Select(x => x.OrgId).ToList();
                    return list;
                }
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        public Dictionary<string, List<string>> GetAllOrgByGroup(string path, List<string> _groups)
        {
            try
            {
                var list = new Dictionary<string, List<string>>();
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    foreach (var group in _groups)
                    {
                        // Each string in _groups is compared directly with BType, so it must be
                        // stored BType text, not an enum name. A group with no businesses maps to
                        // an empty list, so every requested group appears as a key.
                        var g = conn.Table<BusinessMail>().Where(x => x.BType == group).Select(x => x.OrgId).ToList();
                        if (g != null)
                        {
                            list[group] = g;
                        }
                        else
                        {
                            list[group] = new List<string>();
                        }
                    }
                    return list;
                }
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        public List<SpecialFilterCards> GetBankStatements(string path, string Type, string account)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Returns cards of one Type whose Key equals account, newest Uid first. The
                    // Key != "" test means an empty account matches nothing.
                    var list = conn.Table<SpecialFilterCards>().Where(x => x.Type == Type && x.Key != "" && x.Key == account).OrderByDescending(x => x.Uid).ToList();
                    return list;
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public int FindCount_SpecialFilterCards(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Counts every card, across all types.
                    return conn.ExecuteScalar<int>("SELECT Count(*) FROM SpecialFilterCards", new object[] { });
                }

            }
            catch (SQLiteException)
            {
                return -1;
            }
        }


        #endregion

        #region PERSONAL

        public List<Personal> GetPersonalTop(string path, int top)
        {
            try
            {
                // The contact message type text; its length sets where the numeric part of each
                // Uid begins.
                var type = BConstants.GetBuzzMsgType(BMSGType.CONTACT);
                // Start position for substr: the type's length plus 2 skips the type and one
                // character after it, so a 4-character type starts the number at character 6.
                var count = type.Length + 2;
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Returns the top most recently active addresses, one row per Address, ordered
                    // by the largest numeric Uid suffix, each with contact name and photo when the
                    // Number matches. top is formatted into LIMIT, so a negative value removes the
                    // limit.
                    return conn.Query<Personal>(string.Format(@"select COALESCE(c.Name,m.Address) as Title,m.Uid,m.Address,c.Photo_Path as Photo,m.Description as Body,m.Date from (select *, max(substr(Uid, {0}) * 1) as Mid from BusinessMessage where Type = '{2}' group by Address order by Mid DESC limit {1}) AS m  Left JOIN Contact AS c ON c.Number = m.Address", count, top, type)).ToList();
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public List<Personal> GetPersonalAll(string path)
        {
            try
            {
                var type = BConstants.GetBuzzMsgType(BMSGType.CONTACT);
                var count = type.Length + 2;
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Same per-address summary as GetPersonalTop, without a limit.
                    return conn.Query<Personal>(string.Format(@"select COALESCE(c.Name,m.Address) as Title,m.Uid,m.Address,c.Photo_Path as Photo,m.Description as Body,m.Date from (select *, max(substr(Uid, {0}) * 1) as Mid from BusinessMessage where Type = '{1}' group by Address order by Mid DESC) AS m  Left JOIN Contact AS c ON c.Number = m.Address", count, type)).ToList();
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public List<RawSMS> GetPersonalRaw(string path, string address)
        {
            try
            {
                var type = BConstants.GetBuzzMsgType(BMSGType.CONTACT);
                var count = type.Length + 2;
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Lists one address's contact messages oldest first, by the numeric Uid
                    // suffix. DateTime is filled after the query by parsing DateString in memory,
                    // because the SQL returns only the text date.
                    var list = conn.Query<RawSMS>(string.Format(@"select Date as DateString,Description as Body from BusinessMessage where Address = ? and Type = '{0}' order by substr(Uid,{1}) * 1  asc ", type, count), address).Select(x => { x.DateTime = SpecialFormatDate.GetDateTime(x.DateString); return x; });
                    return list.ToList();
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        #endregion

        public MailTable GetBuzzFirstMail(string path, List<string> emails, string foldername)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Column [From] is unaliased because this query reads MailTable without an
                    // alias.
                    string keywordstr = GetBuzzKeyword("[From]", emails);
                    // Returns the single newest mail, by numeric Uid, in the folder from any of
                    // the senders, or null when none matches. The folder is lower-cased and
                    // compared exactly; an empty emails list makes the clause "()", which fails to
                    // parse and returns null.
                    var item = conn.FindWithQuery<MailTable>(string.Format("select * from MailTable where[FolderName] = ? AND ({0}) order by (Uid *1) desc Limit 1;", keywordstr), foldername.ToLower());
                    return item;
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        #region Business Verification

        public BusinessMessage GetBuzzFirstMsg(string path, string org, BMSGType mtype)
        {
            try
            {
                // mtype only sets the substr offset; the query does not filter on Type, so
                // messages of all types for the org are considered.
                var type = BConstants.GetBuzzMsgType(mtype);
                var count = type.Length + 2;
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Plain columns next to max() come from the row with the largest numeric Uid
                    // suffix. For an org with no messages SQLite still returns one row of NULLs,
                    // so the result is an object with empty fields rather than null.
                    var item = conn.Query<BusinessMessage>(string.Format("select *, max(substr(Uid, {0}) * 1) from BusinessMessage where [OrgId] = ?;", count), org).FirstOrDefault();
                    return item;
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }




        #endregion


        #region Data Analyzer Methods------------------------------------------------------

        public string InsertorUpdate_DataAnalyzerSingle(DataAnalyzer data, string path)
        {
            try
            {
                // Opens a plain SQLiteConnection rather than the locked wrapper. The true argument
                // stores DateTime as ticks, matching GetConnectionString.
                using (SQLiteConnection conn = new SQLiteConnection(path, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create, true))
                {
                    // Reads the stored Cid for this Uid. A missing row makes ExecuteScalar return
                    // null.
                    var olduid = conn.ExecuteScalar<string>("select Cid from DataAnalyzer where Uid = ?", data.Uid);
                    // Writes only when the stored Cid differs from the incoming one. A new Uid
                    // with a non-null Cid is inserted; an identical Cid leaves the row alone and
                    // returns "data is same". A missing row paired with a null incoming Cid also
                    // counts as the same, so nothing is written.
                    if (olduid != data.Cid)
                    {
                        conn.InsertOrReplace(data);
                        return "List of analyzer data inserted or updated";
                    }
                    return "data is same";
                }
            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        public string InsertorUpdate_DataAnalyzerList(IEnumerable<DataAnalyzer> data, string path, DAType type)
        {
            try
            {
                using (SQLiteConnection db = new SQLiteConnection(path, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create, true))
                {
                    // SMS rows and all other rows are checked for duplicates separately, so the
                    // same Cid can exist once among SMS rows and once among the others.
                    string query = "";
                    if (type == DAType.SMS)
                    {
                        // Collects the Cids already stored for the SMS type. The type text comes
                        // from DataAnalyzer.GetType and is quoted into the SQL.
                        query = string.Format("select Cid from DataAnalyzer where Type = '{0}'", DataAnalyzer.GetType(DAType.SMS));
                    }
                    else
                    {
                        // Every non-SMS row belongs to one combined pool for this check.
                        query = string.Format("select Cid from DataAnalyzer where Type != '{0}'", DataAnalyzer.GetType(DAType.SMS));
                    }

                    var olduid = db.Query<DataAnalyzer>(query).Select(x => x.Cid).ToList();
                    if (olduid != null && olduid.Count > 0)
                    {
                        // Drops incoming items whose Cid is already stored in that pool. With
                        // stored Cids {1,2} and incoming {2,3}, only 3 is written. Incoming
                        // duplicates of one new Cid are all kept.
                        data = data.ToList().Where(x => !olduid.Any(y => y == x.Cid)).ToList();
                    }


                    // Skips opening a transaction when nothing is left to write. The success text
                    // is returned either way.
                    if (data != null && data.Count() > 0)
                    {
                        db.RunInTransaction(() =>
                        {
                            foreach (DataAnalyzer item in data)
                            {
                                db.InsertOrReplace(item);
                            }
                        });
                    }

                    return "List of analyzer data inserted or updated";
                }
            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        public List<DataAnalyzer> GetDataAnalyzersTop(string path, int max)
        //get all analyzers
        {
            try
            {

                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // GROUP BY Orgid with max(CreatedAt) returns one row per organisation, taken
                    // from its newest CreatedAt. Rows are ordered newest first and cut to max when
                    // max is positive; 0 or a negative value returns every organisation.
                    var query = max > 0 ? string.Format("SELECT  *, max(CreatedAt) from DataAnalyzer as da group by da.Orgid order by da.CreatedAt desc limit {0}",max) : string.Format("SELECT  *, max(CreatedAt) from DataAnalyzer as da group by da.Orgid order by da.CreatedAt desc", max);
                    var list = conn.Query<DataAnalyzer>(query);
                    return list.ToList();
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public int FindBadgeDataAnalyzer(string path)
        {
            try
            {

                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Counts organisations (GROUP BY Orgid) having at least one row with Status 2
                    // whose Expiry is later than now as a file time. The status and time are
                    // formatted into the text; nothing is bound.
                    return conn.ExecuteScalar<int>(string.Format("SELECT Count(*) FROM (select Uid from DataAnalyzer where [Status] = {0} and [Expiry] > {1}  group by Orgid)"
                      , 2, DateTime.UtcNow.ToFileTime()));
                }
            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public int SetReadDataAnalyzer(string path, string org)
        {
            try
            {

                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Sets Status to 0 on every row of the organisation, whatever its current
                    // status, so none of them is counted by FindBadgeDataAnalyzer afterwards.
                    return conn.ExecuteScalar<int>(string.Format("UPDATE DataAnalyzer SET Status = {0} WHERE Orgid = ?"
                      , 0), org);
                }
            }
            catch (SQLiteException)
            {
                return -1;
            }
        }


        public int SetReadDataAnalyzerBadge(string path)
        {
            try
            {

                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Moves every Status 2 row to Status 1 in one statement, which brings
                    // FindBadgeDataAnalyzer's count to 0 without touching rows already at 0.
                    return conn.ExecuteScalar<int>(string.Format("UPDATE DataAnalyzer SET Status = {0} WHERE Status = {1}"
                      , 1, 2));
                }
            }
            catch (SQLiteException)
            {
                return -1;
            }
        }


        public string InsertorUpdate_BusinessModelList(IEnumerable<BusinessMailsUIModel> data, string path)
        {
            try
            {
                using (SQLiteConnection db = new SQLiteConnection(path, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create, true))
                {
                    // Upserts all UI model rows in one transaction, the same operation as
                    // InsertorUpdate_BusinessMailUI.
                    db.RunInTransaction(() =>
                    {
                        foreach (BusinessMailsUIModel item in data)
                        {
                            db.InsertOrReplace(item);
                        }
                    });
                    return "List of analyzer data inserted or updated";
                }

            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        public bool DeleteData_DataAnalyzer(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // DeleteAll's row count is discarded; true only says no SQLiteException
                    // occurred, so an empty table also returns true.
                    var delete = conn.DeleteAll<DataAnalyzer>();
                    return true;
                }

            }
            catch (SQLiteException)
            {
                return false;
            }
        }

        #endregion

        #region BUSINESS TABLE SQLITE

        public string CreateTable_BusinessFilteredSMS(string path)
        {

            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // BusinessFiltered is also created by CreateTable_BusinessFiltered, through a
                    // plain connection; calling both is harmless because CreateTable skips an
                    // existing table.
                    conn.CreateTable<BusinessFiltered>();
                    return "Business Filtered SMS Database created";
                }
            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        public string CreateTable_BusinessSMS(string path)
        {

            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Creates the BusinessSMS table.
                    conn.CreateTable<BusinessSMS>();
                    return "Business SMS Database created";
                }
            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        public int FindCount_BusinessSMS(string path)
        {
            try
            {

                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Counts BusinessSMS rows.
                    return conn.ExecuteScalar<int>("SELECT Count(*) FROM BusinessSMS", new object[] { });
                }

            }
            catch (SQLiteException)
            {
                return -1;
            }
        }



        public List<string> GetBusinessSMS_id(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // The Select runs in memory over the rows sqlite-net has read, collecting each
                    // row's _id.
                    var detail = conn.Table<BusinessSMS>().Select(x => x._id).ToList();
                    return detail;
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }


        public string InsertorUpdateList_Business_SMS(IEnumerable<BusinessSMS> data, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock db = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Batch upsert of BusinessSMS rows, all or nothing.
                    db.RunInTransaction(() =>
                    {
                        foreach (BusinessSMS item in data)
                        {
                            db.InsertOrReplace(item);
                        }
                    });
                    return "List of SMS data inserted or updated";
                }
            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        public string InsertorUpdateList_Business_SMS_Filtered(IEnumerable<BusinessFiltered> data, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock db = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Batch upsert of BusinessFiltered rows, all or nothing.
                    db.RunInTransaction(() =>
                    {
                        foreach (BusinessFiltered item in data)
                        {
                            db.InsertOrReplace(item);
                        }
                    });
                    return "List of SMS data inserted or updated";
                }
            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        public List<BusinessSMS> GetBusinessSMSbyAddress(string path, string address)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Case-insensitive substring match on Address, so "ab" also finds "xAByz".
                    var detail = conn.Table<BusinessSMS>().Where(x => x.Address.ToLower().Contains(address.ToLower())).ToList();
                    return detail;
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public List<string> GetBusinessMailUid(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Collects the Uuid of every BusinessMailsModel row; any exception yields
                    // null.
                    var detail = conn.Table<BusinessMailsModel>().Select(x => x.Uuid).ToList();
                    return detail;
                }
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        public string InsertorUpdateList_SpecialSMS_Count(IEnumerable<BusinessFilteredSMSCount> data, string path)
        {
            try
            {
                using (SQLiteConnection db = new SQLiteConnection(path, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create, true))
                {
                    // Batch upsert of count rows on a plain connection, all or nothing.
                    db.RunInTransaction(() =>
                    {
                        foreach (BusinessFilteredSMSCount item in data)
                        {
                            db.InsertOrReplace(item);
                        }
                    });
                    return "List of SMS data inserted or updated";
                }
            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        public List<SpecialFilterJSON> GetJsonData(string path)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(path, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create, true))
                {
                    // Reads the first BusinessFiltered row whose ItemType is "SMS" and takes its
                    // FilteredJson. If no such row exists, reading FilteredJson throws, and the
                    // catch-all turns that into null.
                    var datas = conn.Table<BusinessFiltered>().FirstOrDefault(x => x.ItemType == "SMS").FilteredJson;
                    // Newtonsoft deserializes the stored text into a list. A JSON value "null"
                    // gives a null list, and malformed JSON throws into the catch-all.
                    var detail = JsonConvert.DeserializeObject<List<SpecialFilterJSON>>(datas);
                    return detail;
                }
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        #endregion


        #region BUSINESS TABLE SQLITE

        public string InsertorUpdate_BusinessMailUI(IEnumerable<BusinessMailsUIModel> data, string path)
        {
            try
            {
                using (SQLiteConnection db = new SQLiteConnection(path, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create, true))
                {
                    // Upserts UI model rows in one transaction on a plain connection.
                    db.RunInTransaction(() =>
                    {
                        foreach (BusinessMailsUIModel item in data)
                        {
                            db.InsertOrReplace(item);
                        }
                    });
                    return "List of mail data inserted or updated";
                }
            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        public string CreateTable_BusinessMailsModel(string path)
        {

            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(path, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create, true))
                {
                    // Creates the BusinessMailsModel table through a plain connection.
                    conn.CreateTable<BusinessMailsModel>();
                    return "Business Mails Database created";
                }
            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        public string CreateTable_BusinessFiltered(string path)
        {

            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(path, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create, true))
                {
                    // Creates the BusinessFiltered table through a plain connection.
                    conn.CreateTable<BusinessFiltered>();
                    return "Business Message Database created";
                }
            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        public string CreateTable_BusinessMailFilteredModel(string path)
        {

            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(path, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create, true))
                {
                    // Creates the BusinessMailsFilteredModel table.
                    conn.CreateTable<BusinessMailsFilteredModel>();
                    return "Business Filtered Mails SMS Database created";
                }
            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        public string CreateTable_BusinessUITable(string path)
        {

            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(path, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create, true))
                {
                    // Creates the BusinessMailsUIModel table.
                    conn.CreateTable<BusinessMailsUIModel>();
                    return "Business Filtered Mails SMS Database created";
                }
            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        public string Createtable_SpecialSMSCount(string path)
        {

            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(path, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create, true))
                {
                    // Creates the BusinessFilteredSMSCount table.
                    conn.CreateTable<BusinessFilteredSMSCount>();
                    return "Business Filtered Mails SMS Database created";
                }
            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        public List<BusinessMessageSMS> GetDistinct_Keywords_SMS(string path, string keyword, string Type)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(path, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create, true))
                {


                    var cards = new List<BusinessSMSFiltersCard>();
                    // Picks the first BusinessFiltered row of the given ItemType and reads its
                    // JSON text. A missing row throws, and the catch-all returns null.
                    var datas = conn.Table<BusinessFiltered>().FirstOrDefault(x => x.ItemType == Type).FilteredJson;
                    var detail = JsonConvert.DeserializeObject<List<SpecialFilterJSON>>(datas);
                    // Takes the entry whose Categories equals keyword exactly and returns its
                    // DisplayingMessage. An unknown keyword leaves FirstOrDefault null, the member
                    // access throws, and null is returned.
                    var filtermodel = detail.FirstOrDefault(x => x.Categories == keyword).DisplayingMessage;
                    return filtermodel;
                }
            }
            catch (System.Exception)
            {
                return null;
            }
        }
        #endregion

        #region BusinessMessage

        public string InsertorUpdateList_BusinessMessage(IEnumerable<BusinessMessage> data, string path)
        {
            try
            {
                using (SQLiteConnection db = new SQLiteConnection(path, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create, true))
                {
                    // Batch upsert of BusinessMessage rows on a plain connection, all or nothing.
                    db.RunInTransaction(() =>
                    {
                        foreach (BusinessMessage item in data)
                        {
                            db.InsertOrReplace(item);
                        }
                    });
                    return "List of mail data inserted or updated";
                }
            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        public List<BusinessLabels> GetBusinessLabels(string path)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(path, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create, true))
                {
                    // Pairs each BusinessMail with its Business_Generic rows of the same OrgId. It
                    // keeps pairs whose GType is the KW_SMS text and whose TValue is non-empty,
                    // yielding one label per pair with the OrgId as Title and TValue as Address.
                    // An OrgId with several such rows gives several labels.
                    var list = conn.Table<BusinessMail>().Join(conn.Table<Business_Generic>(),
                            primary => primary.OrgId,
                            foreign => foreign.OrgId,
                            (primary, foreign) => new { Title = primary.OrgId, primary.Logo, Address = foreign.TValue, Type = foreign.GType })
                            .Where(x => x.Type == BConstants.GetBuzzGType(GType.KW_SMS) && !string.IsNullOrEmpty(x.Address))
                            .Select(x => new BusinessLabels{Title = x.Title, Logo = x.Logo,Address = x.Address}).ToList();                  
                    return list;
                }
            }
            catch (System.Exception )
            {
                return null;
            }
        }

        public string CreateTable_BusinessMessage(string path)
        {

            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(path, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create, true))
                {
                    // Creates the BusinessMessage table that the Personal and message queries
                    // read.
                    conn.CreateTable<BusinessMessage>();
                    return "Business Message Database created";
                }
            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }

        #endregion

        #region Business Table Crude

        public List<BusinessMailsUIModel> Get_BusinessMailUI(string path)
        {
            try
            {

                using (SQLiteConnection conn = new SQLiteConnection(path, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create, true))
                {
                    // Reads every UI model row.
                    return conn.Table<BusinessMailsUIModel>().ToList();
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }


        public int FindCount_BusinessMailUI(string path)
        {
            try
            {

                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Counts UI model rows.
                    return conn.ExecuteScalar<int>("SELECT Count(*) FROM BusinessMailsUIModel", new object[] { });
                }

            }
            catch (SQLiteException)
            {
                return -1;
            }
        }

        public bool DeleteData_BusinessMailUI(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Deletes the rows whose OrgID is not null; rows with a null OrgID stay. true
                    // only means no SQLiteException occurred.
                    var delete = conn.Table<BusinessMailsUIModel>().Delete(x => x.OrgID != null);
                    return true;
                }

            }
            catch (SQLiteException)
            {
                return false;
            }
        }


        public int GetSMSCount(string path, string filter)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // The SMS type text that a message's Type must equal.
                    var SMSCompare = BConstants.GetBuzzMsgType(BMSGType.SMS);
                    // Counts SMS-type messages for one OrgId. On SQLiteException the result is 0,
                    // the same value as for no messages.
                    var detail = conn.Table<BusinessMessage>().Count(x => x.OrgId == filter && x.Type == SMSCompare);
                    return detail;
                }
            }
            catch (SQLiteException)
            {
                return 0;
            }
        }

        public List<string> GetSMSContacts(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    var SMSCompare = BConstants.GetBuzzMsgType(BMSGType.SMS);
                    // Returns the Address of every SMS message, one entry per message, so an
                    // address repeats once for each of its messages.
                    var detail = conn.Table<BusinessMessage>().Where(x => x.Type == SMSCompare).Select(x => x.Address).ToList();
                    return detail;
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public BusinessMailsUIModel GetSingle_BusinessMailsUIModel(string path, string org)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Finds the UI model row whose OrgID equals org, or null.
                    return conn.Table<BusinessMailsUIModel>().FirstOrDefault(x => x.OrgID == org);
                }
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        public List<BusinessMessage> GetList_BusinessMessage(string path, string org, BMSGType mtype)
        {
            try
            {
                // Type text and substr start for ordering, as in the Personal queries.
                var type = BConstants.GetBuzzMsgType(mtype);
                var count = type.Length + 2;
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // A null org lists every message of the type. Otherwise it filters by org.
                    if (org != null)
                    {
                        // For CONTACT messages, org is matched against Address, because those rows
                        // are keyed by address instead of OrgId.
                        if (mtype != BMSGType.CONTACT)
                        {
                            return conn.Query<BusinessMessage>(string.Format("select * from BusinessMessage where OrgId = ? and  Type = '{0}' order by substr(Uid,{1}) * 1 DESC", type, count), org).ToList();
                        }
                        else
                        {
                            return conn.Query<BusinessMessage>(string.Format("select * from BusinessMessage where Address = ? and  Type = '{0}'  order by substr(Uid,{1}) * 1 DESC", type, count), org).ToList();
                        }
                    }
                    // No org filter: every message of the type, newest numeric Uid suffix first.
                    return conn.Query<BusinessMessage>(string.Format("select * from BusinessMessage where  Type = '{0}'  order by substr(Uid,{1}) * 1 DESC", type, count)).ToList();
                }
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        public int InsertUpdate_BusinessMailsUIModel(string path, BusinessMailsUIModel item)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Returns the row count from InsertOrReplace, or -1 on any exception.
                    return conn.InsertOrReplace(item);
                }
            }
            catch (System.Exception)
            {
                return -1;
            }
        }


        public int insertorupdateSpecialJson(string path, string OrgID, string FilterType, string stringtochange)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // The new list comes from splitting on commas with no trimming: "a, b" gives
                    // "a" and " b".
                    var radio = stringtochange.Split(',').ToList();
                    var org = new Business_Generic();
                    // A missing OrgId leaves org null; reading GSType then throws, and -1 is
                    // returned.
                    org = conn.Table<Business_Generic>().FirstOrDefault(x => x.OrgId == OrgID);
                    var jobj = new SpecialFilterJSON();
                    // GSType is parsed as one SpecialFilterJSON, so the column must hold a JSON
                    // object; malformed text throws into the catch.
                    jobj = Newtonsoft.Json.JsonConvert.DeserializeObject<SpecialFilterJSON>(org.GSType);
                    // FilterType picks which list is replaced: "Primary", "Secondary", "Third" or
                    // "Excluding", matched case-sensitively. Any other value changes no list, but
                    // the object is still re-serialized and written back.
                    if (FilterType == "Primary")
                    {
                        jobj.PrimaryFilter = radio;
                    }
                    else if (FilterType == "Secondary")
                    {
                        jobj.SecondaryFilters = radio;
                    }
                    else if (FilterType == "Third")
                    {
                        jobj.ThirdFilters = radio;
                    }
                    else if (FilterType == "Excluding")
                    {
                        jobj.ExcludingFilter = radio;
                    }
                    // Serializing the whole object back means the stored JSON is rewritten in
                    // Newtonsoft's own formatting, not patched in place.
                    org.GSType = Newtonsoft.Json.JsonConvert.SerializeObject(jobj);
                    // Update writes the row by primary key and returns the rows changed, 1 on
                    // success.
                    var res = conn.Update(org);
                    return res;
                }
            }
            catch (System.Exception)
            {
                return -1;
            }
        }



        public List<SpecialFilterJSON> getspecialfilterjsonfrmgeneric(string path, string type)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Rows are filtered by GType in SQL; each GSType is then deserialized in
                    // memory. One malformed row makes the whole call return null.
                    var org = conn.Table<Business_Generic>().Where(x=> x.GType == type).Select(x=> Newtonsoft.Json.JsonConvert.DeserializeObject<SpecialFilterJSON>(x.GSType)).ToList();
                    return org;
                }
            }
            catch (System.Exception)
            {
                return null;
            }
        }


        public List<BusinessMessageSMS> GetList_BusinessMessageContacts(string path, BMSGType mtype)
        {
            try
            {
                var type = BConstants.GetBuzzMsgType(mtype);
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Builds one display item per message of the type. Each item has a single
                    // "SMS:-" key/value pair holding the description and uses Title, or the
                    // Address when Title is empty.
                    return conn.Table<BusinessMessage>().Where(x => x.Type == type).Select(x => new BusinessMessageSMS { Date = x.Date, Messagedisplay = new List<BusinessMessageDisplay> { new BusinessMessageDisplay { Key = "SMS:-", Value = x.Description } }, _id = x.Uid, Logo = "", Title = !string.IsNullOrEmpty(x.Title) ? x.Title : x.Address, SMSbody = x.Description }).ToList();
                }
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        #endregion

        #region SPECIAL FILTER CARD

        //Special Filter Card table sqlite
        public string CreateTable_SpecialFilterCard(string path)
        {

            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Creates the SpecialFilterCards table that all card queries read.
                    conn.CreateTable<SpecialFilterCards>();
                    return "SpecialFilter Card Database created";
                }
            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }


        public string insertorupdateSpecialFilterCards(IEnumerable<SpecialFilterCards> data, string path)
        {
            try
            {
                using (SQLiteConnectionWithLock db = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Batch upsert of cards, all or nothing. Cards sharing a key replace the
                    // stored ones.
                    db.RunInTransaction(() =>
                    {
                        foreach (SpecialFilterCards item in data)
                        {
                            db.InsertOrReplace(item);
                        }
                    });
                    return "List of SMS data inserted or updated";
                }
            }
            catch (SQLiteException ex)
            {
                return ex.Message;
            }
        }


        public List<string> GetSMSIDList(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Returns every card's RefId, in storage order and including repeats.
                    var detail = conn.Table<SpecialFilterCards>().Select(x => x.RefId).ToList();
                    return detail;
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }


        public List<SpecialFilterCards> GetSpecificCategory(string path, string category)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // The category argument is compared with Org, not Type.
                    var detail = conn.Table<SpecialFilterCards>().Where(x => x.Org == category).ToList();
                    return detail;
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public List<SpecialFilterCards> GetLatestSpecialFilterCard(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Distinct by Type keeps the first card read for each Type, in storage order.
                    // The survivors are then sorted in ascending order of RefId, parsed as an int.
                    // A RefId that int.Parse rejects throws FormatException, which only a
                    // SQLiteException catch does not handle.
                    var detail = conn.Table<SpecialFilterCards>().DistinctBy(x => x.Type).OrderBy(x => int.Parse(x.RefId)).ToList();
                    return detail;
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public void Delete_SpecialFilterCards(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Empties the card table; failures are swallowed, so callers cannot tell
                    // whether anything was removed.
                    conn.DeleteAll<SpecialFilterCards>();
                }

            }
            catch (SQLiteException)
            {
            }
        }

        public Dictionary<string, GroupFilterCards> Group_SpecialFilterCards(string path)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Pairs cards with the BusinessMail whose OrgId equals the card Type and
                    // groups them by that business's Title. Each group's cover comes from its
                    // first member, with an empty Cover giving SpecialCardCover.None. The
                    // dictionary is keyed by Title, which is unique because GroupBy already merged
                    // equal titles.
                    var list = conn.Table<BusinessMail>().Join(conn.Table<SpecialFilterCards>(),
                            primary => primary.OrgId,
                            foreign => foreign.Type,
                            (primary, foreign) => new GSpecialFilterCards { Title = primary.Title, Type = !string.IsNullOrEmpty(primary.Cover) ? BConstants.ParseSpecialCardCover(primary.Cover) : SpecialCardCover.None, Card = foreign })
                            .GroupBy(x => x.Title).Select(x => new GroupFilterCards { FilterCards = x.Select(c => c.Card).ToList(), Title = x.Key, Type = x.FirstOrDefault().Type }).ToDictionary(x => x.Title, x => new GroupFilterCards { Title = x.Title, Type = x.Type, FilterCards = x.FilterCards });
                    return list;
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }


        public List<SpecialFilterCards> GetSpecialFilterSpecificType(string path, string Type)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Lists every card of one Type, newest Uid first.
                    var detail = conn.Table<SpecialFilterCards>().Where(x => x.Type == Type).OrderByDescending(x => x.Uid).ToList();
                    return detail;
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        public List<SpecialFilterCards> GetAllAccountDetails(string path, string Type)
        {
            try
            {
                using (SQLiteConnectionWithLock conn = new SQLiteConnectionWithLock(GetConnectionString(path), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create))
                {
                    // Distinct by Key keeps the first card read for each Key within the Type, in
                    // storage order, not necessarily the newest. The kept cards are then sorted by
                    // Uid, newest first.
                    var detail = conn.Table<SpecialFilterCards>().Where(x => x.Type == Type).DistinctBy(x => x.Key).OrderByDescending(x => x.Uid).ToList();
                    return detail;
                }
            }
            catch (SQLiteException)
            {
                return null;
            }
        }

        #endregion
    }
}
