/*
 * Rewrites discount composites so that part of each discount is booked as coupon income. For each
 * promotion rule configuration in the result, one of two routes applies. If the configuration's
 * coupon has income turned on, calConfiguration spreads the total coupon cost over its composites
 * in proportion to their DiscountMoney. Otherwise, for a THIRD_DISCOUNT configuration, each group
 * with a nonzero incomeAmount has each composite's income taken from its BusiDiscountMoney. Both
 * routes end in calComposite, which caches the earlier money, price and rate in the Busi fields,
 * lowers DiscountMoney by the income and passes the change to the basket item. If any composite
 * was rewritten, the result is flagged with IsOpenCache.
 */
using System.Collections.Generic;
using cn.dalrerio.peltalin.checkout.vo;
using cn.dalrerio.peltalin.checkout.util;


namespace cn.dalrerio.peltalin.checkout.discount
{
    public class FinaDiscountCalculator
    {
        /// <summary>
        /// 优惠规则上下文
        /// </summary>
        private DiscountContext context;
        /// <summary>
        /// 折扣结果
        /// </summary>
        private DiscountResult result;

        /// <summary>
        /// 财务优惠券计算
        /// </summary>
        /// <param name="context">优惠券上下文</param>
        /// <param name="result">折扣结果</param>
        public FinaDiscountCalculator(DiscountContext context, DiscountResult result)
        {
            this.context = context;
            this.result = result;
        }

        /// <summary>
        /// 计算财务优惠券
        /// </summary>
        public virtual void calculate()
        {
            // Becomes true as soon as any configuration rewrites composites.
            bool isCacheData = false;
            var discountConfiguations = result.getPromotionRuleConfigurationCount();

            foreach (var discountConfiguation in discountConfiguations)
            {
                // 开启收入折扣
                if (discountConfiguation.Configuration.PromotionCoupon.isOpenIncome())
                {
                    // Income-enabled configurations always take this route whatever their model
                    // type; the third-party check is reached only when income is off.
                    calConfiguration(discountConfiguation);

                    isCacheData = true;
                }
                else if (discountConfiguation.DiscountModelType == DiscountModelType.THIRD_DISCOUNT)
                {
                    if (calThirdDiscount(discountConfiguation))
                    {
                        isCacheData = true;
                    }
                }
            }
            // The flag is only ever set to true here and never reset, so an earlier true value
            // survives a run that changed nothing.
            if (isCacheData)
            {
                result.IsOpenCache = true;
            }
        }

        /// <summary>
        /// 计算第三方优惠
        /// </summary>
        private bool calThirdDiscount(DiscountConfiguration credential)
        {
            bool isCacheData = false;
            foreach (var dcg in credential.DiscountCompositeGroups)
            {
                // Groups whose third-party model records zero incomeAmount are skipped; any other
                // group marks the result for caching, even if it has no composites.
                if (dcg.DiscountModel.ThirdDiscount.incomeAmount == 0)
                {
                    continue;
                }
                isCacheData = true;
                //C1.计算券优惠收入
                foreach (DiscountComposite dc in dcg.DiscountComposites)
                {
                    // Read before calComposite overwrites BusiDiscountMoney with the current
                    // DiscountMoney, so the income is the value cached before this call.
                    decimal billingRemore = dc.BusiDiscountMoney;
                    calComposite(dc, billingRemore);
                }
            }
            return isCacheData;
        }

        /// <summary>
        /// 计算配置券的优惠收入，或配置券溢出部分收入
        /// C3.计算折扣分摊收入
        /// </summary>
        /// <param name="credential"></param>
        private void calConfiguration(DiscountConfiguration credential)
        {
            //折扣明细后，获取此次参与折扣的总折扣额
            var totalDiscountMoney = getTotalDiscountMoney(credential);
            //获取此次使用优惠券的总的优惠券成本
            var totalCouponMoney = getTotalCouponMoney(credential, totalDiscountMoney);

            // Running remainders let the composite whose money equals the remaining billing take
            // all remaining income, so the shares add up to the coupon total exactly.
            decimal remainIncome = totalCouponMoney;
            decimal remainBilling = totalDiscountMoney;
            foreach (var dcg in credential.DiscountCompositeGroups)
            {
                foreach (DiscountComposite dc in dcg.DiscountComposites)
                {
                    //1、需计入收入的总金额
                    //*2、全部明显后，剩余的金额
                    //*二者相同，则为剩余计费金额
                    //*3、否则，劵的实际折扣金额=总的需计入收入的金额(1)*参与此次折扣的费用（3）/总的参与折扣的费用(2)
                    var saleActualMoney = dc.DiscountMoney;
                    decimal income;
                    // Example: coupon total 10, discount totals 10 and 20 (sum 30). The first gets
                    // getMoneyAfterRound(10 * 10 / 30), and remaining billing drops to 20. The
                    // second's 20 equals the remaining billing, so it takes whatever income is
                    // left.
                    if (remainBilling == saleActualMoney)
                    {
                        income = remainIncome;
                    }
                    else
                    {
                        // A zero discount total gives zero income instead of dividing by zero.
                        income = totalDiscountMoney == 0 ? 0 : (NumberUtil.getMoneyAfterRound((totalCouponMoney * (dc.DiscountMoney) / totalDiscountMoney)));
                    }
                    calComposite(dc, income);
                    remainBilling = remainBilling - saleActualMoney;//总计费减此次计费金额后的剩余金额（此次计费金额）
                    remainIncome = remainIncome - income;//总收入剩余金额减劵的实际金额（收入部分）后的剩余
                }
            }
            return;
        }

        /// <summary>
        /// 获取实际收入的优惠券成本
        /// 
        /// 方法二：
        /// 如果劵被使用时根据金额应用的，计劵单次应用的实际金额累加
        /// 如果劵被应用时不固定金额，则应用商品折扣明细的*折扣券成本/劵应用总金额（根据配置券计收入）
        /// * 
        /// </summary>
        /// <returns></returns>
        private decimal getTotalCouponMoney(DiscountConfiguration credential, decimal? totalDiscountMoney)
        {
            // Fallback cost per coupon, used when a coupon has no BuyPrice; a null configured
            // value counts as 0.
            decimal itemCost = credential.Configuration.PromotionCoupon.CouponIncomeValue.GetValueOrDefault();
            decimal totalMoney = 0;//计算券总费用
            Dictionary<Coupon, decimal> usedCoupons = credential.getUsedCouponDiscountMoneys();
            // Each used coupon counts once: its BuyPrice if set, otherwise the configured income
            // value. For example, one coupon with BuyPrice 5 and one without, at an income value
            // of 8, give 13; the dictionary's money values are not read here.
            foreach (var usedCoupon in usedCoupons)
            {
                decimal value = itemCost;
                if (usedCoupon.Key.BuyPrice != null)
                {
                    value = usedCoupon.Key.BuyPrice.GetValueOrDefault();
                }
                totalMoney += value;
            }
            return totalMoney;
        }

        /// <summary>
        /// 获取参与折扣的总金额
        /// </summary>
        /// <returns></returns>
        private decimal getTotalDiscountMoney(DiscountConfiguration credential)
        {
            decimal totalDiscountMoney = 0;
            //折扣明细后，获取此次参与折扣的总折扣额
            // 明细优惠券所在会员价总金额
            foreach (var dcg in credential.DiscountCompositeGroups)
            {
                // The total is the sum of each group's own total, so it covers every group in the
                // configuration.
                totalDiscountMoney += dcg.getTotalDiscountMoney();
            }
            return totalDiscountMoney;
        }


        /// <summary>
        /// 重新计算优惠金额与折扣
        /// 1、把优惠金额把日志的金额替换成商品原价的金额，重新计算折扣
        /// 2、重新计算财务优惠券
        /// 3、重新计算优惠金额，折扣率，价格
        /// </summary>
        /// <param name="d">折扣明细</param>
        /// <param name="couponMoney">财务优惠券分摊金额</param>
        private void calComposite(DiscountComposite d, decimal couponMoney)
        {
            // Flags the composite as carrying coupon income.
            d.IsOpenIncome = true;//开启收入标记

            // The cache must be written first because the new values below are derived from it;
            // running this twice on one composite would replace the cache with already-adjusted
            // values.
            d.BusiDiscountMoney = d.DiscountMoney;//计算前的一些字段进行缓存
            d.BusiDiscountPrice = d.DiscountPrice;
            d.BusiDiscount = d.Discount;

            d.DiscountMoney = d.BusiDiscountMoney - couponMoney;//开启收入后优惠后金额=开启财务之前的优惠金额-财务优惠券分摊金额
            // Divides by Quantity, so a zero quantity throws DivideByZeroException for decimal.
            d.DiscountPrice = NumberUtil.getPriceAfterRound(d.DiscountMoney / d.Quantity);//开启收入后优惠单价=优惠后金额/数量
            // Discount becomes the income as a percentage of the earlier discount money, or 100
            // when that was zero. Example: BusiDiscountMoney 20 and couponMoney 5 give
            // DiscountMoney 15 and a rate of getRateAfterRound(25).
            d.Discount = d.BusiDiscountMoney == 0 ? 100 : NumberUtil.getRateAfterRound((couponMoney) / d.BusiDiscountMoney * 100);//开启收入后折扣率=财务优惠券分摊金额/财务优惠后的优惠金额
            // Passes the money and price deltas (new minus cached) so the basket item can adjust
            // its shared amounts for this model.
            d.BasketItem.shareDiscount(d.DiscountCompositeGroup.DiscountModel, d.DiscountMode, d.SubjectType, d.DiscountMoney - d.BusiDiscountMoney, d.DiscountPrice - d.BusiDiscountPrice);
        }
    }
}
