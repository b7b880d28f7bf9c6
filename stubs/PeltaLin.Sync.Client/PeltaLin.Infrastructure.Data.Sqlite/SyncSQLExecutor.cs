// Stand-in for the POS client (PosTouch): the SQLExecutor it hands the sync engine, over its local SQLite database.
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using cn.dalrerio.peltalin.sync;
using cn.dalrerio.peltalin.sync.mapping;
using cn.dalrerio.peltalin.sync.query;
using cn.dalrerio.peltalin.sync.subscription;

namespace PeltaLin.Infrastructure.Data.Sqlite
{
    /// <summary>Runs the engine's statements on one open connection; every value goes in as a parameter.</summary>
    public class SyncSQLExecutor : SQLExecutor, IDisposable
    {
        private readonly SQLiteConnection connection;

        public SyncSQLExecutor(string databasePath)
        {
            connection = new SQLiteConnection("Data Source=" + databasePath);
            connection.Open();
        }

        /// <summary>The mapping and the definition item last handed in (the consumer sets them before it runs an item).</summary>
        public Mapping Mapping { get; private set; }
        public SyncDefinitionItem SyncDefinitionItem { get; private set; }

        public void executeSQL(string sql, IList<SQLParameter> sqlParameters)
        {
            using (var command = Command(sql, sqlParameters))
            {
                command.ExecuteNonQuery();
            }
        }

        public IList<RowResult> query(string sql, IList<SQLParameter> sqlParameters)
        {
            var rows = new List<RowResult>();
            using (var command = Command(sql, sqlParameters))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var row = new RowResult();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        row.values.Add(reader.IsDBNull(i) ? null : reader.GetValue(i));
                    }
                    rows.Add(row);
                }
            }
            return rows;
        }

        public void setMapping(Mapping mapping)
        {
            Mapping = mapping;
        }

        public void setSyncDefinitionItem(SyncDefinition syncDefinition, SyncDefinitionItem syncDefinitionItem)
        {
            SyncDefinitionItem = syncDefinitionItem;
        }

        /// <summary>The engine names a parameter either as its placeholder (@uid) or bare (uid); both bind to @uid.</summary>
        private SQLiteCommand Command(string sql, IList<SQLParameter> sqlParameters)
        {
            var command = connection.CreateCommand();
            command.CommandText = sql;
            if (sqlParameters != null)
            {
                foreach (var parameter in sqlParameters)
                {
                    var name = parameter.name.StartsWith("@") ? parameter.name : "@" + parameter.name;
                    command.Parameters.AddWithValue(name, parameter.value ?? DBNull.Value);
                }
            }
            return command;
        }

        public void Dispose()
        {
            connection.Dispose();
        }
    }
}
