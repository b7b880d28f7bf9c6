// Stand-in for the POS client (PosTouch): the client's helpers for query results.
using System;
using System.Data;
using System.Globalization;

namespace PeltaLin.Infrastructure.Extensions
{
    public static class DataTableExtensions
    {
        /// <summary>The first row mapped by selector; on a missing or empty table default(T) when orDefault, else it throws.</summary>
        public static T FirstOrDefault<T>(this DataTable table, Func<DataRow, T> selector, bool orDefault = true)
        {
            if (table == null || table.Rows.Count == 0)
            {
                if (orDefault)
                {
                    return default(T);
                }
                throw new InvalidOperationException("no row");
            }
            return selector(table.Rows[0]);
        }

        /// <summary>The column's value as T; defaultValue when the column is missing or NULL.</summary>
        public static T GetValue<T>(this DataRow row, string column, T defaultValue = default(T))
        {
            if (!row.Table.Columns.Contains(column) || row.IsNull(column))
            {
                return defaultValue;
            }
            var value = row[column];
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (value is T typed)
            {
                return typed;
            }
            if (type.IsEnum)
            {
                return value is string name ? (T)Enum.Parse(type, name, true) : (T)Enum.ToObject(type, Convert.ToInt64(value));
            }
            if (type == typeof(bool) && value is string text)
            {
                return (T)(object)(text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase));
            }
            return (T)Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
