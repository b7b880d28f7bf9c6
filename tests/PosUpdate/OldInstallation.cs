using System;
using System.Data.SQLite;
using System.IO;

namespace PeltaLin.Tests.PosUpdate
{
    /// <summary>An old installation as a user has it, and the freshly unpacked new one, in a temporary folder.</summary>
    public sealed class OldInstallation : IDisposable
    {
        public string Root { get; } = Path.Combine(Path.GetTempPath(), "posupdate-" + Guid.NewGuid().ToString("N"));
        public string Old => Path.Combine(Root, "old");
        public string New => Path.Combine(Root, "new");

        /// <param name="store">the domain the old database names for the store and upgrade APIs</param>
        public OldInstallation(string version, string store = "127.0.0.1:18201", bool withDomains = true)
        {
            Directory.CreateDirectory(Path.Combine(Old, "PosDB"));
            Directory.CreateDirectory(Path.Combine(New, "Plugins"));
            Write("old/Plugins/Scale.dll", "old plug-in");
            Write("old/UserInfo/user.json", "cashier");
            Write("old/Logs/PosUpdate-old.log", "last update's log");
            Write("new/Plugins/Scale.dll", "new plug-in");
            Sql("PosDB/posDB.db",
                "CREATE TABLE owner (account TEXT, version TEXT, isMaster INTEGER, UserId TEXT, company TEXT);" +
                "INSERT INTO owner VALUES (' shop01 ', @version, 1, '20001', 'Corner Shop');" +
                "CREATE TABLE areaDomainConfig (contextPath TEXT, port INTEGER, domain TEXT);" +
                (withDomains ? "INSERT INTO areaDomainConfig VALUES ('/pos/', 8443, @store || '/store'), ('/newupgrade', 443, @store);" : "") +
                "CREATE TABLE product (uid INTEGER PRIMARY KEY, name TEXT);" +
                "INSERT INTO product VALUES (1001, 'Tea');" +
                "CREATE TABLE hangOrder (uid INTEGER PRIMARY KEY, tableName TEXT, amount REAL);" +
                "INSERT INTO hangOrder VALUES (1, 'A1', 7), (2, 'B2', 2);" +
                "CREATE TABLE pendingorderpayment (uid INTEGER PRIMARY KEY);",
                new SQLiteParameter("@version", version), new SQLiteParameter("@store", store));
            Sql("PosDB/Sync.db", "CREATE TABLE syncVersion (tableName TEXT, version INTEGER); INSERT INTO syncVersion VALUES ('product', 42);");
        }

        public void Write(string relative, string text)
        {
            var path = Path.Combine(Root, relative);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }

        private void Sql(string relative, string sql, params SQLiteParameter[] parameters)
        {
            using (var connection = new SQLiteConnection("Data Source=" + Path.Combine(Old, relative)))
            using (var command = new SQLiteCommand(sql, connection))
            {
                connection.Open();
                command.Parameters.AddRange(parameters);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>The first column of the query's first row in a database of the new installation.</summary>
        public object Scalar(string relative, string sql)
        {
            using (var connection = new SQLiteConnection("Data Source=" + Path.Combine(New, relative) + ";FailIfMissing=True"))
            using (var command = new SQLiteCommand(sql, connection))
            {
                connection.Open();
                return command.ExecuteScalar();
            }
        }

        public void Dispose()
        {
            SQLiteConnection.ClearAllPools();
            Directory.Delete(Root, true);
        }
    }
}
