using System;
using System.Data.SQLite;
using System.IO;
using cn.dalrerio.peltalin.checkout.data;
using cn.dalrerio.peltalin.checkout.discount;
using cn.dalrerio.peltalin.checkout.vo;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Tests.Checkout
{
    /// <summary>
    /// A fresh client database with the engine's schema, set as the engine's data, as the client
    /// does; the tests fill it with their rules. Deleted on dispose.
    /// </summary>
    public sealed class CheckoutDatabase : IDisposable
    {
        public static readonly DateTime Now = new DateTime(2026, 12, 13, 12, 0, 0);

        private readonly string path = Path.Combine(Path.GetTempPath(), "checkout-" + Guid.NewGuid().ToString("N") + ".db");

        public CheckoutDatabase()
        {
            DBHelper.DatabasePath = path;
            Execute(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema", "checkout.sql")));
            DataProviderManager.DataProvider = new SQLiteDataProvider();
        }

        public void Execute(string sql)
        {
            using (var connection = new SQLiteConnection("Data Source=" + path))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>A running promotion rule of the type; extra columns as "name=value, ...".</summary>
        public void Rule(long uid, string type, string name, string columns = null)
        {
            string names = "uid, userId, type, enable, name, startDatetime, endDatetime, ruleScope";
            string values = uid + ", 1, '" + type + "', 1, '" + name + "', '2026-01-01 00:00:00', '2027-01-01 00:00:00', 0";
            if (columns != null)
            {
                foreach (string pair in columns.Split(new[] { ", " }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] parts = pair.Split(new[] { '=' }, 2);
                    names += ", " + parts[0];
                    values += ", " + parts[1];
                }
            }
            Execute("insert into promotionrule (" + names + ") values (" + values + ")");
        }

        public static DiscountContext Context(params BasketItem[] items)
        {
            DiscountContext context = new DiscountContext();
            context.UserId = 1;
            context.RootUserId = 1;
            context.DiscountDate = Now;
            context.Basket.BasketItems.AddRange(items);
            return context;
        }

        public static NormalBasketItem Item(long productUid, decimal price, decimal quantity, long categoryUid = 1)
        {
            NormalBasketItem item = new NormalBasketItem(productUid, "P" + productUid, price, quantity);
            item.BatchUid = productUid;
            item.CategoryUid = categoryUid;
            item.Barcode = "690000" + productUid;
            item.IsPoint = 1;
            return item;
        }

        /// <summary>The discount calculation as the client runs it.</summary>
        public static DiscountResult Calculate(DiscountContext context)
        {
            AttachCalculator.Instance.attachBeforeCalculate(context);
            DiscountResult result = DiscountService.Instance.calculateWithRules(context, DiscountRegistrator.Instance.initDiscountHandlerContext(context));
            AttachCalculator.Instance.attachAfterCalculate(context, result);
            return result;
        }

        public void Dispose()
        {
            SQLiteConnection.ClearAllPools();
            try
            {
                File.Delete(path);
            }
            catch (IOException)
            {
            }
        }
    }
}
