// Stand-in for the POS client (PosTouch): the ExceptionLogger it hands the sync engine; it writes to the error output.
using System;
using cn.dalrerio.peltalin.sync;

namespace PeltaLin.Domain.Services.Implementations
{
    public class SyncExceptionLogger : ExceptionLogger
    {
        public void logError(Exception exception)
        {
            Console.Error.WriteLine("sync error: " + exception.GetType().Name + ": " + exception.Message);
        }
    }
}
