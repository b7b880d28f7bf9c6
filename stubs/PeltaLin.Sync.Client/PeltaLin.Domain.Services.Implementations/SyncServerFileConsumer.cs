// Stand-in for the POS client (PosTouch): the Consumer it registers with the sync engine. The sync server cannot be
// had, so it answers from a stand-in of the server: a folder with one file of rows per entity (<entityName>.json,
// a JSON array of objects).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using cn.dalrerio.peltalin.sync;
using cn.dalrerio.peltalin.sync.configuration;
using cn.dalrerio.peltalin.sync.mapping;
using cn.dalrerio.peltalin.sync.query;
using cn.dalrerio.peltalin.sync.subscription;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PeltaLin.Domain.Services.Implementations
{
    /// <summary>
    /// Answers each item of a definition and writes the answer into the local database:
    /// select: the server's rows of the entity (only those of the data package when the item has a dynamic
    /// condition; the local package is removed first, with the child rows of a main entity) are persisted;
    /// delete: the data package is removed. A failing item is logged and the next one runs.
    /// </summary>
    public class SyncServerFileConsumer : Consumer
    {
        private readonly string serverFolder;
        private readonly SQLExecutor sqlExecutor;
        private readonly IList<Mapping> mappings;

        /// <param name="mappings">every mapping the client registered (the child tables of a main entity are among them)</param>
        public SyncServerFileConsumer(string serverFolder, SQLExecutor sqlExecutor, IList<Mapping> mappings)
        {
            this.serverFolder = serverFolder;
            this.sqlExecutor = sqlExecutor;
            this.mappings = mappings;
        }

        public void consume(SyncDefinition syncDefinition, ConsumptionResult consumptionResult)
        {
            foreach (var item in syncDefinition.syncDefinitionItems)
            {
                try
                {
                    sqlExecutor.setSyncDefinitionItem(syncDefinition, item);
                    var result = new SyncDefinitionItemExecuteResult { itemId = item.id, entityName = item.entityName };
                    if (item.actionName == "select")
                    {
                        var selectResult = ReadServerRows(item.entityName, item.dynamicCondition);
                        RemoveDataPackage(item);
                        SyncService.persistSelectResult(sqlExecutor, item.entityName, selectResult);
                        result.result = selectResult;
                    }
                    else if (item.actionName == "delete")
                    {
                        RemoveDataPackage(item);
                    }
                    else
                    {
                        throw new NotSupportedException("the sync server stand-in answers select and delete, not " + item.actionName);
                    }
                    consumptionResult.syncDefinitionItemExecuteResult.Add(result);
                }
                catch (Exception e)
                {
                    SyncConfigurationContainer.instance.exceptionLogger?.logError(e);
                    consumptionResult.putContext(Consumer_Fields.EXCEPTION_ON_SYNC_DEFINITION_ITEM, e);
                }
            }
            consumptionResult.nextSyncTime = DateTime.Now;
        }

        /// <summary>
        /// Removes the data package the item's dynamic condition names from the entity's tables, and, where the
        /// condition names the entity's unique uids, the rows of every table linked to it by [ForeignKey].
        /// </summary>
        private void RemoveDataPackage(SyncDefinitionItem item)
        {
            var dynamicCondition = item.dynamicCondition;
            if (dynamicCondition == null || dynamicCondition.multipleValuesConditions == null) return;
            var entityMappings = SyncConfigurationContainer.instance.get(item.entityName) ?? new List<Mapping>();
            foreach (var mapping in entityMappings)
            {
                sqlExecutor.setMapping(mapping);
                SyncService.removeDataPackage(sqlExecutor, mapping, dynamicCondition);
            }
            var uniqueFields = entityMappings.SelectMany(m => m.uniqueFieldMapping.filedNamesOfEntity);
            var packageUids = dynamicCondition.multipleValuesConditions
                .Where(c => uniqueFields.Contains(c.filedName, StringComparer.OrdinalIgnoreCase))
                .SelectMany(c => c.values).Select(long.Parse).ToList();
            foreach (var mapping in mappings)
            {
                sqlExecutor.setMapping(mapping);
                SyncService.removeDataPackage(sqlExecutor, item.entityName, mapping, packageUids);
            }
        }

        /// <summary>The server's rows of an entity; none when it has no file. Values keep their JSON types (dates stay text).</summary>
        private SelectResult ReadServerRows(string entityName, DynamicCondition dynamicCondition)
        {
            var selectResult = new SelectResult();
            var file = Path.Combine(serverFolder, entityName + ".json");
            if (!File.Exists(file)) return selectResult;
            JArray rows;
            using (var reader = new JsonTextReader(new StreamReader(file)) { DateParseHandling = DateParseHandling.None })
            {
                rows = JArray.Load(reader);
            }
            var names = rows.Children<JObject>().SelectMany(o => o.Properties().Select(p => p.Name)).Distinct().ToList();
            foreach (var name in names)
            {
                selectResult.fields.Add(new Field(name));
            }
            foreach (JObject row in rows)
            {
                if (!InPackage(row, dynamicCondition)) continue;
                var rowResult = new RowResult();
                foreach (var name in names)
                {
                    rowResult.values.Add((row[name] as JValue)?.Value);
                }
                selectResult.rowResults.Add(rowResult);
            }
            return selectResult;
        }

        private static bool InPackage(JObject row, DynamicCondition dynamicCondition)
        {
            if (dynamicCondition == null || dynamicCondition.multipleValuesConditions == null) return true;
            return dynamicCondition.multipleValuesConditions.All(c =>
            {
                var value = row.GetValue(c.filedName, StringComparison.OrdinalIgnoreCase);
                return value != null && c.values.Contains(value.ToString());
            });
        }
    }
}
