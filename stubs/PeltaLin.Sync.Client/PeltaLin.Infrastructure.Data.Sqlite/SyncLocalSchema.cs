// Stand-in for the POS client (PosTouch): the local tables of the synced entities, in their plainest form.
using System;
using System.Linq;
using System.Reflection;
using cn.dalrerio.peltalin.sync.mapping;
using cn.dalrerio.peltalin.sync.subscription;

namespace PeltaLin.Infrastructure.Data.Sqlite
{
    /// <summary>
    /// One table per mapping, one typed column per mapped field, and a unique index on exactly the
    /// [UniqueField] columns (the upsert's ON CONFLICT needs it).
    /// </summary>
    public static class SyncLocalSchema
    {
        public static void Create(SQLExecutor sqlExecutor, Type entityType, Mapping mapping)
        {
            var columns = mapping.fieldMapping.filedNamesOfEntity.Select(name =>
                "\"" + mapping.fieldMapping.getFiledNameOfTable(name) + "\" " + SqlType(entityType.GetProperty(name, BindingFlags.Public | BindingFlags.Instance).PropertyType));
            sqlExecutor.executeSQL("create table if not exists \"" + mapping.tableName + "\" (" + string.Join(", ", columns) + ")", null);
            if (mapping.uniqueFieldMapping.filedNamesOfTable.Any())
            {
                sqlExecutor.executeSQL("create unique index if not exists \"" + mapping.tableName + "_unique\" on \"" + mapping.tableName + "\" ("
                    + string.Join(", ", mapping.uniqueFieldMapping.filedNamesOfTable.Select(c => "\"" + c + "\"")) + ")", null);
            }
        }

        private static string SqlType(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(string) || type == typeof(DateTime) || type == typeof(TimeSpan)) return "TEXT";
            if (type == typeof(decimal) || type == typeof(double) || type == typeof(float)) return "NUMERIC";
            return "INTEGER";
        }
    }
}
