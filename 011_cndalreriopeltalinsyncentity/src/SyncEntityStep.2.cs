/*
 * Declares a sync step that exposes a table name and its list of entity condition expressions.
 */
using System;
using System.Collections.Generic;

namespace cn.dalrerio.peltalin.sync.entity
{
    public interface SyncEntityStep
    {
        String tableName { get; }

        IList<EntityConditionExpression> expressions { get; }
    }
}
