// Stand-in for the POS client (PosTouch): the client's system services that create and upgrade its databases.
using System;
using System.Collections.Generic;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Services
{
    public interface ISystemServices : IBaseServices
    {
        /// <summary>Creates the database with the client's schema under the client's folder when it does not exist.</summary>
        bool IfNotExitCreateDB(Databases database);

        /// <summary>Carries the old installation's tables of the database over into the new one. A table that fails
        /// goes into failedTables (name, error) when given; without it the whole call fails.</summary>
        bool UpdateDB(string oldAppPath, string newAppPath, Databases database, Dictionary<string, string> failedTables = null);

        /// <summary>Pulls the named tables again from the sync server.</summary>
        bool UpgradeSyncDataWithTables(Owner owner, List<string> tables, Action<ProgressStep> progress, ref string reason);

        /// <summary>Pulls the data changed since the old installation's last sync from the sync server.</summary>
        bool UpgradeSyncData(string oldAppPath, Owner owner, Action<ProgressStep> progress);

        /// <summary>The same for the host's databases.</summary>
        bool UpgradeHostSyncData(string oldAppPath, Owner owner, Action<ProgressStep> progress);
    }
}
