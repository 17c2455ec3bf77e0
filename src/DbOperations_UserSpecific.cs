using System;
using System.Collections.Generic;
using System.IO;
using SQLite;

namespace Shared.Sydero
{
    public class DbOperations_UserSpecific : DBConstants, ICommonDb
    {
        private MailSqlite sqlite;
        public DbOperations_UserSpecific(IHockeyHelper hockeyHelper, MailSqlite sqlite)
        {
            this.hockeyHelper = hockeyHelper;
            this.sqlite = sqlite;
        }

        public string Update_Database(DatabaseManager manager, string path)
        {
            try
            {
                var version = manager.Database_Version;
                switch (version)
                {
                    case "0":
                        Delete_Table_From_Database(path, "EzmailUser");
                        sqlite.InsertUpdateSingle_DatabaseManager(ChangeVersion_DatabaseManager("1", manager), path);
                        break;
                    case "1":
                        sqlite.DeleteData_Mail(path);
                        sqlite.DeleteData_Attachment(path);
                        sqlite.InsertUpdateSingle_DatabaseManager(ChangeVersion_DatabaseManager("2", manager), path);
                        break;
                    case "2":
                        Delete_Table_From_Database(path, "Contact");
                        sqlite.InsertUpdateSingle_DatabaseManager(ChangeVersion_DatabaseManager("3", manager), path);
                        break;
                    case "3":
                    case "4":
                        //Clear whole database and delete file
                        if (File.Exists(path))
                        {
                            File.Delete(path);
                        }
                        sqlite.InsertUpdateSingle_DatabaseManager(ChangeVersion_DatabaseManager("5", manager), path);
                        break;
                    case "5":
                        Delete_Table_From_Database(path, "OfflineSend");
                        Delete_Table_From_Database(path, "RegisterUser");
                        sqlite.InsertUpdateSingle_DatabaseManager(ChangeVersion_DatabaseManager("6", manager), path);
                        break;
                    case "6":
                        Delete_Table_From_Database(path, "OfflineSend");
                        sqlite.InsertUpdateSingle_DatabaseManager(ChangeVersion_DatabaseManager("7", manager), path);
                        break;
                    case "7":
                        Delete_Table_From_Database(path, "OfflineSend");
                        sqlite.InsertUpdateSingle_DatabaseManager(ChangeVersion_DatabaseManager("8", manager), path);
                        break;
                    case "8":
                        Delete_Table_From_Database(path, "OfflineSend");
                        sqlite.InsertUpdateSingle_DatabaseManager(ChangeVersion_DatabaseManager("9", manager), path);
                        break;
                    case "9":
                        Delete_Table_From_Database(path, "BusinessMail");
                        Delete_Table_From_Database(path, "Business_Generic");
                        Delete_Table_From_Database(path, "RssItem");
                        sqlite.InsertUpdateSingle_DatabaseManager(ChangeVersion_DatabaseManager(DatabaseVersion_10, manager), path);
                        break;
                    case DatabaseVersion_10:
                        Delete_Table_From_Database(path, "OfflineSend");
                        sqlite.InsertUpdateSingle_DatabaseManager(ChangeVersion_DatabaseManager(DatabaseVersion_11, manager), path);
                        break;
                    case DatabaseVersion_11:
                        Delete_Table_From_Database(path, "Links");
                        Delete_Table_From_Database(path, "RssItem");
                        Delete_Table_From_Database(path, "BusinessMail");
                        Delete_Table_From_Database(path, "Business_Generic");
                        Delete_Table_From_Database(path, "OfflineSend");
                        sqlite.InsertUpdateSingle_DatabaseManager(ChangeVersion_DatabaseManager(DatabaseVersion_Default, manager), path);
                        break;
                    case DatabaseVersion_12:
                        Delete_Table_From_Database(path, "Links");
                        Delete_Table_From_Database(path, "RssItem");
                        Delete_Table_From_Database(path, "BusinessMail");
                        Delete_Table_From_Database(path, "Business_Generic");
                        Delete_Table_From_Database(path, "OfflineSend");
                        sqlite.InsertUpdateSingle_DatabaseManager(ChangeVersion_DatabaseManager(DatabaseVersion_Default, manager), path);
                        break;
                    case DatabaseVersion_13:
                        Delete_Table_From_Database(path, "OfflineSend");
                        sqlite.InsertUpdateSingle_DatabaseManager(ChangeVersion_DatabaseManager(DatabaseVersion_Default, manager), path);
                        break;
                    case DatabaseVersion_14:
                        Delete_Table_From_Database(path, "OfflineSend");
                        sqlite.InsertUpdateSingle_DatabaseManager(ChangeVersion_DatabaseManager(DatabaseVersion_Default, manager), path);
                        break;
                    case DatabaseVersion_15:
                        Delete_Table_From_Database(path, "OfflineSend");
                        sqlite.InsertUpdateSingle_DatabaseManager(ChangeVersion_DatabaseManager(DatabaseVersion_Default, manager), path);
                        break;
                    case DatabaseVersion_16:
                    case DatabaseVersion_17:
                    case DatabaseVersion_18:
                        sqlite.InsertUpdateSingle_DatabaseManager(ChangeVersion_DatabaseManager(DatabaseVersion_Default, manager), path);
                        break;
                }
                return version;
            }
            catch (Exception ex)
            {
                hockeyHelper.TrackEvent("AndroidDBError", new Dictionary<string, string> { { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }, { "Error", ex.Message }, { "Method", "Update_Database_CurrentUser" }, { "Path", path } });
                return null;
            }
        }
    }
}
