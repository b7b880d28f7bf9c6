using System;
using System.Collections.Generic;
using System.Reflection;

namespace cn.dalrerio.peltalin.sync.mapping
{
    /// <summary>
    /// How one entity is stored in one local table: its columns, its unique key and its links to
    /// main entities.
    /// </summary>
    public class Mapping
    {
        private String _entityName;

        private String _tableName;

        private FieldMapping _fieldMapping = new FieldMapping();

        private FieldMapping _uniqueFieldMapping = new FieldMapping();

        private IDictionary<String, FieldMapping> foreignKeyFieldMappings = new Dictionary<String, FieldMapping>(StringComparer.OrdinalIgnoreCase);

        private Mapping(String entityName, String tableName)
        {
            _entityName = entityName;
            _tableName = tableName;
        }

        /// <summary>
        /// Builds the mapping of an entity class: the entity name is the simple class name, the
        /// table is that name without its "Sync" prefix in lower case (SyncProduct is stored in
        /// product), and every public read-write property of a plain value type is a column of the
        /// same name. [UniqueField] properties form the unique key, [ForeignKey(main)] properties
        /// the link to main.
        /// </summary>
        public static Mapping of(Type entityType)
        {
            String entityName = entityType.Name;
            String tableName = entityName.StartsWith("Sync", StringComparison.Ordinal) ? entityName.Substring(4) : entityName;
            Mapping mapping = new Mapping(entityName, tableName.ToLowerInvariant());
            foreach (PropertyInfo property in entityType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanRead || !property.CanWrite || property.GetIndexParameters().Length > 0 || !isColumnType(property.PropertyType)) continue;
                mapping._fieldMapping.add(property.Name, property.Name);
                if (property.IsDefined(typeof(UniqueFieldAttribute), true))
                {
                    mapping._uniqueFieldMapping.add(property.Name, property.Name);
                }
                foreach (ForeignKeyAttribute foreignKey in property.GetCustomAttributes(typeof(ForeignKeyAttribute), true))
                {
                    FieldMapping foreignKeyFieldMapping;
                    if (!mapping.foreignKeyFieldMappings.TryGetValue(foreignKey.mainEntityName, out foreignKeyFieldMapping))
                    {
                        foreignKeyFieldMapping = new FieldMapping();
                        mapping.foreignKeyFieldMappings[foreignKey.mainEntityName] = foreignKeyFieldMapping;
                    }
                    foreignKeyFieldMapping.add(property.Name, property.Name);
                }
            }
            return mapping;
        }

        private static Boolean isColumnType(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(String) || type == typeof(Decimal) || type == typeof(DateTime) || type == typeof(TimeSpan);
        }

        public virtual String entityName
        {
            get { return _entityName; }
        }

        public virtual String tableName
        {
            get { return _tableName; }
        }

        public virtual FieldMapping fieldMapping
        {
            get { return _fieldMapping; }
        }

        /// <summary>
        /// Empty (never null) when the entity has no [UniqueField].
        /// </summary>
        public virtual FieldMapping uniqueFieldMapping
        {
            get { return _uniqueFieldMapping; }
        }

        /// <summary>
        /// The columns that hold the uid of mainEntityName; null when the entity has no link to it.
        /// </summary>
        public virtual FieldMapping getForeignKeyFieldMapping(String mainEntityName)
        {
            FieldMapping foreignKeyFieldMapping;
            return foreignKeyFieldMappings.TryGetValue(mainEntityName, out foreignKeyFieldMapping) ? foreignKeyFieldMapping : null;
        }
    }
}
