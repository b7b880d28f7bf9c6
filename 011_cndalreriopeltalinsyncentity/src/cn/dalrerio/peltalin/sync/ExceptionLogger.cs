/*
 * Declares a single callback for reporting an exception; SyncConfigurationContainer holds one
 * instance of it.
 */
using System;

namespace cn.dalrerio.peltalin.sync
{
    public interface ExceptionLogger
    {
        void logError(Exception exception);
    }
}
