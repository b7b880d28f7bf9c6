/*
 * Declares the SQL back end: executeSQL runs a statement without results, query returns rows, and
 * two setters pass in the current mapping and the current sync definition item.
 */
using System;
using System.Collections.Generic;
using cn.dalrerio.peltalin.sync.mapping;
using cn.dalrerio.peltalin.sync.query;

namespace cn.dalrerio.peltalin.sync.subscription
{
    public interface SQLExecutor
    {
        void executeSQL(String sql, IList<SQLParameter> sqlParameters);

        IList<RowResult> query(String sql, IList<SQLParameter> sqlParameters);

        void setMapping(Mapping mapping);

        void setSyncDefinitionItem(SyncDefinition syncDefinition, SyncDefinitionItem syncDefinitionItem);
    }
}
