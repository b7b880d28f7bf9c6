using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using cn.dalrerio.peltalin.sync;
using cn.dalrerio.peltalin.sync.configuration;
using cn.dalrerio.peltalin.sync.entity;
using cn.dalrerio.peltalin.sync.mapping;
using cn.dalrerio.peltalin.sync.query;
using cn.dalrerio.peltalin.sync.subscription;
using PeltaLin.Domain.Services.Implementations;
using PeltaLin.Infrastructure.Data.Sqlite;
using Xunit;

namespace PeltaLin.Tests.Sync
{
    /// <summary>
    /// The sync engine (011) as the POS client joins it: a local SQLite database, the client's consumer answering
    /// from the sync server stand-in's files. The engine's configuration is one per process, so these run in turn.
    /// </summary>
    [Collection("sync engine")]
    public class SyncServiceTests : IDisposable
    {
        private readonly string work = Path.Combine(Path.GetTempPath(), "sync-" + Guid.NewGuid().ToString("N"));
        private readonly List<Exception> logged = new List<Exception>();
        private SyncSQLExecutor local;

        private class RecordingLogger : ExceptionLogger
        {
            private readonly List<Exception> logged;
            public RecordingLogger(List<Exception> logged) { this.logged = logged; }
            public void logError(Exception exception) { logged.Add(exception); }
        }

        /// <summary>A second consumer, registered after the client's: what it finds in the shared result.</summary>
        private class LaterConsumer : Consumer
        {
            public ConsumptionResult Seen;
            public int ItemsSeen;
            public void consume(SyncDefinition syncDefinition, ConsumptionResult consumptionResult)
            {
                Seen = consumptionResult;
                ItemsSeen = consumptionResult.syncDefinitionItemExecuteResult.Count;
            }
        }

        private string Server => Path.Combine(work, "server");

        private void Join(params Type[] entityTypes)
        {
            Directory.CreateDirectory(Server);
            local = SyncStartup.Configure(Path.Combine(work, "Sync.db"), Server, new RecordingLogger(logged), entityTypes);
        }

        private void ServerRows<T>(string json) where T : Entity
        {
            File.WriteAllText(Path.Combine(Server, typeof(T).Name + ".json"), json);
        }

        private List<string> Rows(string sql)
        {
            return local.query(sql, null).Select(r => string.Join("|", r.values)).ToList();
        }

        private static DynamicCondition Package(string field, params string[] values)
        {
            return new DynamicCondition { multipleValuesConditions = new[] { new MultipleValuesCondition { filedName = field, values = values.ToList() } } };
        }

        private static SelectResult Result(string[] fields, params object[][] rows)
        {
            var result = new SelectResult();
            foreach (var f in fields) result.fields.Add(new Field(f));
            foreach (var row in rows)
            {
                var rowResult = new RowResult();
                foreach (var v in row) rowResult.values.Add(v);
                result.rowResults.Add(rowResult);
            }
            return result;
        }

        public void Dispose()
        {
            local?.Dispose();
            if (Directory.Exists(work)) Directory.Delete(work, true);
        }

        [Fact]
        public void BuildSyncDefinitionNumbersOneItemPerStepChain()
        {
            var package = Package("uid", "1");
            var definition = SyncService.buildSyncDefinition("7", package,
                SyncDSL.select<SyncProduct>(), SyncDSL.insert<SyncCate>(), SyncDSL.update<SyncProductImage>(), SyncDSL.delete<SyncChargeRuleCustomerCategory>());

            Assert.Equal("7", definition.version);
            Assert.Equal(new[] { "1 select SyncProduct", "2 insert SyncCate", "3 update SyncProductImage", "4 delete SyncChargeRuleCustomerCategory" },
                definition.syncDefinitionItems.Select(i => i.id + " " + i.actionName + " " + i.entityName));
            Assert.All(definition.syncDefinitionItems, i => Assert.Same(package, i.dynamicCondition));
        }

        [Fact]
        public void ConsumeRunsTheRegisteredConsumersInTurnOnOneResult()
        {
            Join(typeof(SyncProduct));
            var later = new LaterConsumer();
            SyncConfigurationContainer.instance.addConsumer(later);
            ServerRows<SyncProduct>("[{\"uid\":1001,\"name\":\"Green tea\",\"sellPrice\":3.5},{\"uid\":1002,\"name\":\"Rice ball\",\"sellPrice\":6}]");

            var result = SyncService.consume(SyncService.buildSyncDefinition("1", SyncDSL.select<SyncProduct>()));

            Assert.Same(result, later.Seen);
            Assert.Equal(1, later.ItemsSeen);

            var item = Assert.Single(result.syncDefinitionItemExecuteResult);
            Assert.Equal(1, item.itemId);
            Assert.Equal(2, ((SelectResult)item.result).rowResults.Count);
            Assert.NotNull(result.nextSyncTime);
            Assert.Equal(new[] { "1001|Green tea|3.5", "1002|Rice ball|6" }, Rows("select uid, name, sellPrice from product order by uid"));
            Assert.Empty(logged);
        }

        /// <summary>
        /// With [UniqueField] the row is updated in place (columns the result lacks keep their values); without, it
        /// is replaced (a plain insert would break the table's own unique index).
        /// </summary>
        [Fact]
        public void PersistSelectResultUpsertsOnTheUniqueFieldsAndReplacesWithoutThem()
        {
            Join(typeof(SyncProduct), typeof(SyncChargeRuleCustomerCategory));
            local.executeSQL("create unique index rule_category on chargerulecustomercategory (ruleUid, customerCategoryUid)", null);

            SyncService.persistSelectResult("SyncProduct", Result(new[] { "uid", "name", "barcode" }, new object[] { 1001L, "Green tea", "6901" }));
            SyncService.persistSelectResult("SyncProduct", Result(new[] { "UID", "name" }, new object[] { 1001L, "Green tea 500ml" }));
            var fields = new[] { "ruleUserId", "ruleUid", "customerCategoryUid" };
            SyncService.persistSelectResult("SyncChargeRuleCustomerCategory", Result(fields, new object[] { 7L, 501L, 1L }));
            SyncService.persistSelectResult("SyncChargeRuleCustomerCategory", Result(fields, new object[] { 8L, 501L, 1L }));

            Assert.Equal(new[] { "1001|Green tea 500ml|6901" }, Rows("select uid, name, barcode from product"));
            Assert.Equal(new[] { "8|501|1" }, Rows("select ruleUserId, ruleUid, customerCategoryUid from chargerulecustomercategory"));
        }

        [Fact]
        public void RemoveDataPackageDeletesTheRowsOfItsConditionOnly()
        {
            Join(typeof(SyncChargeRuleCustomerCategory));
            SyncService.persistSelectResult("SyncChargeRuleCustomerCategory", Result(new[] { "ruleUid", "customerCategoryUid" },
                new object[] { 501L, 1L }, new object[] { 501L, 2L }, new object[] { 502L, 3L }, new object[] { 503L, 4L }));
            var mapping = SyncConfigurationContainer.instance.get("SyncChargeRuleCustomerCategory").Single();

            SyncService.removeDataPackage(local, mapping, Package("ruleUid", "501", "503"));
            SyncService.removeDataPackage(local, mapping, new DynamicCondition());

            Assert.Equal(new[] { "502|3" }, Rows("select ruleUid, customerCategoryUid from chargerulecustomercategory"));
        }

        [Fact]
        public void RemovingAProductPackageDeletesTheRowsLinkedByForeignKey()
        {
            Join(typeof(SyncProduct), typeof(SyncProductImage), typeof(SyncProductExtBarcodes));
            ServerRows<SyncProduct>("[{\"uid\":1001},{\"uid\":1002}]");
            ServerRows<SyncProductImage>("[{\"uid\":1,\"productUid\":1001},{\"uid\":2,\"productUid\":1001},{\"uid\":3,\"productUid\":1002}]");
            ServerRows<SyncProductExtBarcodes>("[{\"productUid\":1001,\"extBarcode\":\"a\"},{\"productUid\":1002,\"extBarcode\":\"b\"}]");
            SyncService.consume(SyncService.buildSyncDefinition("1",
                SyncDSL.select<SyncProduct>(), SyncDSL.select<SyncProductImage>(), SyncDSL.select<SyncProductExtBarcodes>()));

            SyncService.consume(SyncService.buildSyncDefinition("1", Package("uid", "1001"), SyncDSL.delete<SyncProduct>()));

            Assert.Equal(new[] { "1002" }, Rows("select uid from product"));
            Assert.Equal(new[] { "3|1002" }, Rows("select uid, productUid from productimage"));
            Assert.Equal(new[] { "1002|b" }, Rows("select productUid, extBarcode from productextbarcodes"));
            Assert.Empty(logged);
        }

        [Fact]
        public void AnItemWhoseSqlFailsIsLoggedAndTheNextItemStillRuns()
        {
            Join(typeof(SyncProduct));
            SyncConfigurationContainer.instance.add(Mapping.of(typeof(SyncCate)));
            ServerRows<SyncCate>("[{\"productUid\":1001,\"sellState\":1}]");
            ServerRows<SyncProduct>("[{\"uid\":1001,\"name\":\"Green tea\"}]");

            var result = SyncService.consume(SyncService.buildSyncDefinition("1", SyncDSL.select<SyncCate>(), SyncDSL.select<SyncProduct>()));

            var error = Assert.Single(logged);
            Assert.Contains("cate", error.Message);
            Assert.Same(error, result.getContext(Consumer_Fields.EXCEPTION_ON_SYNC_DEFINITION_ITEM));
            Assert.Equal(2, Assert.Single(result.syncDefinitionItemExecuteResult).itemId);
            Assert.Equal(new[] { "1001|Green tea" }, Rows("select uid, name from product"));
        }
    }
}
