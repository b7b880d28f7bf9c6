using System;
using System.Collections.Generic;

namespace cn.dalrerio.peltalin.sync.mapping
{
    /// <summary>
    /// Pairs of an entity field name and its column name, in the entity's order.
    /// </summary>
    public class FieldMapping
    {
        private IList<String> _filedNamesOfEntity = new List<String>();

        private IList<String> _filedNamesOfTable = new List<String>();

        /// <summary>
        /// Case-insensitive: the lookup is called with the field names of a server result set.
        /// </summary>
        private IDictionary<String, String> filedNameOfTableByEntity = new Dictionary<String, String>(StringComparer.OrdinalIgnoreCase);

        public virtual FieldMapping add(String filedNameOfEntity, String filedNameOfTable)
        {
            _filedNamesOfEntity.Add(filedNameOfEntity);
            _filedNamesOfTable.Add(filedNameOfTable);
            filedNameOfTableByEntity[filedNameOfEntity] = filedNameOfTable;
            return this;
        }

        public virtual IEnumerable<String> filedNamesOfEntity
        {
            get { return _filedNamesOfEntity; }
        }

        public virtual IEnumerable<String> filedNamesOfTable
        {
            get { return _filedNamesOfTable; }
        }

        /// <summary>
        /// The column of an entity field, whatever its case; null for a field that is not mapped.
        /// </summary>
        public virtual String getFiledNameOfTable(String filedNameOfEntity)
        {
            String filedNameOfTable;
            return filedNameOfEntity != null && filedNameOfTableByEntity.TryGetValue(filedNameOfEntity, out filedNameOfTable) ? filedNameOfTable : null;
        }
    }
}
