using System.Linq;
using cn.dalrerio.peltalin.checkout.discount;
using cn.dalrerio.peltalin.checkout.vo;
using Xunit;
using static PeltaLin.Tests.Checkout.CheckoutDatabase;

namespace PeltaLin.Tests.Checkout
{
    /// <summary>
    /// The client's library calls on a basket of coffee (2 × 20.00, 20 percent off), bread
    /// (2 × 10.00, buy two and get a cake free) and cake (2 × 15.55), with 5.00 back for 15.00
    /// spent, a point per 10.00 and 100 points worth 1.00.
    /// </summary>
    [Collection("checkout")]
    public class CheckoutJobTests : System.IDisposable
    {
        private readonly CheckoutDatabase db = new CheckoutDatabase();

        public CheckoutJobTests()
        {
            db.Rule(11, "PromotionProductDiscount", "coffee");
            db.Rule(12, "PromotionGift", "gift");
            db.Rule(13, "PromotionCashBack", "cashback");
            db.Execute("insert into promotionproductdiscount (promotionRuleUid, productUid, discount, discountType, requireAmount) values (11, 1, 80, 1, 0);" +
                       "insert into promotiongift (promotionRuleUid, basketProductsAndCount, giftProductsAndCount, limitTimes, promotionType) values (12, '2:2', '3:1', 1, 0);" +
                       "insert into promotioncashback (uid, promotionRuleUid, requireAmount, backAmount, stackableQuantity) values (23, 13, 15, 5, 1);" +
                       "insert into customerpointrule (uid, enablePointReward, pointRewardType, amountExchangePoint, enablePointExchange, pointExchangeType, pointExchangeAmount, amountToExchange, discountNoPoint, barcodeProductPoint, lessDiscountNotPoint) values (31, 1, 1, 10, 1, 1, 100, 1, 0, 0, 0);");
        }

        public void Dispose()
        {
            db.Dispose();
        }

        private static DiscountContext Basket()
        {
            DiscountContext context = Context(Item(1, 20.00m, 2), Item(2, 10.00m, 2), Item(3, 15.55m, 2));
            context.RoundingType = RoundingType.WIPE_ZERO_FEN;
            context.Customer.Uid = 501;
            context.Customer.CustomerCategoryIsPoint = 1;
            context.Customer.Point = 500;
            return context;
        }

        [Fact]
        public void DiscountsTotalsAndRounding()
        {
            DiscountResult result = Calculate(Basket());

            var lines = result.DiscountBasketItems.Select(i => i.ProductUid + ":" + i.Quantity + ":" + i.TotalBasketAmount).ToList();
            Assert.Equal(new[] { "1:2:32.00", "2:2:20.00", "3:1:10.55", "3:1:0.00" }, lines);
            Assert.Equal(62.55m, result.TotalAmountWithoutRounding);
            Assert.Equal(0.05m, result.Rounding);
            Assert.Equal(62.50m, result.TotalAmount);
            Assert.Equal(DiscountType.PROMOTION_GIFT, result.DiscountBasketItems[3].DiscountComposites.Single().DiscountType);
        }

        [Fact]
        public void PunchCouponForASaleOverItsMinimum()
        {
            db.Rule(96, "PromotionProductDiscount", "next tea half price", "promotionCouponUid=901");
            db.Execute("insert into promotioncoupon (uid, enable, name, startDate, endDate, printable, printingRequireAmount, requiredAmount, codeLength) values (901, 1, 'next tea half price', '2026-01-01', '2027-01-01', 1, 1, 50, 8);");

            Coupon punched = Calculate(Basket()).PunchCoupon;
            Assert.Equal(901, punched.PromotionCoupon.Uid);
            Assert.Matches("^[0-9]{8}$", punched.Code);
            // Two breads, 20.00, stay under the 50.00.
            Assert.Null(Calculate(Context(Item(2, 10.00m, 2))).PunchCoupon);
        }

        [Fact]
        public void OffersSwitchedOffAndCombined()
        {
            DiscountContext context = Basket();
            ExpectedMatchingRule offers = DiscountSelector.Instance.getEnableDiscountRules(context);
            Assert.Equal(new[] { "12:15.55", "11:8.00", "13:5.00" }, offers.ExpectedRuleItems.Select(i => i.RuleUid + ":" + i.DiscountMoney.ToString("0.00")).ToArray());
            Assert.Equal(62.50m, offers.TotalAmount);

            // The cashier switches the gift off: the cakes pay, and the cash-back moves onto one.
            context = Basket();
            context.ExpectedRule = offers;
            ExpectedMatchingRuleItem gift = offers.matchRuleItem(DiscountModelType.PROMOTION_GIFT, 12);
            gift.Selected = false;
            offers.OperateExpectedRuleItem = gift;
            DiscountSelector.Instance.setEffectDiscountRules(context);
            Assert.Equal(78.10m, offers.TotalAmount);

            // On again.
            context = Basket();
            context.ExpectedRule = offers;
            gift.Selected = true;
            offers.OperateExpectedRuleItem = gift;
            DiscountSelector.Instance.setEffectDiscountRules(context);
            Assert.Equal(62.50m, offers.TotalAmount);

            context = Basket();
            context.ExpectedRule = offers;
            bool overLimit;
            var combinations = DiscountSelector.Instance.getCombineExpectedRules(context, out overLimit);
            Assert.False(overLimit);
            // All three together is the cheapest way.
            CombineResult best = combinations.OrderBy(c => c.TotalMoney).First();
            Assert.Equal(3, best.ExpectedItems.Count);
            Assert.Equal(62.55m, best.TotalMoney);
        }

        [Fact]
        public void ExchangeAppliesTheBackOfficesPoints()
        {
            DiscountContext context = Basket();
            context.ApplyCustomerPoint = true;
            context.ApplyPointExchangeMoney = true;
            context.ExpectedRule.addIfNotMatch(DiscountModelType.CUSTOMER_POINT_EXCHANGE_PRODUCT, 0L);
            DiscountSelector.Instance.exchangeDiscountRules(context);
            // 500 points pay 5.00 of 62.55; 57.55 is wiped to 57.50.
            Assert.Equal(57.50m, context.ExpectedRule.TotalAmount);
        }

        [Fact]
        public void GiftStillClaimable()
        {
            DiscountContext context = Context(Item(2, 10.00m, 2));
            var matches = PromotionMatchCalculator.Instance.calculate(context, null);
            PromotionGiftMatch match = Assert.IsType<PromotionGiftMatch>(Assert.Single(matches));
            Assert.Equal(1m, match.GiftWithFixed[3]);
        }

        [Fact]
        public void PointsEarnedAndUsable()
        {
            DiscountContext context = Basket();
            DiscountResult result = Calculate(context);
            Assert.Equal(6m, new CustomerPointCalculator(context, result).calculatePoint());

            context = Basket();
            context.ApplyCustomerPoint = true;
            CustomerPointUseResult use = CustomerPointExchangeCalculator.Instance.getCustomerPointUseResult(DiscountModelType.CUSTOMER_POINT_EXCHANGE_MONEY, context);
            Assert.Equal(500m, use.UsePoint);
            Assert.Equal(5.00m, use.DeductMoney);
        }

        [Fact]
        public void StoppedBySessionId()
        {
            DiscountContext context = Basket();
            context.SessionId = 77;
            DiscountController.Instance.AddContext(context);
            DiscountController.Instance.StopBySessionId(77);
            Assert.Throws<StopCalculateException>(() => Calculate(context));
        }

        [Fact]
        public void AmountsUsedPerRule()
        {
            DiscountContext context = Basket();
            DiscountResult result = Calculate(context);
            var used = result.getPromotionRuleConfigurationCount()
                .Where(c => c.Configuration.PromotionRule.Uid > 0)
                .ToDictionary(c => c.Configuration.PromotionRule.Uid, c => c.getUsedPromotionDiscountMoney());
            Assert.Equal(8.00m, used[11]);
            Assert.Equal(15.55m, used[12]);
            Assert.Equal(5.00m, used[13]);
        }

        [Fact]
        public void AmountsUsedPerCoupon()
        {
            db.Rule(95, "PromotionProductDiscount", "tea coupon", "promotionCouponUid=900");
            db.Execute("insert into promotioncoupon (uid, enable, name, startDate, endDate) values (900, 1, 'tea coupon', '2026-01-01', '2027-01-01');" +
                       "insert into promotionproductdiscount (promotionRuleUid, productUid, discount, discountType, requireAmount) values (95, 4, 50, 1, 0);");
            DiscountContext context = Context(Item(4, 10.00m, 2));
            Coupon coupon = new Coupon { Code = "C1", PromotionCouponUid = 900 };
            context.DiscountCredential.Coupons.Add(coupon);
            DiscountResult result = Calculate(context);
            // The coupon halves the two teas: 10.00 of 20.00.
            var used = result.getPromotionRuleConfigurationCount().Single(c => c.Configuration.PromotionRule.Uid == 95).getUsedCouponDiscountMoneys();
            Assert.Equal(10.00m, used[coupon]);
        }
    }
}
