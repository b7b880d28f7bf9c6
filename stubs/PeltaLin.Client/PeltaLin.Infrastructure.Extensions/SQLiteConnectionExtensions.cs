// Stand-in for the POS client (PosTouch): the client's helpers for SQLite queries.
using System.Data;
using System.Data.SQLite;

namespace PeltaLin.Infrastructure.Extensions
{
    public static class SQLiteConnectionExtensions
    {
        /// <summary>Runs a query on an open connection and returns all its rows.</summary>
        public static DataTable GetDataTable(this SQLiteConnection connection, string sql, params SQLiteParameter[] parameters)
        {
            using (var command = new SQLiteCommand(sql, connection))
            {
                command.Parameters.AddRange(parameters);
                var table = new DataTable();
                using (var adapter = new SQLiteDataAdapter(command))
                {
                    adapter.Fill(table);
                }
                return table;
            }
        }

        /// <summary>Runs a statement on an open connection; returns the rows it changed.</summary>
        public static int Execute(this SQLiteConnection connection, string sql, params SQLiteParameter[] parameters)
        {
            using (var command = new SQLiteCommand(sql, connection))
            {
                command.Parameters.AddRange(parameters);
                return command.ExecuteNonQuery();
            }
        }
    }
}
