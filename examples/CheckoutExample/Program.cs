using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using cn.dalrerio.peltalin.checkout.data;
using cn.dalrerio.peltalin.checkout.discount;
using cn.dalrerio.peltalin.checkout.vo;
using PeltaLin.Domain.Objects;

namespace CheckoutExample
{
    /// <summary>
    /// Does the client's part of a checkout: fills a database with a few rules, sets the engine's
    /// data provider, builds a basket of three products for a member and runs the library calls
    /// the client makes: the offers, the discount and the punch coupon it earns, the offers still
    /// claimable, the points, a stop and the amounts each rule used.
    /// Usage: CheckoutExample [database file]
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string database = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "checkout-example.db");
            File.Delete(database);
            DBHelper.DatabasePath = database;
            Seed(database);
            DataProviderManager.DataProvider = new SQLiteDataProvider();

            DiscountContext context = NewContext();
            Console.WriteLine("Basket:");
            foreach (NormalBasketItem item in context.Basket.BasketItems)
            {
                Console.WriteLine("  {0,-8} {1,6:0.00} x {2}", item.Name, item.SellPrice, item.Quantity);
            }

            // The offers that apply.
            ExpectedMatchingRule offers = DiscountSelector.Instance.getEnableDiscountRules(context);
            Console.WriteLine("Offers:");
            foreach (ExpectedMatchingRuleItem offer in offers.ExpectedRuleItems)
            {
                Console.WriteLine("  {0,-30} {1,-28} selected={2} discount={3:0.00}", offer.RuleName, offer.DiscountType, offer.Selected, offer.DiscountMoney);
            }

            // The cashier switches the gift off and on again, then the combinations.
            ExpectedMatchingRuleItem gift = offers.matchRuleItem(DiscountModelType.PROMOTION_GIFT, 12);
            foreach (bool selected in new[] { false, true })
            {
                context = NewContext();
                context.ExpectedRule = offers;
                gift.Selected = selected;
                offers.OperateExpectedRuleItem = gift;
                DiscountSelector.Instance.setEffectDiscountRules(context);
                Console.WriteLine("Gift {0}: total {1:0.00}", selected ? "on" : "off", offers.TotalAmount);
            }
            context = NewContext();
            context.ExpectedRule = offers;
            bool overLimit;
            foreach (CombineResult combination in DiscountSelector.Instance.getCombineExpectedRules(context, out overLimit))
            {
                Console.WriteLine("  Combination {0,-60} {1,6:0.00}", string.Join(" + ", combination.ExpectedItems.Select(i => i.RuleName)), combination.TotalMoney);
            }
            // The back office's exchange: the member's points pay part of the sale.
            context = NewContext();
            context.ApplyCustomerPoint = true;
            context.ApplyPointExchangeMoney = true;
            context.ExpectedRule.addIfNotMatch(DiscountModelType.CUSTOMER_POINT_EXCHANGE_PRODUCT, 0L);
            DiscountSelector.Instance.exchangeDiscountRules(context);
            Console.WriteLine("With the back office's point exchange: total {0:0.00}", context.ExpectedRule.TotalAmount);

            // The discount.
            context = NewContext();
            DiscountResult result = Calculate(context);
            Console.WriteLine("Lines:");
            foreach (BasketItem item in result.DiscountBasketItems)
            {
                string discounts = string.Join(", ", item.DiscountComposites.Where(c => c.DiscountMoney != 0)
                    .Select(c => c.DiscountType + " -" + c.DiscountMoney.ToString("0.00")));
                Console.WriteLine("  {0,-8} x {1} original {2,6:0.00} pays {3,6:0.00}  {4}", item.Name, item.Quantity,
                    item.getTotalOriginalMoney(null), item.TotalBasketAmount, discounts);
            }
            Console.WriteLine("Total {0:0.00} (before rounding {1:0.00}, rounding {2:0.00}, service fee {3:0.00})",
                result.TotalAmount, result.TotalAmountWithoutRounding, result.Rounding, result.ServiceFee);
            Console.WriteLine("Punch coupon: {0}", result.PunchCoupon == null ? "none" : result.PunchCoupon.PromotionCoupon.Name + ", code " + result.PunchCoupon.Code);

            // Offers still claimable, on the basket alone and after the discount above.
            foreach (PromotionMatch match in PromotionMatchCalculator.Instance.calculate(NewContext(), null))
            {
                Console.WriteLine("Claimable: {0} (shown: {1})", match.GetTitle(), match.IsDisplay());
            }
            Console.WriteLine("Claimable after the discount: {0}", PromotionMatchCalculator.Instance.calculate(context, result).Count);

            // Points earned.
            Console.WriteLine("Points earned: {0:0.##}", new CustomerPointCalculator(context, result).calculatePoint());
            DiscountContext pointContext = NewContext();
            pointContext.ApplyCustomerPoint = true;
            CustomerPointUseResult use = CustomerPointExchangeCalculator.Instance.getCustomerPointUseResult(DiscountModelType.CUSTOMER_POINT_EXCHANGE_MONEY, pointContext);
            Console.WriteLine("Points usable: {0:0.##} pay {1:0.00}", use.UsePoint, use.DeductMoney);

            // The client stops a running calculation of its session.
            DiscountContext stopped = NewContext();
            stopped.SessionId = 77;
            DiscountController.Instance.AddContext(stopped);
            DiscountController.Instance.StopBySessionId(77);
            try
            {
                Calculate(stopped);
                Console.WriteLine("Session 77 not stopped");
            }
            catch (StopCalculateException)
            {
                Console.WriteLine("Session 77 stopped");
            }
            DiscountController.Instance.RemoveContext(stopped);

            // The amounts each rule used.
            foreach (DiscountConfiguration configuration in result.getPromotionRuleConfigurationCount().Where(c => c.getUsedDiscountMoney(null) != 0))
            {
                Console.WriteLine("Used by {0,-30} {1,6:0.00} ({2} times)", configuration.Configuration.PromotionRule.Name ?? configuration.DiscountModelType.ToString(),
                    configuration.getUsedDiscountMoney(null), configuration.UsedCount);
            }
            return 0;
        }

        private static DiscountResult Calculate(DiscountContext context)
        {
            AttachCalculator.Instance.attachBeforeCalculate(context);
            DiscountResult result = DiscountService.Instance.calculateWithRules(context, DiscountRegistrator.Instance.initDiscountHandlerContext(context));
            AttachCalculator.Instance.attachAfterCalculate(context, result);
            return result;
        }

        private static DiscountContext NewContext()
        {
            DiscountContext context = new DiscountContext();
            context.UserId = 1;
            context.RootUserId = 1;
            context.DiscountDate = new DateTime(2026, 12, 13, 12, 0, 0);
            context.RoundingType = RoundingType.WIPE_ZERO_FEN;
            context.Customer.Uid = 501;
            context.Customer.CustomerCategoryUid = 7;
            context.Customer.CustomerCategoryIsPoint = 1;
            context.Customer.Point = 100;
            context.Basket.BasketItems.Add(Item(1, "Coffee", 1, 20.00m, 2));
            context.Basket.BasketItems.Add(Item(2, "Bread", 2, 10.00m, 2));
            context.Basket.BasketItems.Add(Item(3, "Cake", 2, 15.55m, 2));
            return context;
        }

        private static NormalBasketItem Item(long productUid, string name, long categoryUid, decimal price, decimal quantity)
        {
            NormalBasketItem item = new NormalBasketItem(productUid, name, price, quantity);
            item.BatchUid = productUid;
            item.CategoryUid = categoryUid;
            item.Barcode = "69" + productUid.ToString("D11");
            item.IsPoint = 1;
            return item;
        }

        /// <summary>
        /// The rules: coffee at 80 percent, buy two breads and get a cake free, 5.00 back for
        /// 15.00 spent (once), for members a point per 10.00 and 100 points worth 1.00, and a punch
        /// coupon for a sale of 50.00 or more: tea half price next time.
        /// </summary>
        private static void Seed(string database)
        {
            string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema", "checkout.sql"));
            using (var connection = new SQLiteConnection("Data Source=" + database))
            {
                connection.Open();
                Execute(connection, schema);
                Execute(connection,
                    "insert into promotionrule (uid, userId, type, enable, name, startDatetime, endDatetime, enjoyCustomerDiscount, ruleScope) values " +
                    "(11, 1, 'PromotionProductDiscount', 1, 'Coffee 20% off', '2026-01-01 00:00:00', '2027-01-01 00:00:00', 0, 0)," +
                    "(12, 1, 'PromotionGift', 1, 'Two breads, a cake free', '2026-01-01 00:00:00', '2027-01-01 00:00:00', 0, 0)," +
                    "(13, 1, 'PromotionCashBack', 1, '5.00 back per 15.00', '2026-01-01 00:00:00', '2027-01-01 00:00:00', 0, 0);" +
                    "insert into promotionproductdiscount (uid, userId, promotionRuleUid, productUid, discount, discountType, requireAmount) values (21, 1, 11, 1, 80, 1, 0);" +
                    "insert into promotiongift (uid, userId, promotionRuleUid, basketProductsAndCount, giftProductsAndCount, basketProductOptionQuantity, giftProductOptionQuantity, limitTimes, promotionType) values (22, 1, 12, '2:2', '3:1', null, null, 1, 0);" +
                    "insert into promotioncashback (uid, userId, promotionRuleUid, requireAmount, backAmount, stackableQuantity) values (23, 1, 13, 15, 5, 1);" +
                    "insert into customerpointrule (uid, userId, enablePointReward, pointRewardType, amountExchangePoint, enablePointExchange, pointExchangeType, pointExchangeAmount, amountToExchange, discountNoPoint, barcodeProductPoint, lessDiscountNotPoint) values (31, 1, 1, 1, 10, 1, 1, 100, 1, 0, 0, 0);" +
                    "insert into promotionrule (uid, userId, type, enable, name, startDatetime, endDatetime, promotionCouponUid, enjoyCustomerDiscount, ruleScope) values (14, 1, 'PromotionProductDiscount', 1, 'Tea half price', '2026-01-01 00:00:00', '2027-01-01 00:00:00', 901, 0, 0);" +
                    "insert into promotionproductdiscount (uid, userId, promotionRuleUid, productUid, discount, discountType, requireAmount) values (24, 1, 14, 4, 50, 1, 0);" +
                    "insert into promotioncoupon (uid, userId, enable, name, startDate, endDate, printable, printingRequireCustomer, printingRequireAmount, requiredAmount, printingProductSelectionRuleUid, codeLength) values (901, 1, 1, 'Tea half price next time', '2026-01-01', '2027-01-01', 1, 0, 1, 50, 0, 8);");
            }
        }

        private static void Execute(SQLiteConnection connection, string sql)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }
    }
}
