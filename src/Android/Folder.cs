/*
 * Builds the storage paths the Android app uses under a "Wondermail" folder on external storage,
 * and creates and upgrades the SQLite databases kept there. GetExternal gives the root and
 * GetExternal(Folders) a named subfolder; the DataBasePath and CreateContactFile methods build
 * file paths on top of those, so a failure at the root returns null all the way up. Init_DB_Common
 * sets up the shared accounts database and Init_DB_UserSpecific one database per email address.
 * Both follow the same order: create the folder, create an empty file, make sure a DatabaseManager
 * version record exists, run the upgrade, then create the tables. The upgrade result is kept in
 * the static OldVersion_Common or OldVersion_UserSpecific for later callers, and is null whenever
 * setup fails. Each method catches its own exceptions and reports them through
 * Utility.UpdateHockey.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Android.Content;
using Android.Content.Res;
using Android.Database;
using Android.Database.Sqlite;
using Android.OS;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Shared.Sydero.Android.Utilities;
using SQLite;

namespace Shared.Sydero.Android
{
    public class Folder
    {
        /// <summary>
        /// Resolves to "Wondermail.db". DataBasePath_Accounts_User places this file in the
        /// databases subfolder.
        /// </summary>
        public static readonly string Database_Name_Accounts = $"{"Wondermail"}.db";

        /// <summary>
        /// Each enum name is used as is for the subfolder name, so Folders.inline maps to
        /// ".../Wondermail/inline".
        /// </summary>
        public enum Folders { databases, downloaded, inline, contacts, shared }

        /// <summary>
        /// Holds the string returned by DbOperations_Common.Update_Database in Init_DB_Common, or
        /// null when that setup failed. InternalDBOperations resets it to null after acting on a
        /// version other than "19".
        /// </summary>
        public static string OldVersion_Common { get; set; }

        /// <summary>
        /// Holds the string returned by DbOperations_UserSpecific.Update_Database in
        /// Init_DB_UserSpecific, or null when that setup failed.
        /// </summary>
        public static string OldVersion_UserSpecific { get; set; }

        public static readonly string Folder_Inline_File = $"file://{GetExternal()}/inline/";

        /// <summary>
        /// Creates the parent folder of the given path, not the path itself: for
        /// ".../databases/a.db" it creates ".../databases". Callers therefore pass a file path, and
        /// a folder that already exists is left as it is.
        /// </summary>
        public static void CreateDirectory(string mediaStorageDir)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(mediaStorageDir));
            }
            catch (Exception e)
            {
                Utility.UpdateHockey("AndroidDBError", new Dictionary<string, string> {
                                   { "User" , Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" },
                                   { "Error" , e.Message },
                                   { "Method" , "CreateDirectory" }
                }, true);
            }
        }

        public static void CreateBlankFileIfNotExist(string mediaStorageDir)
        {
            try
            {
                if (!File.Exists(mediaStorageDir))
                {
                    // File.Create returns an open FileStream. Disposing it at once releases the
                    // handle, so SQLite can open the empty file afterwards.
                    File.Create(mediaStorageDir).Dispose();
                }
            }
            catch (Exception e)
            {
                Utility.UpdateHockey("AndroidDBError", new Dictionary<string, string> {
                                   { "User" , Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" },
                                   { "Error" , e.Message },
                                   { "Method" , "CreateBlankFile" }
                }, true);
            }
        }

        /// <summary>
        /// Returns "&lt;external storage&gt;/Wondermail" without creating the folder, or null if
        /// reading the storage directory throws.
        /// </summary>
        public static string GetExternal()
        {
            try
            {
                var filesDir = Path.Combine(global::Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, "Wondermail");
                return filesDir;
            }
            catch (Exception e)
            {
                Utility.UpdateHockey("AndroidDBError", new Dictionary<string, string> {
                                   { "User" , Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" },
                                   { "Error" , e.Message },
                                   { "Method" , "GetExternal" }
                }, true);
                return null;
            }
        }

        /// <summary>
        /// If the root path comes back null, Path.Combine throws and this method also returns null,
        /// so one root failure is reported at both levels.
        /// </summary>
        public static string GetExternal(Folders folders)
        {
            try
            {
                var filesDir = Path.Combine(GetExternal(), folders.ToString());
                return filesDir;
            }
            catch (Exception e)
            {
                Utility.UpdateHockey("AndroidDBError", new Dictionary<string, string> {
                                   { "User" , Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" },
                                   { "Error" , e.Message },
                                   { "Method" , "GetExternalFolders" }
                }, true);
                return null;
            }
        }

        public static string DataBasePath_Current_User(string dbname)
        {
            try
            {
                var DataBasePath_Current_User = Path.Combine(GetExternal(Folders.databases), $"{dbname}.db");
                return DataBasePath_Current_User;
            }
            catch (Exception e)
            {
                Utility.UpdateHockey("AndroidDBError", new Dictionary<string, string> {
                                   { "User" , Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" },
                                   { "Error" , e.Message },
                                   { "Method" , "DataBasePath_Current_User" },
                                   { "Dbname" , dbname }
                }, true);
                return null;
            }
        }

        public static string DataBasePath_Accounts_User()
        {
            try
            {
                var DataBasePath_Accounts_User = Path.Combine(GetExternal(Folders.databases), Database_Name_Accounts);
                return DataBasePath_Accounts_User;
            }
            catch (Exception e)
            {
                Utility.UpdateHockey("AndroidDBError", new Dictionary<string, string> {
                                   { "User" , Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" },
                                   { "Error" , e.Message },
                                   { "Method" , "DataBasePath_Accounts_User" }
                }, true);
                return null;
            }
        }

        public static string CreateContactFile(string filename)
        {
            try
            {
                string filesDir = GetExternal(Folders.contacts);
                // Passing the full file path makes CreateDirectory create its parent, which is the
                // contacts folder itself.
                CreateDirectory(Path.Combine(filesDir, filename));

                // Only a path is returned; no file is created here. The match is case-sensitive:
                // "card.vcf" is kept, "card." becomes "card.vcf", and any other name, such as
                // "card" or "card.txt", gets ".vcf" appended.
                if (filename.EndsWith(".vcf"))
                {
                    string result = Path.Combine(filesDir, string.Format("{0}", filename));
                    return result;
                }
                else if (filename.EndsWith(".") && !filename.EndsWith(".vcf"))
                {
                    string result = Path.Combine(filesDir, string.Format("{0}vcf", filename));
                    return result;
                }
                else
                {
                    string result = Path.Combine(filesDir, string.Format("{0}.vcf", filename));
                    return result;
                }
            }
            catch (Exception e)
            {
                Utility.UpdateHockey("AndroidDBError", new Dictionary<string, string> {
                                   { "User" , Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" },
                                   { "Error" , e.Message },
                                   { "Method" , "CreateContactFile" }
                }, true);
                return null;
            }
        }

        public static void Init_DB_Common(global::Android.Content.Context context)
        {
            try
            {
                MailSqlite sqlite = new MailSqlite();

                // Create database
                var path = DataBasePath_Accounts_User();
                // A null or empty path means the storage root could not be resolved. The else
                // branch then reports it and clears OldVersion_Common without touching any
                // database.
                if (!string.IsNullOrEmpty(path))
                {
                    // The folder and the empty file must exist before any MailSqlite call opens
                    // the path.
                    CreateDirectory(path);

                    CreateBlankFileIfNotExist(path);

                    // The DatabaseManager table has to exist first, because the version record
                    // below is read from it before the upgrade runs.
                    var createdb_manager = sqlite.CreateTable_DatabaseManger(path);

                    var DatabaseCount = sqlite.FindCount_DatabaseManager(path);
                    var dbname = System.IO.Path.GetFileName(path);

                    // A fresh database has no version record, so one is seeded with the file name,
                    // the path and version "19". An existing database keeps its stored version.
                    if (DatabaseCount < 1)
                    {
                        sqlite.InsertUpdateSingle_DatabaseManager(new DatabaseManager() { Database_Name = dbname, Database_Path = path, Database_Version = "19" }, path);
                    }

                    // The record is looked up by file name, "Wondermail.db" here, which matches
                    // the Database_Name written above.
                    DatabaseManager Database = sqlite.GetSingle_DatabaseManager(dbname, path);
                    DbOperations_Common DBUpdation = new DbOperations_Common(new HockeyIHelper(), sqlite);

                    // The upgrade step runs against the database before any of the table creation
                    // calls below. Its returned string is stored for later callers.
                    OldVersion_Common = DBUpdation.Update_Database(Database, path);

                    // Table creation results are not checked. These calls run on every call of
                    // Init_DB_Common, for new and existing databases alike.
                    var createtable_login = sqlite.CreateTable_UserLogin(path);
                    var createtable_traceevents = sqlite.CreateTable_TraceEvent(path);
                    var createtable_contact = sqlite.CreateTable_Contact(path);

                    var createtable_rss = sqlite.CreateTable_RssItem(path);
                    var createtable_bmail = sqlite.CreateTable_BusinessMail(path);

                    var createtable_bgeneric = sqlite.CreateTable_Business_Generic(path);

                    var createtable_links = sqlite.CreateTable_Links(path);
                    var createtable_hlinks = sqlite.CreateTable_HLinks(path);

                    var createtable_DataAssets = sqlite.CreateTable_DataAnalyzer(path);

                    var createtable_bsmsfiltered = sqlite.CreateTable_BusinessFilteredSMS(path);
                    var createtable_bmessage = sqlite.CreateTable_BusinessMessage(path);
                    var createtable_bsms = sqlite.CreateTable_BusinessSMS(path);
                    var createtable_bsms_filter = sqlite.CreateTable_BusinessFilteredSMS(path);

                    var createtable_bmails_model = sqlite.CreateTable_BusinessMailsModel(path);
                    var createtable_bmails_filter = sqlite.CreateTable_BusinessFiltered(path);
                    var createtable_business_mail_view = sqlite.CreateTable_BusinessMailFilteredModel(path);

                    var createtable_business_ui = sqlite.CreateTable_BusinessUITable(path);
                    
                    var createtable_SpecialSMSCount = sqlite.Createtable_SpecialSMSCount(path);
                    var createtable_SpecialFilterCard = sqlite.CreateTable_SpecialFilterCard(path);
                    
                }
                else
                {
                    Utility.UpdateHockey("AndroidDBError", new Dictionary<string, string> {
                                   { "User" , Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" },
                                   { "Error" , "Null Path" },
                                   { "Method" , "Init_DataBasePath_Accounts_User" },
                                   { "Path" , path }
                }, true);
                    OldVersion_Common = null;
                }
            }
            catch (Exception e)
            {
                Utility.UpdateHockey("AndroidDBError", new Dictionary<string, string> {
                                   { "User" , Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" },
                                   { "Error" , e.Message },
                                   { "Method" , "Init_DataBasePath_Accounts_User" }
                }, true);
                // Any exception during setup leaves OldVersion_Common null, the same state as the
                // missing-path branch.
                OldVersion_Common = null;
            }
        }

        /// <summary>
        /// Creating/Intialixzing the DataBase files.
        /// DataBasePath_Current_User. Primary DataBase containing all the emails of the particular user.
        /// </summary>
        public static void Init_DB_UserSpecific(string email)
        {
            try
            {
                MailSqlite sqlite = new MailSqlite();

                // Create database
                var path = DataBasePath_Current_User(email);
                if (!string.IsNullOrEmpty(path))
                {
                    CreateDirectory(path);

                    CreateBlankFileIfNotExist(path);

                    var createdb_manager = sqlite.CreateTable_DatabaseManger(path);

                    var DatabaseCount = sqlite.FindCount_DatabaseManager(path);
                    var dbname = System.IO.Path.GetFileName(path);

                    if (DatabaseCount < 1)
                    {
                        sqlite.InsertUpdateSingle_DatabaseManager(new DatabaseManager() { Database_Name = dbname, Database_Path = path, Database_Version = "19" }, path);
                    }

                    DatabaseManager Database = sqlite.GetSingle_DatabaseManager(dbname, path);
                    DbOperations_UserSpecific DBUpdation = new DbOperations_UserSpecific(new HockeyIHelper(), sqlite);

                    // Uses the user-specific updater, and its result goes to
                    // OldVersion_UserSpecific, kept apart from the common one.
                    OldVersion_UserSpecific = DBUpdation.Update_Database(Database, path);

                    // The mail-related tables live only in the per-user file, while TraceEvent is
                    // created in both databases.
                    var createtable_emails = sqlite.CreateTable_Mail(path);
                    var createtable_offlines = sqlite.CreateTable_OfflineSend(path);
                    var createtable_attachment = sqlite.CreateTable_Attachment(path);
                    var createtable_deleteoffline = sqlite.CreateTable_OfflineDelete(path);

                    var createtable_traceevents = sqlite.CreateTable_TraceEvent(path);
                    var createtable_uidlookup = sqlite.CreateTable_UidLookUp(path);
                }
                else
                {
                    // Reports here use the email argument as the user, or "Null" when it is empty.
                    Utility.UpdateHockey("AndroidDBError", new Dictionary<string, string> {
                                   { "User" , !string.IsNullOrEmpty(email) ? email : "Null" },
                                   { "Error" , "Null Path" },
                                   { "Method" , "Init_DataBasePath_Current_User" },
                                   { "Path" , path }
                }, true);
                    OldVersion_UserSpecific = null;
                }
            }
            catch (Exception e)
            {
                Utility.UpdateHockey("AndroidDBError", new Dictionary<string, string> {
                                   { "User" , !string.IsNullOrEmpty(email) ? email : "Null" },
                                   { "Error" , e.Message },
                                   { "Method" , "Init_DataBasePath_Current_User" }
                }, true);
                OldVersion_UserSpecific = null;
            }
        }
    }
}
