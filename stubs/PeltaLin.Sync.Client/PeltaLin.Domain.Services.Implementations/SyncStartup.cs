// Stand-in for the POS client (PosTouch): how it joins the sync engine at start-up.
using System;
using System.Collections.Generic;
using System.Linq;
using cn.dalrerio.peltalin.sync;
using cn.dalrerio.peltalin.sync.configuration;
using cn.dalrerio.peltalin.sync.mapping;
using cn.dalrerio.peltalin.sync.sqlbuilder;
using PeltaLin.Infrastructure.Data.Sqlite;

namespace PeltaLin.Domain.Services.Implementations
{
    public static class SyncStartup
    {
        /// <summary>
        /// Opens the local database, creates the tables of the entities, and hands the engine the SQLite dialect,
        /// the executor, the logger, the entities' mappings and the consumer that answers from the server stand-in
        /// (replacing what an earlier call registered).
        /// </summary>
        public static SyncSQLExecutor Configure(string databasePath, string serverFolder, ExceptionLogger exceptionLogger, params Type[] entityTypes)
        {
            var sqlExecutor = new SyncSQLExecutor(databasePath);
            var mappings = entityTypes.Select(Mapping.of).ToList();
            for (int i = 0; i < entityTypes.Length; i++)
            {
                SyncLocalSchema.Create(sqlExecutor, entityTypes[i], mappings[i]);
            }
            var container = SyncConfigurationContainer.instance;
            container.setDialect(new SQLiteDialect()).setSqlExecutor(sqlExecutor).setExceptionLogger(exceptionLogger);
            container.mappingCollection.addRange(mappings, true);
            container.consumers.Clear();
            container.addConsumer(new SyncServerFileConsumer(serverFolder, sqlExecutor, mappings));
            return sqlExecutor;
        }
    }
}
