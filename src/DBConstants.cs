/*
 * Keeps a stored database-version record moving toward version "19", one step per call to
 * Update_Database. That method reads the manager's version and, depending on it, may drop tables,
 * clear links or delete the whole file. It then writes a copy of the manager carrying the next
 * version through the injected MailSqlite. ChangeVersion_DatabaseManager builds that copy.
 * Delete_Table_From_Database opens its own connection for each drop. Failures are reported through
 * hockeyHelper and turned into null or negative return codes rather than thrown.
 */
namespace Shared.Sydero {
	using global::System;
	using global::System.Collections.Generic;
	using global::System.IO;
	using global::System.Reflection;
	using Newtonsoft.Json;
	using SQLite;

	/// <summary>
	/// Base class that supplies the version strings and the two helpers DbOperations_Common relies
	/// on.
	/// </summary>
	public class DBConstants {
		/// <summary>
		/// The target version; versions 10 to 18 jump straight here, and the switch compares
		/// strings exactly, so a stored "019" would match no case.
		/// </summary>
		public const string DatabaseVersion_Default = "19";
		public const string DatabaseVersion_0 = "0";
		public const string DatabaseVersion_1 = "1";
		public const string DatabaseVersion_2 = "2";
		public const string DatabaseVersion_3 = "3";
		public const string DatabaseVersion_4 = "4";
		public const string DatabaseVersion_5 = "5";
		public const string DatabaseVersion_6 = "6";
		public const string DatabaseVersion_7 = "7";
		public const string DatabaseVersion_8 = "8";
		public const string DatabaseVersion_9 = "9";
		public const string DatabaseVersion_10 = "10";
		public const string DatabaseVersion_11 = "11";
		public const string DatabaseVersion_12 = "12";
		public const string DatabaseVersion_13 = "13";
		public const string DatabaseVersion_14 = "14";
		public const string DatabaseVersion_15 = "15";
		public const string DatabaseVersion_16 = "16";
		public const string DatabaseVersion_17 = "17";
		public const string DatabaseVersion_18 = "18";

		/// <summary>
		/// Assigned by the DbOperations_Common constructor and used only in the catch blocks to
		/// report errors.
		/// </summary>
		public IHockeyHelper hockeyHelper;

		/// <summary>
		/// Returns a new manager with the same name and path but the given version, leaving the
		/// passed-in manager unchanged; returns null for an empty version or a null manager.
		/// </summary>
		public DatabaseManager ChangeVersion_DatabaseManager(string version, DatabaseManager manager) {
			try {
				if (!string.IsNullOrEmpty(version) && manager != null) {
					var m = new DatabaseManager {
						Database_Name = manager.Database_Name,
						Database_Path = manager.Database_Path,
						Database_Version = version
					};
					return m;
				}

				return null;
			} catch (Exception e) {
				hockeyHelper.TrackEvent("AndroidDBError", new Dictionary<string, string> {
					{"User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null"},
					{"Error", e.Message},
					{"Method", MethodBase.GetCurrentMethod().Name},
					{"Version", version}
				});
				return null;
			}
		}

		/// <summary>
		/// Returns whatever ExecuteScalar yields for the drop, -1 on an SQLite error, -2 when path
		/// or table is empty, and -3 after reporting any other exception.
		/// </summary>
		public int Delete_Table_From_Database(string path, string table) {
			try {
				if (!string.IsNullOrEmpty(path) && !string.IsNullOrEmpty(table)) {
					// Doubling embedded quotes keeps the name a single quoted identifier, so a
					// table named a"b becomes "a""b"; "if exists" makes dropping an absent table a
					// no-op rather than an error.
					var query = string.Format("drop table if exists \"{0}\"", table.Replace("\"", "\"\""));

					try {
						// The Create flag makes SQLite create the file at path if it does not
						// exist, so this never fails merely because the file is missing.
						using (var c = new SQLiteConnectionWithLock(new SQLiteConnectionString(path, true), SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.FullMutex)) {
							int i = c.ExecuteScalar<int>(query);
							return i;
						}
					} catch (SQLiteException) {
						return -1;
					}
				}

				return -2;
			} catch (Exception e) {
				hockeyHelper.TrackEvent("AndroidDBError", new Dictionary<string, string> {
					{"User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null"},
					{"Error", e.Message},
					{"Method", MethodBase.GetCurrentMethod().Name},
					{"Path", path}
				});
				return -3;
			}
		}
	}

	/// <summary>
	/// Applies the version steps using the shared helpers and the injected MailSqlite store.
	/// </summary>
	public class DbOperations_Common : DBConstants, ICommonDb {
		private readonly MailSqlite sqlite;

		public DbOperations_Common(IHockeyHelper hockeyHelper, MailSqlite sqlite) {
			this.hockeyHelper = hockeyHelper;
			this.sqlite = sqlite;
		}

		/// <summary>
		/// Returns the version the manager had before this call, not the new one, or null if
		/// anything threw (including a null manager). A caller must call again with the updated
		/// record to advance further.
		/// </summary>
		public string Update_Database(DatabaseManager manager, string path) {
			try {
				var version = manager.Database_Version;

				// Each case writes only the next version, so going from 0 to 19 takes twelve
				// calls: 0, 1, 2, 3 or 4, 5 through 9, then one jump from 10.
				switch (version) {
					case DatabaseVersion_0:
						sqlite.InsertUpdateSingle_DatabaseManager(ChangeVersion_DatabaseManager(DatabaseVersion_1, manager), path);
						break;

					case DatabaseVersion_1:
						sqlite.InsertUpdateSingle_DatabaseManager(ChangeVersion_DatabaseManager(DatabaseVersion_2, manager), path);
						break;

					case DatabaseVersion_2:
						sqlite.InsertUpdateSingle_DatabaseManager(ChangeVersion_DatabaseManager(DatabaseVersion_3, manager), path);
						break;

					// Versions 3 and 4 remove the entire database file before the version-5 record
					// is written to the same path.
					case DatabaseVersion_3:
					case DatabaseVersion_4:
						if (File.Exists(path)) File.Delete(path);
						sqlite.InsertUpdateSingle_DatabaseManager(ChangeVersion_DatabaseManager(DatabaseVersion_5, manager), path);
						break;

					case DatabaseVersion_5:
						sqlite.InsertUpdateSingle_DatabaseManager(ChangeVersion_DatabaseManager(DatabaseVersion_6, manager), path);
						break;

					case DatabaseVersion_6:
						sqlite.InsertUpdateSingle_DatabaseManager(ChangeVersion_DatabaseManager(DatabaseVersion_7, manager), path);
						break;

					case DatabaseVersion_7:
						sqlite.InsertUpdateSingle_DatabaseManager(ChangeVersion_DatabaseManager(DatabaseVersion_8, manager), path);
						break;

					case DatabaseVersion_8:
						sqlite.InsertUpdateSingle_DatabaseManager(ChangeVersion_DatabaseManager(DatabaseVersion_9, manager), path);
						break;

					case DatabaseVersion_9:
						sqlite.InsertUpdateSingle_DatabaseManager(ChangeVersion_DatabaseManager(DatabaseVersion_10, manager), path);
						break;

					// Versions 10 through 15 clear the links data and drop four tables before
					// jumping to the default version. The drop results are ignored, so a failed
					// drop still lets the version be written.
					case DatabaseVersion_10:
						sqlite.DeleteData_Links(path);
						Delete_Table_From_Database(path, "BusinessMail");
						Delete_Table_From_Database(path, "Business_Generic");
						Delete_Table_From_Database(path, "SpecialFilterCards");
						Delete_Table_From_Database(path, "OfflineSend");
						sqlite.InsertUpdateSingle_DatabaseManager(ChangeVersion_DatabaseManager(DatabaseVersion_Default, manager), path);
						break;

					case DatabaseVersion_11:
						sqlite.DeleteData_Links(path);
						Delete_Table_From_Database(path, "BusinessMail");
						Delete_Table_From_Database(path, "Business_Generic");
						Delete_Table_From_Database(path, "SpecialFilterCards");
						Delete_Table_From_Database(path, "OfflineSend");
						sqlite.InsertUpdateSingle_DatabaseManager(ChangeVersion_DatabaseManager(DatabaseVersion_Default, manager), path);
						break;

					case DatabaseVersion_12:
						sqlite.DeleteData_Links(path);
						Delete_Table_From_Database(path, "BusinessMail");
						Delete_Table_From_Database(path, "Business_Generic");
						Delete_Table_From_Database(path, "SpecialFilterCards");
						Delete_Table_From_Database(path, "OfflineSend");
						sqlite.InsertUpdateSingle_DatabaseManager(ChangeVersion_DatabaseManager(DatabaseVersion_Default, manager), path);
						break;

					case DatabaseVersion_13:
						sqlite.DeleteData_Links(path);
						Delete_Table_From_Database(path, "BusinessMail");
						Delete_Table_From_Database(path, "Business_Generic");
						Delete_Table_From_Database(path, "SpecialFilterCards");
						Delete_Table_From_Database(path, "OfflineSend");
						sqlite.InsertUpdateSingle_DatabaseManager(ChangeVersion_DatabaseManager(DatabaseVersion_Default, manager), path);
						break;

					case DatabaseVersion_14:
						sqlite.DeleteData_Links(path);
						Delete_Table_From_Database(path, "BusinessMail");
						Delete_Table_From_Database(path, "Business_Generic");
						Delete_Table_From_Database(path, "SpecialFilterCards");
						Delete_Table_From_Database(path, "OfflineSend");
						sqlite.InsertUpdateSingle_DatabaseManager(ChangeVersion_DatabaseManager(DatabaseVersion_Default, manager), path);
						break;

					case DatabaseVersion_15:
						sqlite.DeleteData_Links(path);
						Delete_Table_From_Database(path, "BusinessMail");
						Delete_Table_From_Database(path, "Business_Generic");
						Delete_Table_From_Database(path, "SpecialFilterCards");
						Delete_Table_From_Database(path, "OfflineSend");
						sqlite.InsertUpdateSingle_DatabaseManager(ChangeVersion_DatabaseManager(DatabaseVersion_Default, manager), path);
						break;

					// Versions 16 and 17 drop only three tables and leave OfflineSend and the
					// links data in place.
					case DatabaseVersion_16:
						Delete_Table_From_Database(path, "SpecialFilterCards");
						Delete_Table_From_Database(path, "BusinessMail");
						Delete_Table_From_Database(path, "Business_Generic");
						sqlite.InsertUpdateSingle_DatabaseManager(ChangeVersion_DatabaseManager(DatabaseVersion_Default, manager), path);
						break;

					case DatabaseVersion_17:
						Delete_Table_From_Database(path, "SpecialFilterCards");
						Delete_Table_From_Database(path, "BusinessMail");
						Delete_Table_From_Database(path, "Business_Generic");
						sqlite.InsertUpdateSingle_DatabaseManager(ChangeVersion_DatabaseManager(DatabaseVersion_Default, manager), path);
						break;

					// Version 18 needs no data changes, only the version bump.
					case DatabaseVersion_18:
						sqlite.InsertUpdateSingle_DatabaseManager(ChangeVersion_DatabaseManager(DatabaseVersion_Default, manager), path);
						break;

					// The default version "19" and any unrecognised value fall through unchanged;
					// the current version is still returned.
					default:
						break;
				}

				return version;
			} catch (Exception e) {
				hockeyHelper.TrackEvent("AndroidDBError", new Dictionary<string, string> {
					{"User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null"},
					{"Error", e.Message},
					{"Method", MethodBase.GetCurrentMethod().Name},
					{"Path", path},
				});
				return null;
			}
		}
	}
}
