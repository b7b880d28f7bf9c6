/*
 * Groups Mapping objects by entity name in a dictionary of lists. add appends a mapping to the
 * list for its entityName and creates that list on first use. addRange feeds each mapping to add
 * and can clear every group first. get finds a group by name while ignoring case.
 */
using cn.dalrerio.peltalin.sync.mapping;
using System;
using System.Collections.Generic;
using System.Linq;

namespace cn.dalrerio.peltalin.sync.configuration
{
    public class MappingCollection
    {
        /// <summary>
        /// Keys use the dictionary's default ordinal comparison, so names that differ only in case
        /// form separate groups.
        /// </summary>
        private IDictionary<String, IList<Mapping>> entityNameAndMapping = new Dictionary<String, IList<Mapping>>();

        /// <summary>
        /// Scans every entry. When nothing matches, FirstOrDefault yields a default pair, so the
        /// result is null. If two keys differ only in case, which group comes back depends on
        /// enumeration order.
        /// </summary>
        public virtual IList<Mapping> get(String entityName)
        {
            //默认大小写不敏感
            return entityNameAndMapping.FirstOrDefault(o => String.Equals(o.Key, entityName, StringComparison.OrdinalIgnoreCase)).Value;
        }

        public virtual MappingCollection add(Mapping mapping)
        {
            if (!entityNameAndMapping.ContainsKey(mapping.entityName))
            {
                entityNameAndMapping[mapping.entityName] = new List<Mapping>();
            }
            // Duplicates are not filtered, so adding the same mapping twice lists it twice.
            entityNameAndMapping[mapping.entityName].Add(mapping);
            return this;
        }

        public virtual void addRange(IEnumerable<Mapping> mappings, Boolean isClear = false)
        {
            if (isClear)
            {
                entityNameAndMapping.Clear();
            }
            foreach (var m in mappings)
            {
                add(m);
            }
        }
    }

}
