using SQLite;

namespace Shared.Sydero
{
    /// <summary>
    /// sqlite-net's locking connection with the (connection string, open flags) constructor the
    /// data layer calls; current sqlite-net takes the flags inside the connection string. The
    /// path and the date storage of the given connection string are kept.
    /// </summary>
    public class SQLiteConnectionWithLock : SQLite.SQLiteConnectionWithLock
    {
        public SQLiteConnectionWithLock(SQLiteConnectionString connectionString, SQLiteOpenFlags openFlags)
            : base(new SQLiteConnectionString(connectionString.DatabasePath, openFlags, connectionString.StoreDateTimeAsTicks, connectionString.Key))
        {
        }
    }
}
