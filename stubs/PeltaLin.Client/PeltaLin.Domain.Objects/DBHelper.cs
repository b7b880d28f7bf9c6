// Stand-in for the POS client: its DBHelper, the access to the client's local SQLite database.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace PeltaLin.Domain.Objects
{
    public static class DBHelper
    {
        /// <summary>The client's database file; the client keeps it beside the program.</summary>
        public static string DatabasePath { get; set; } =
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PeltaLin.db");

        internal static SQLiteConnection Open()
        {
            var connection = new SQLiteConnection("Data Source=" + DatabasePath);
            connection.Open();
            return connection;
        }

        private static SQLiteCommand Command(SQLiteConnection connection, string sql, SQLiteParameter[] parameters)
        {
            var command = connection.CreateCommand();
            command.CommandText = sql;
            if (parameters != null)
            {
                command.Parameters.AddRange(parameters);
            }
            return command;
        }

        /// <summary>Runs a query; the reader owns its connection and closes it when disposed.</summary>
        public static DBThreadDataReader GetReader(string sql, params SQLiteParameter[] parameters)
        {
            var connection = Open();
            try
            {
                var command = Command(connection, sql, parameters);
                return new DBThreadDataReader(connection, command, command.ExecuteReader());
            }
            catch
            {
                connection.Dispose();
                throw;
            }
        }

        /// <summary>Runs a query and maps each row.</summary>
        public static IList<T> GetEntities<T>(Func<DataRow, T> map, string sql, params SQLiteParameter[] parameters)
        {
            var table = new DataTable();
            using (var connection = Open())
            using (var command = Command(connection, sql, parameters))
            using (var reader = command.ExecuteReader())
            {
                table.Load(reader);
            }
            var list = new List<T>();
            foreach (DataRow row in table.Rows)
            {
                list.Add(map(row));
            }
            return list;
        }
    }
}
