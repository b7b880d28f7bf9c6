// Stand-in for the POS client (PosTouch): the client's SQLite databases. Where each lives under an installation
// folder is in PeltaLin.Infrastructure.DBConnectionFactory.GetDbFilePath.
namespace PeltaLin.Domain.Objects
{
    public enum Databases
    {
        Pos,
        Host,
        Sync,
        HostCorePosDb,
        HostConfiguration,
        HostCorePosTouchSyncDb,
        /// <summary>The database that holds the owner table (the Pos database).</summary>
        Owner,
    }
}
