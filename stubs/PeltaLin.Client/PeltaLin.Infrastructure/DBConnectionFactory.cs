// Stand-in for the POS client (PosTouch): where the client's databases lie under an installation folder, and
// their connection strings.
using System.IO;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Infrastructure
{
    public static class DBConnectionFactory
    {
        /// <summary>True for the databases of the host, which lie under the installation's "host" folder.</summary>
        public static bool IsHostDatabase(Databases database)
        {
            return database == Databases.HostCorePosDb || database == Databases.HostConfiguration
                   || database == Databases.HostCorePosTouchSyncDb;
        }

        /// <summary>The database's file under dir (an installation folder, or its "host" folder for a host database).</summary>
        public static string GetDbFilePath(Databases database, string dir)
        {
            switch (database)
            {
                case Databases.Sync:
                case Databases.HostCorePosTouchSyncDb:
                    return Path.Combine(dir, "PosDB", "Sync.db");
                case Databases.Host:
                    return Path.Combine(dir, "PosDB", "Host.db");
                case Databases.HostConfiguration:
                    return Path.Combine(dir, "Data", "poscomm.db");
                default:
                    return Path.Combine(dir, "PosDB", "posDB.db");
            }
        }

        public static string CreateConnectionStringByDir(Databases database, string dir)
        {
            return "Data Source=" + GetDbFilePath(database, dir) + ";FailIfMissing=True";
        }
    }
}
