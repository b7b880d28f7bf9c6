// Stand-in for the POS client (PosTouch): where its databases are. The paths are non-public static, as in the
// client, which sets them at start-up.
using System.IO;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Infrastructure
{
    public static class DatabaseContext
    {
        private static string DBFilePath { get; set; } = Path.Combine(PosClientContext.ApplicationPath, "PosDB", "posDB.db");

        private static string AppDBFilePath { get; set; } = Path.Combine(PosClientContext.ApplicationPath, "PosDB", "applog.db");
    }
}
