using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// Base of every synced record. A subclass is one table: its simple class name is the entity
    /// name, and its public properties are the columns (see Mapping.of).
    /// </summary>
    [Serializable]
    public abstract class Entity
    {
    }
}
