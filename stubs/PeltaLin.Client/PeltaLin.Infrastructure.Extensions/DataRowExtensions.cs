// Stand-in for the POS client: its DataRow extensions.
using System;
using System.Data;

namespace PeltaLin.Infrastructure.Extensions
{
    public static class DataRowExtensions
    {
        public static T GetValue<T>(this DataRow row, string name)
        {
            return row.GetValue(name, default(T), null, null);
        }

        /// <summary>The column's value converted to T, or defaultValue when the column is missing or NULL.</summary>
        public static T GetValue<T>(this DataRow row, string name, T defaultValue, IFormatProvider provider, object unused)
        {
            if (!row.Table.Columns.Contains(name))
            {
                return defaultValue;
            }
            object value = row[name];
            if (value == null || value == DBNull.Value)
            {
                return defaultValue;
            }
            return (T)Convert(value, typeof(T), provider);
        }

        public static T? GetNullableValue<T>(this DataRow row, string name, IFormatProvider provider, object unused1, object unused2) where T : struct
        {
            if (!row.Table.Columns.Contains(name))
            {
                return null;
            }
            object value = row[name];
            if (value == null || value == DBNull.Value)
            {
                return null;
            }
            return (T)Convert(value, typeof(T), provider);
        }

        private static object Convert(object value, Type type, IFormatProvider provider)
        {
            if (type.IsInstanceOfType(value))
            {
                return value;
            }
            if (type == typeof(bool))
            {
                return System.Convert.ToInt64(value) != 0;
            }
            if (type.IsEnum)
            {
                return Enum.ToObject(type, System.Convert.ToInt64(value));
            }
            return System.Convert.ChangeType(value, type, provider ?? System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
