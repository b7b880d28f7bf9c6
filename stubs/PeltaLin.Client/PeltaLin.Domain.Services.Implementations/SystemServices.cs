// Stand-in for the POS client (PosTouch): creates the client's SQLite databases under its folder
// (PosClientContext.ApplicationPath) and carries an old installation's tables over into them. The stand-in has
// no sync server: every pull from it fails with a reason.
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using PeltaLin.Domain.Objects;
using PeltaLin.Infrastructure;
using PeltaLin.Infrastructure.Data.Sqlite;
using PeltaLin.Infrastructure.Extensions;

namespace PeltaLin.Domain.Services.Implementations
{
    public class SystemServices : ISystemServices
    {
        /// <summary>The tables this version of the client creates in its Pos databases.</summary>
        private const string PosSchema =
            "CREATE TABLE owner (account TEXT, version TEXT, isMaster INTEGER, password TEXT, UseFreeTrialMode INTEGER," +
            " UserId TEXT, type INTEGER, address TEXT, enable INTEGER, ip TEXT, company TEXT, createdDatetime TEXT," +
            " email TEXT, IsChainStore INTEGER, IsUserGroupParent INTEGER, industry TEXT, ParentUserId TEXT, tel TEXT," +
            " vip INTEGER, number TEXT, secondIndustry TEXT);" +
            "CREATE TABLE areaDomainConfig (contextPath TEXT, port INTEGER, domain TEXT);";

        private const string NoSyncServer = "the POS client stand-in has no sync server";

        public bool IfNotExitCreateDB(Databases database)
        {
            var dir = DBConnectionFactory.IsHostDatabase(database)
                ? Path.Combine(PosClientContext.ApplicationPath, "host")
                : PosClientContext.ApplicationPath;
            CreateDatabase(database, DBConnectionFactory.GetDbFilePath(database, dir));
            return true;
        }

        private static void CreateDatabase(Databases database, string file)
        {
            if (File.Exists(file))
            {
                return;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            using (var connection = SqliteConnectionFactory.Create(file, null, false, true))
            {
                if (database == Databases.Pos || database == Databases.Owner || database == Databases.HostCorePosDb)
                {
                    connection.Execute(PosSchema);
                }
                else
                {
                    connection.Execute("PRAGMA user_version = 1");
                }
            }
        }

        public bool UpdateDB(string oldAppPath, string newAppPath, Databases database, Dictionary<string, string> failedTables = null)
        {
            var oldFile = DBConnectionFactory.GetDbFilePath(database, oldAppPath);
            var newFile = DBConnectionFactory.GetDbFilePath(database, newAppPath);
            if (!File.Exists(oldFile))
            {
                return true;
            }
            CreateDatabase(database, newFile);
            using (var connection = SqliteConnectionFactory.Create(newFile, null, true, true))
            {
                connection.Execute("ATTACH DATABASE @file AS old", new SQLiteParameter("@file", oldFile));
                try
                {
                    var tables = connection.GetDataTable(
                        "SELECT name, sql FROM old.sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite%'");
                    foreach (var row in tables.Rows.Cast<System.Data.DataRow>())
                    {
                        var name = row.GetValue<string>("name");
                        try
                        {
                            CopyTable(connection, name, row.GetValue<string>("sql"));
                        }
                        catch (Exception ex)
                        {
                            if (failedTables == null)
                            {
                                return false;
                            }
                            failedTables[name] = ex.Message;
                        }
                    }
                }
                finally
                {
                    connection.Execute("DETACH DATABASE old");
                }
            }
            return true;
        }

        /// <summary>Replaces the new table's rows by the old table's, in the columns both have; a table the new
        /// schema lacks is created as the old one was.</summary>
        private static void CopyTable(SQLiteConnection connection, string name, string createSql)
        {
            var quoted = "\"" + name.Replace("\"", "\"\"") + "\"";
            var newColumns = Columns(connection, "main", quoted);
            if (newColumns.Count == 0)
            {
                connection.Execute(createSql);
                newColumns = Columns(connection, "main", quoted);
            }
            var common = Columns(connection, "old", quoted)
                .Where(c => newColumns.Contains(c, StringComparer.OrdinalIgnoreCase))
                .Select(c => "\"" + c.Replace("\"", "\"\"") + "\"")
                .JoinToString(", ");
            using (var transaction = connection.BeginTransaction())
            {
                connection.Execute("DELETE FROM main." + quoted);
                connection.Execute("INSERT INTO main." + quoted + " (" + common + ") SELECT " + common + " FROM old." + quoted);
                transaction.Commit();
            }
        }

        private static List<string> Columns(SQLiteConnection connection, string schema, string quotedTable)
        {
            return connection.GetDataTable("PRAGMA " + schema + ".table_info(" + quotedTable + ")").Rows
                .Cast<System.Data.DataRow>().Select(r => r.GetValue<string>("name")).ToList();
        }

        public bool UpgradeSyncDataWithTables(Owner owner, List<string> tables, Action<ProgressStep> progress, ref string reason)
        {
            reason = NoSyncServer;
            return false;
        }

        public bool UpgradeSyncData(string oldAppPath, Owner owner, Action<ProgressStep> progress)
        {
            progress?.Invoke(new ProgressStep { Value = 0, Maximum = 0, Message = NoSyncServer, MessageSource = "UpgradeSyncData" });
            return false;
        }

        public bool UpgradeHostSyncData(string oldAppPath, Owner owner, Action<ProgressStep> progress)
        {
            progress?.Invoke(new ProgressStep { Value = 0, Maximum = 0, Message = NoSyncServer, MessageSource = "UpgradeHostSyncData" });
            return false;
        }
    }
}
