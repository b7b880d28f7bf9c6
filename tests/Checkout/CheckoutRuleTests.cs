using System;
using System.Collections.Generic;
using System.Linq;
using cn.dalrerio.peltalin.checkout.discount;
using cn.dalrerio.peltalin.checkout.vo;
using Xunit;
using static PeltaLin.Tests.Checkout.CheckoutDatabase;

namespace PeltaLin.Tests.Checkout
{
    /// <summary>
    /// The rules the jobs rest on, each on a database holding only its own rules.
    /// </summary>
    [Collection("checkout")]
    public class CheckoutRuleTests : IDisposable
    {
        private readonly CheckoutDatabase db = new CheckoutDatabase();

        public void Dispose()
        {
            db.Dispose();
        }

        private static decimal[] Pays(DiscountResult result)
        {
            return result.DiscountBasketItems.Select(i => i.TotalBasketAmount).ToArray();
        }

        #region each promotion kind

        [Fact]
        public void Combo_SetSoldAtComboPrice()
        {
            db.Rule(41, "PromotionCombo", "combo");
            db.Execute("insert into promotioncombogroup (uid, promotionRuleUid, comboPrice) values (51, 41, 15);" +
                       "insert into promotioncombo (uid, groupUid, productUid, productQuantity) values (1, 51, 1, 1), (2, 51, 2, 1);");
            DiscountResult result = Calculate(Context(Item(1, 10m, 2), Item(2, 8m, 1)));
            // One set: 10 + 8 at 15 (3.00 off shared 1.67 / 1.33); the second coffee pays in full.
            Assert.Equal(new[] { 10m, 8.33m, 6.67m }, Pays(result).OrderByDescending(p => p).ToArray());
            Assert.Equal(25.00m, result.TotalAmount);
        }

        [Fact]
        public void Gradient_HighestTierReached()
        {
            db.Rule(42, "PromotionGradientDiscount", "gradient");
            db.Execute("insert into promotiongradientdiscount (uid, promotionRuleUid, discountType, preferentialType) values (52, 42, 1, 1);" +
                       "insert into promotiongradientdiscountitem (promotiongradientdiscountUid, requireQuantity, discount) values (52, 2, 90), (52, 3, 80), (52, 5, 50);");
            Assert.Equal(24.00m, Calculate(Context(Item(1, 10m, 3))).TotalAmount);
            Assert.Equal(10.00m, Calculate(Context(Item(1, 10m, 1))).TotalAmount);
        }

        [Fact]
        public void SecondHalfPrice_CheaperOfEachPair()
        {
            db.Rule(43, "PromotionSecondProductHalfPrice", "half");
            db.Execute("insert into promotionsecondproducthalfpricegroup (uid, promotionRuleUid, secondProductDiscount) values (53, 43, 50);" +
                       "insert into promotionsecondproducthalfprice (productUid, promotionSecondProductHalfPriceGroupUid) values (1, 53), (2, 53);");
            // Pairs from the dearest down: 12 with 10 (5.00), and 8 stays alone.
            DiscountResult result = Calculate(Context(Item(1, 12m, 1), Item(2, 10m, 1), Item(3, 8m, 1)));
            Assert.Equal(25.00m, result.TotalAmount);
            Assert.Equal(5.00m, result.DiscountBasketItems.Single(i => i.ProductUid == 2).TotalBasketAmount);
        }

        [Fact]
        public void CashBack_StacksUpToItsLimit()
        {
            db.Rule(44, "PromotionCashBack", "cashback");
            db.Execute("insert into promotioncashback (uid, promotionRuleUid, requireAmount, backAmount, stackableQuantity) values (54, 44, 10, 2, 3);");
            Assert.Equal(39.00m, Calculate(Context(Item(1, 15m, 3))).TotalAmount);
            Assert.Equal(17.00m, Calculate(Context(Item(1, 19m, 1))).TotalAmount);
            Assert.Equal(9.00m, Calculate(Context(Item(1, 9m, 1))).TotalAmount);
        }

        [Fact]
        public void ProductDiscount_SpecialPrice()
        {
            db.Rule(45, "PromotionProductDiscount", "special");
            db.Execute("insert into promotionproductdiscount (promotionRuleUid, productUid, discount, discountPrice, discountType, requireAmount) values (45, 1, 0, 7, 2, 0);");
            Assert.Equal(new[] { 14.00m, 5.00m }, Pays(Calculate(Context(Item(1, 10m, 2), Item(2, 5m, 1)))));
        }

        [Fact]
        public void Redemption_PackageForRedemptionPriceOnceAmountReached()
        {
            db.Rule(46, "PromotionProductRedemption", "redemption");
            db.Execute("insert into promotionproductredemptiongroup (uid, promotionRuleUid, requireType, requireTotalAmount, redemptionPrice) values (56, 46, 1, 30, 1);" +
                       "insert into promotionoptionpackage (uid, optionQuantity) values (66, 1);" +
                       "insert into promotionproductredemptionnew (uid, promotionRuleUid, promotionProductRedemptionGroupUid, productUid, promotionOptionPackageUid) values (76, 46, 56, 9, 66);");
            Assert.Equal(31.00m, Calculate(Context(Item(1, 10m, 3), Item(9, 6m, 1))).TotalAmount);
            Assert.Equal(26.00m, Calculate(Context(Item(1, 10m, 2), Item(9, 6m, 1))).TotalAmount);

            // Still claimable when the amount is reached and the product is not in the basket.
            var match = Assert.IsType<PromotionRedemptionMatch>(Assert.Single(PromotionMatchCalculator.Instance.calculate(Context(Item(1, 10m, 3)), null)));
            Assert.Equal(1m, match.GetOptionQuantity());
        }

        [Fact]
        public void Redemption_ProductWithoutPackageIsItsOwnPackageOfOne()
        {
            db.Rule(46, "PromotionProductRedemption", "redemption");
            db.Execute("insert into promotionproductredemptiongroup (uid, promotionRuleUid, requireType, requireTotalAmount, redemptionPrice) values (56, 46, 1, 30, 1);" +
                       "insert into promotionproductredemptionnew (uid, promotionRuleUid, promotionProductRedemptionGroupUid, productUid, promotionOptionPackageUid) values (76, 46, 56, 9, 0);");
            Assert.Equal(31.00m, Calculate(Context(Item(1, 10m, 3), Item(9, 6m, 1))).TotalAmount);
        }

        [Fact]
        public void Redemption_ByQuantityInTheOtherRule()
        {
            db.Rule(47, "PromotionProductRedemption", "redemption by units");
            db.Execute("insert into promotionproductredemptiongroup (uid, promotionRuleUid, requireType, requireTotalAmount, redemptionPrice) values (57, 47, 2, 3, 2);" +
                       "insert into promotionoptionpackage (uid, optionQuantity) values (67, 1);" +
                       "insert into promotionproductredemptionnew (uid, promotionRuleUid, promotionProductRedemptionGroupUid, productUid, promotionOptionPackageUid) values (77, 47, 57, 9, 67);");
            Assert.Equal(5.00m, Calculate(Context(Item(1, 1m, 3), Item(9, 6m, 1))).TotalAmount);
            Assert.Equal(8.00m, Calculate(Context(Item(1, 1m, 2), Item(9, 6m, 1))).TotalAmount);
        }

        #endregion

        #region stacking and sharing

        [Theory]
        [InlineData(1, 7.20)]
        [InlineData(0, 8.00)]
        public void Stacking_MemberDiscountOnlyWhereThePromotionAllowsIt(int enjoyCustomerDiscount, double pays)
        {
            db.Rule(48, "PromotionProductDiscount", "coffee", "enjoyCustomerDiscount=" + enjoyCustomerDiscount);
            db.Execute("insert into promotionproductdiscount (promotionRuleUid, productUid, discount, discountType, requireAmount) values (48, 1, 80, 1, 0);");
            NormalBasketItem coffee = Item(1, 10m, 1);
            coffee.CustomerDiscount = 90;
            DiscountContext context = Context(coffee);
            context.Customer.Uid = 501;
            context.Customer.EnableDiscount = true;
            Assert.Equal((decimal)pays, Calculate(context).TotalAmount);
        }

        /// <summary>Three of product 1 at 10.00 for a member with the points, exchanging them for products and money.</summary>
        private static DiscountContext PointExchangeContext(decimal points)
        {
            DiscountContext context = Context(Item(1, 10m, 3));
            context.Customer.Uid = 501;
            context.Customer.CustomerCategoryIsPoint = 1;
            context.Customer.Point = points;
            context.ApplyCustomerPoint = true;
            context.ApplyPointExchangeProductAndMoneyRule = true;
            return context;
        }

        [Fact]
        public void PointExchange_ProductAndMoneyOnlyWhereThePointsPayTheWholeQuantity()
        {
            db.Execute("insert into customerpointexchangeproductandmoney (uid, userId, pointExchangeRuleUid, productUid, requirePoint, requireMoney, beginDateTime, endDateTime) values (61, 1, 71, 1, 100, 1, '2026-01-01 00:00:00', '2027-01-01 00:00:00');");
            DiscountContext context = PointExchangeContext(200);
            ExpectedMatchingRuleItem exchange = context.ExpectedRule.addIfNotMatch(DiscountModelType.CUSTOMER_POINT_EXCHANGE_PRODUCT_AND_MONEY, 71);
            exchange.Selected = true;
            exchange.BindItems.Add(new ExpectedMatchingBindItem(1, new List<ExpectedMatchingBasketItem> { new ExpectedMatchingBasketItem(1, 1, 3) }));
            // Three take 300 points, more than the member's 200: none is exchanged.
            Assert.Equal(30m, Calculate(context).TotalAmount);
        }

        [Fact]
        public void PointExchange_AnExchangeThatLeavesTooFewPointsStillCountsAgainstTheRulesLimit()
        {
            // One exchange per member; the first item takes 100 points, a second would take 10.
            db.Execute("insert into customerpointexchangerule (uid, userId, giftType, giftUid, giftQuantity, exchangePersonLimit, enable) values (81, 1, 0, 1, 1, 1, 1);" +
                       "insert into customerpointexchangeruleitem (uid, userId, customerPointExchangeRuleUid, giftQuantity, pointToExchange) values (91, 1, 81, 1, 100), (92, 1, 81, 1, 10);");
            DiscountContext context = PointExchangeContext(150);
            Assert.Equal(20m, Calculate(context).TotalAmount);
        }

        [Fact]
        public void PrivilegeCard_OnlyTheCardsOwnUsesCountAgainstItsLimit()
        {
            // Two cards, each once a day and not used today, each for its own 80 percent rule.
            db.Rule(101, "PrivilegeCardDiscount", "card one");
            db.Rule(102, "PrivilegeCardDiscount", "card two");
            db.Execute("insert into promotionproductdiscount (promotionRuleUid, productUid, discount, discountType, requireAmount) values (101, 1, 80, 1, 0), (102, 2, 80, 1, 0);");
            DiscountContext context = Context(Item(1, 10m, 1), Item(2, 10m, 1));
            context.Customer.Uid = 501;
            context.CustomerPrivilegeLimits = new List<CustomerPrivilegeLimit>();
            for (long card = 1; card <= 2; card++)
            {
                context.DiscountCredential.CustomerPrivilegeCards.Add(new CustomerPrivilegeCard
                {
                    uid = card, usageLimitType = 1, usageLimitTimes = 1,
                    items = new List<CustomerPrivilegeCardItem> { new CustomerPrivilegeCardItem { id = 10 + card, cardUid = card, targetRuleUid = 100 + card } }
                });
                context.CustomerPrivilegeLimits.Add(new CustomerPrivilegeLimit { CardUid = card, CardItemId = 10 + card });
            }
            Assert.Equal(16m, Calculate(context).TotalAmount);
        }

        [Fact]
        public void Payment_SurchargeRecordsItsRateInPercent()
        {
            DiscountContext context = Context(Item(1, 100m, 1));
            context.AdditionalRatePriceItems = new List<AdditionalRatePriceItem> { new AdditionalRatePriceItem { Name = "card fee", Rate = 5 } };
            DiscountResult result = Calculate(context);
            Assert.Equal(105m, result.TotalAmount);
            DiscountComposite surcharge = result.DiscountBasketItems.Single().DiscountComposites.Single(c => c.DiscountCompositeGroup.DiscountModel.DiscountModelType == DiscountModelType.PAYMENT_DISCOUNT);
            Assert.Equal(105m, surcharge.Discount);
        }

        [Fact]
        public void Sharing_OrderShareRuleLetsCashBackJoinTheProductDiscount()
        {
            db.Rule(49, "PromotionProductDiscount", "coffee");
            db.Rule(50, "PromotionCashBack", "cashback");
            db.Execute("insert into promotionproductdiscount (promotionRuleUid, productUid, discount, discountType, requireAmount) values (49, 1, 80, 1, 0);" +
                       "insert into promotioncashback (uid, promotionRuleUid, requireAmount, backAmount, stackableQuantity) values (60, 50, 10, 3, 1);");
            // Without a share rule the discounted coffee takes no cash-back.
            Assert.Equal(16.00m, Calculate(Context(Item(1, 10m, 2))).TotalAmount);

            db.Execute("insert into userconfig (userId, configTypeNumber, configValue) values (1, 1088, '2');" +
                       "insert into promotionsharerule (uid, name, type, promotionType, promotionRuleUid, productStack, status, createdDatetime) values (80, 'share', 1, 'PromotionCashBack', 50, 1, 1, '2026-01-01 00:00:00');" +
                       "insert into promotionshareruleorder (uid, shareRuleUid, promotionType, promotionRuleUid, sameTypeShare) values (81, 80, 'PromotionProductDiscount', 49, 1), (82, 80, 'PromotionCashBack', 50, 1);");
            Assert.Equal(13.00m, Calculate(Context(Item(1, 10m, 2))).TotalAmount);
        }

        [Theory]
        [InlineData("2026-01-01 00:00:00")]
        [InlineData("2026-12-13 09:00:00")]
        public void Sharing_SuperRuleLetsCashBackStackOnTheProductDiscount(string cashBackStart)
        {
            db.Rule(49, "PromotionProductDiscount", "coffee");
            db.Rule(50, "PromotionCashBack", "cashback");
            db.Execute("update promotionrule set startDatetime = '" + cashBackStart + "' where uid = 50;" +
                       "insert into promotionproductdiscount (promotionRuleUid, productUid, discount, discountType, requireAmount) values (49, 1, 80, 1, 0);" +
                       "insert into promotioncashback (uid, promotionRuleUid, requireAmount, backAmount, stackableQuantity) values (60, 50, 10, 3, 1);" +
                       "insert into userconfig (userId, configTypeNumber, configValue) values (1, 1088, '1');" +
                       "insert into promotionsuperrule (uid, userId, promotionType, promotionRuleUid, promotionRuleUserId, superPromotionType, levelType, superType) values (70, 1, 'PromotionCashBack', 50, 1, 'PromotionProductDiscount', 2, 1);");
            // The rule starts before the sale's time, on the sale's day or before it.
            Assert.Equal(13.00m, Calculate(Context(Item(1, 10m, 2))).TotalAmount);
        }

        #endregion

        #region rounding

        [Theory]
        [InlineData(RoundingType.NONE, 10.55, 0)]
        [InlineData(RoundingType.ROUNDING_JIAO, 10.60, -0.05)]
        [InlineData(RoundingType.WIPE_ZERO_FEN, 10.50, 0.05)]
        [InlineData(RoundingType.WIPE_ZERO_JIAO, 10.00, 0.55)]
        [InlineData(RoundingType.ROUNDING_YUAN, 11.00, -0.45)]
        public void Rounding_ByType(RoundingType roundingType, double total, double rounding)
        {
            DiscountContext context = Context(Item(1, 10.55m, 1));
            context.RoundingType = roundingType;
            DiscountResult result = Calculate(context);
            Assert.Equal((decimal)total, result.TotalAmount);
            Assert.Equal((decimal)rounding, result.Rounding);
        }

        [Fact]
        public void Rounding_SharedIntoTheLines()
        {
            DiscountContext context = Context(Item(1, 10.55m, 1), Item(2, 5.25m, 1));
            context.RoundingType = RoundingType.WIPE_ZERO_JIAO;
            context.IsShareRounding = true;
            DiscountResult result = Calculate(context);
            Assert.Equal(15.00m, result.TotalAmount);
            Assert.Equal(15.00m, Pays(result).Sum());
        }

        #endregion

        #region service fee

        [Theory]
        [InlineData(null, 1.60, 17.60)]
        [InlineData("1", 2.00, 18.00)]
        public void ServiceFee_OnTheDiscountedLinesUnlessConfig151(string config151, double fee, double total)
        {
            db.Rule(91, "PromotionProductDiscount", "coffee");
            db.Execute("insert into promotionproductdiscount (promotionRuleUid, productUid, discount, discountType, requireAmount) values (91, 1, 80, 1, 0);");
            if (config151 != null)
            {
                db.Execute("insert into userconfig (userId, configTypeNumber, configValue) values (1, 151, '" + config151 + "');");
            }
            DiscountContext context = Context(Item(1, 10m, 2));
            context.ServiceFeeRate = 10;
            DiscountResult result = Calculate(context);
            Assert.Equal((decimal)fee, result.ServiceFee);
            Assert.Equal((decimal)total, result.TotalAmount);
        }

        #endregion

        #region time

        [Theory]
        [InlineData("cronTimeRanges='08:00-10:00'", 10.00)]
        [InlineData("cronTimeRanges='11:00-13:00'", 8.00)]
        [InlineData("excludeDateTime='2026-12-13'", 10.00)]
        [InlineData("excludeDateTime='2026-12-01~2026-12-10'", 8.00)]
        [InlineData("cronExpression='* * * ? * MON'", 10.00)]
        [InlineData("cronExpression='0 0 0 ? * SUN'", 8.00)]
        [InlineData("startDatetime='2026-12-13 13:00:00'", 10.00)]
        public void Time_RuleOnlyInItsTime(string column, double pays)
        {
            string[] parts = column.Split(new[] { '=' }, 2);
            db.Rule(90, "PromotionProductDiscount", "timed");
            db.Execute("update promotionrule set " + parts[0] + " = " + parts[1] + " where uid = 90;" +
                       "insert into promotionproductdiscount (promotionRuleUid, productUid, discount, discountType, requireAmount) values (90, 1, 80, 1, 0);");
            Assert.Equal((decimal)pays, Calculate(Context(Item(1, 10m, 1))).TotalAmount);
        }

        #endregion
    }
}
