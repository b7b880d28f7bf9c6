using System;

namespace cn.dalrerio.peltalin.sync.mapping
{
    /// <summary>
    /// Marks a column of the entity's unique key. The key columns become the mapping's
    /// uniqueFieldMapping, and persistSelectResult overwrites a row that clashes on them.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class UniqueFieldAttribute : Attribute
    {
        /// <summary>
        /// A few keys are written UniqueField(true); the flag is accepted as given, and the key is
        /// mapped the same either way.
        /// </summary>
        public UniqueFieldAttribute(Boolean flag = false)
        {
        }
    }
}
