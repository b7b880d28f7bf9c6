using System;
using System.Collections.Generic;
using System.IO;
using cn.dalrerio.peltalin.sync;
using cn.dalrerio.peltalin.sync.entity;
using PeltaLin.Domain.Services.Implementations;
using PeltaLin.Infrastructure.Data.Sqlite;

namespace SyncExample
{
    /// <summary>
    /// The POS client's part of a sync: a local database, products (unique by uid, upserted) and the customer
    /// categories of charge rules (no unique field, synced as data packages by ruleUid), synced from the server
    /// stand-in's files, synced again after the rows there changed, then one data package removed.
    /// Usage: SyncExample.exe [work folder]
    /// </summary>
    public static class Program
    {
        private static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "server");

        public static int Main(string[] args)
        {
            var work = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "sync-example");
            var server = Path.Combine(work, "server");
            var database = Path.Combine(work, "Sync.db");
            if (Directory.Exists(server)) Directory.Delete(server, true);
            if (File.Exists(database)) File.Delete(database);
            Directory.CreateDirectory(server);
            Console.WriteLine("local database: " + database);
            Console.WriteLine("sync server stand-in: " + server);

            ServerRows("before", server);
            using (var local = SyncStartup.Configure(database, server, new SyncExceptionLogger(),
                typeof(SyncProduct), typeof(SyncChargeRuleCustomerCategory)))
            {
                Sync();
                Print(local, "after the first sync");

                ServerRows("after", server);
                Sync();
                Print(local, "after the server's rows changed and a second sync");

                var package = Package("ruleUid", "502");
                Report("remove package ruleUid 502", SyncService.consume(SyncService.buildSyncDefinition("1", package, SyncDSL.delete<SyncChargeRuleCustomerCategory>())));
                Print(local, "after removing the data package of rule 502");
            }
            return 0;
        }

        private static void Sync()
        {
            Report("products", SyncService.consume(SyncService.buildSyncDefinition("1", SyncDSL.select<SyncProduct>())));
            Report("charge rule categories", SyncService.consume(SyncService.buildSyncDefinition("1", Package("ruleUid", "501", "502"),
                SyncDSL.select<SyncChargeRuleCustomerCategory>())));
        }

        private static DynamicCondition Package(string field, params string[] values)
        {
            return new DynamicCondition { multipleValuesConditions = new[] { new MultipleValuesCondition { filedName = field, values = new List<string>(values) } } };
        }

        /// <summary>The server stand-in's rows change: the files of one set are copied into its folder.</summary>
        private static void ServerRows(string set, string server)
        {
            foreach (var file in Directory.GetFiles(Path.Combine(Data, set), "*.json"))
            {
                File.Copy(file, Path.Combine(server, Path.GetFileName(file)), true);
            }
            Console.WriteLine();
            Console.WriteLine("server rows: " + set);
        }

        private static void Report(string what, ConsumptionResult result)
        {
            foreach (var item in result.syncDefinitionItemExecuteResult)
            {
                var rows = item.result is cn.dalrerio.peltalin.sync.query.SelectResult select ? select.rowResults.Count + " rows" : "no rows";
                Console.WriteLine("  sync " + what + ": item " + item.itemId + " " + item.entityName + ", " + rows + " from the server");
            }
            if (result.getContext(cn.dalrerio.peltalin.sync.subscription.Consumer_Fields.EXCEPTION_ON_SYNC_DEFINITION_ITEM) is Exception e)
                Console.WriteLine("  sync " + what + " failed: " + e.Message);
        }

        private static void Print(SyncSQLExecutor local, string when)
        {
            Console.WriteLine("local rows " + when + ":");
            foreach (var row in local.query("select uid, name, sellPrice from product order by uid", null))
                Console.WriteLine("  product  " + string.Join(" | ", row.values));
            foreach (var row in local.query("select ruleUid, customerCategoryUid from chargerulecustomercategory order by ruleUid, customerCategoryUid", null))
                Console.WriteLine("  chargerulecustomercategory  " + string.Join(" | ", row.values));
        }
    }
}
