// Stand-in for the POS client (PosTouch): opens the client's SQLite databases. The client's files are
// encrypted with the password; the stand-in's are plain, so the password is not used.
using System.Data.SQLite;

namespace PeltaLin.Infrastructure.Data.Sqlite
{
    public static class SqliteConnectionFactory
    {
        public static SQLiteConnection Create(string dbPath, string password, bool failIfMissing, bool open)
        {
            var builder = new SQLiteConnectionStringBuilder { DataSource = dbPath, FailIfMissing = failIfMissing };
            var connection = new SQLiteConnection(builder.ConnectionString);
            if (open)
            {
                connection.Open();
            }
            return connection;
        }
    }
}
