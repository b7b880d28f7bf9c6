/*
 * Computes the rounding adjustment on the amount still payable and records it on the
 * DiscountResult. getRounding first asks needRounding whether the pay methods allow rounding, then
 * works out the payable amount and applies the context's RoundingType. It returns the payable
 * amount minus the rounded amount: positive when money is wiped off, negative when rounded up.
 * setRounding stores that value; when the context shares rounding, it first spreads the value over
 * eligible basket items as ROUNDING composites in a new group added to the result. removeRounding
 * takes those composites off eligible items and clears the result's rounding.
 */
using cn.dalrerio.peltalin.checkout.discount.process;
using cn.dalrerio.peltalin.checkout.util;
using cn.dalrerio.peltalin.checkout.vo;
using System;
using System.Collections.Generic;
using System.Linq;

namespace cn.dalrerio.peltalin.checkout.discount
{
    public class RoundingCalculator
    {
        private static RoundingCalculator instance = new RoundingCalculator();

        private RoundingCalculator()
        {

        }

        public static RoundingCalculator Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Model type of every group this class builds.
        /// </summary>
        public DiscountModelType getDiscountModelType()
        {
            return DiscountModelType.ROUNDING;
        }

        public DiscountCompositeGroup initDiscountCompositeGroup(DiscountContext context)
        {
            // Each call builds a new group; removeRounding uses one only to obtain a ROUNDING
            // model to hand to removeDiscountComposites.
            DiscountModel discountModel = new DiscountModel(getDiscountModelType());
            return new DiscountCompositeGroup(discountModel);
        }

        public void setRounding(DiscountContext context, DiscountResult result)
        {
            decimal rounding = getRounding(context, result);
            // A zero rounding records nothing, so a value stored earlier on the result is left
            // untouched.
            if (rounding == 0)
            {
                return;
            }
            if (context.IsShareRounding)
            {
                // roundingShare returns 0 when no item is eligible, so in that case a rounding of
                // 0 is stored.
                rounding = roundingShare(context, result, rounding);
            }
            result.setRounding(rounding);
        }

        public void removeRounding(DiscountContext context, DiscountResult result)
        {
            if (context.IsShareRounding)
            {
                // Only items that pass the same eligibility test as sharing are cleared, mirroring
                // where roundingShare could have added composites.
                DiscountCompositeGroup dcg = initDiscountCompositeGroup(context);
                foreach (BasketItem bi in result.DiscountBasketItems)
                {
                    if (enableShareRounding(bi))
                    {
                        bi.removeDiscountComposites(dcg.DiscountModel);
                    }
                }
            }
            result.setRounding(null);
        }

        private bool enableShareRounding(BasketItem bi)
        {
            // Fixed-price items and items with PaidState 2 take no share of the rounding.
            return !bi.FixPrice && bi.PaidState != 2;
        }

        private decimal roundingShare(DiscountContext context, DiscountResult result, decimal totalRounding)
        {
            List<BasketItem> entryList = result.DiscountBasketItems.Where(i => enableShareRounding(i)).ToList();
            if (!entryList.Any())
            {
                return 0;
            }
            // The share base is each item's amount from getTotalAmountByShare. If it sums to zero,
            // the full rounding is returned and stored without adding any composites.
            decimal totalAmount = entryList.Sum(i => getTotalAmountByShare(i));
            if (totalAmount == 0)
            {
                return totalRounding;
            }
            DiscountCompositeGroup dcg = initDiscountCompositeGroup(context);
            decimal calRounding = totalRounding;
            decimal calAmount = totalAmount;
            foreach (BasketItem bi in entryList)
            {
                decimal entryAmount = getTotalAmountByShare(bi);
                decimal entryRounding;
                // The item whose amount equals the remaining base takes all remaining rounding.
                // Example: rounding 0.50 over amounts 30 and 70. The first gets
                // getMoneyAfterRound(0.50 * 30 / 100); the second's 70 equals the remaining base,
                // so it takes the rest and the shares total 0.50.
                if (entryAmount == calAmount)
                {
                    entryRounding = calRounding;
                }
                else
                {
                    entryRounding = NumberUtil.getMoneyAfterRound(totalRounding * entryAmount / totalAmount);
                }
                doDiscount(bi, dcg, entryRounding);
                calRounding -= entryRounding;
                calAmount -= entryAmount;
                // Stops once all rounding is handed out, so later items get no composite; items
                // before that point may still get a zero-money composite.
                if (calRounding == 0)
                {
                    break;
                }
            }
            // The group is attached to the result even when the loop stopped early.
            result.addDiscountCompositeGroup(dcg);
            return totalRounding;
        }

        private void doDiscount(BasketItem bi, DiscountCompositeGroup dcg, decimal rounding)
        {
            // Item price and money fetched with the rounding model and Goods subject, recorded on
            // the composite as its credential values.
            decimal originalPrice = bi.getTotalPrice(dcg.DiscountModel, null, SubjectType.Goods);
            decimal origianlMoney = bi.getTotalMoney(dcg.DiscountModel, null, SubjectType.Goods);

            DiscountComposite dc = new DiscountComposite(dcg, bi);
            dc.DiscountType = DiscountType.ROUNDING;
            dc.Quantity = bi.Quantity;
            dc.CalculateType = CalculateType.Money;
            dc.SubjectType = SubjectType.Goods;
            // Per-unit rounding; a zero Quantity throws DivideByZeroException for decimal.
            dc.DiscountPrice = NumberUtil.getPriceAfterRound(rounding / bi.Quantity);
            // Rate is 100 minus the rounding as a percentage of the item money. Example: money 50
            // and rounding 0.50 give 99; a zero money gives 100.
            dc.Discount = origianlMoney == 0 ? 100 : NumberUtil.getRateAfterRound(100 - (rounding / origianlMoney) * 100);
            dc.DiscountMoney = rounding;
            dc.CredentialPrice = originalPrice;
            dc.CredentialMoney = origianlMoney;
            bi.addDiscountComposite(dc);
        }

        private decimal getTotalAmountByShare(BasketItem bi)
        {
            // The share base is unpaid item money less the pass-product discount and the financial
            // offset.
            return bi.getTotalMoneyWithoutPaid(null, null, null) - bi.PassProductDiscountTotalAmount - bi.getTotalFinaOffsetMoney();
        }

        private decimal getCalTotalAmount(DiscountContext context, DiscountResult result)
        {
            // Payable amount: total with shared rounding less amounts already paid and the
            // financial offset. When the pay-method rounding switch is on for the user, each pay
            // method's non-null PaidAmount is subtracted too.
            decimal calTotalAmount = result.TotalAmountWithShareRounding - result.TotalPaidAmount - result.getTotalFinaOffsetMoney();
            if (DiscountSwitch.openPaymethodRounding(context.UserId))
            {
                foreach (Paymethod paymethod in context.Paymethods)
                {
                    if (paymethod.PaidAmount != null)
                    {
                        calTotalAmount -= paymethod.PaidAmount.Value;
                    }
                }
            }
            return calTotalAmount;
        }

        public decimal getRounding(DiscountContext context, DiscountResult result)
        {
            if (!needRounding(context))
            {
                return 0;
            }
            decimal calTotalAmount = getCalTotalAmount(context, result);
            /**
             * 根据抹零类型获取四舍五入金额
             */
            RoundingType roundingType = context.RoundingType;

            decimal roundingTotalAmount = calTotalAmount;
            decimal rounding = 0;
            // A zero or negative payable amount keeps rounding at 0, and so does a RoundingType
            // not listed below.
            if (calTotalAmount.CompareTo(0) > 0)
            {
                if (roundingType == RoundingType.ROUNDING_FEN)
                {
                    // Two places, half away from zero. Example: 12.345 becomes 12.35, giving a
                    // rounding of -0.005.
                    roundingTotalAmount = Math.Round(calTotalAmount, 2, MidpointRounding.AwayFromZero);
                }
                else if (roundingType == RoundingType.ROUNDING_JIAO)
                {
                    // Example: 12.35 becomes 12.4, giving -0.05.
                    roundingTotalAmount = Math.Round(calTotalAmount, 1, MidpointRounding.AwayFromZero);
                }
                else if (roundingType == RoundingType.ROUNDING_YUAN)
                {
                    roundingTotalAmount = Math.Round(calTotalAmount, 0, MidpointRounding.AwayFromZero);
                }
                else if (roundingType == RoundingType.WIPE_ZERO_FEN)
                {
                    // Drops everything below one decimal place. Example: 12.38 becomes 12.3,
                    // giving 0.08.
                    roundingTotalAmount = Math.Truncate(calTotalAmount * 10) * 0.1M;
                }
                else if (roundingType == RoundingType.WIPE_ZERO_JIAO)
                {
                    // Example: 12.38 becomes 12, giving 0.38.
                    roundingTotalAmount = Math.Truncate(calTotalAmount);
                }
                else if (roundingType == RoundingType.WIPE_ZERO_YUAN)
                {
                    // Example: 127.5 becomes 120, giving 7.5.
                    roundingTotalAmount = Math.Truncate(calTotalAmount / 10) * 10;
                }
                else if (roundingType == RoundingType.WipeZeroTenYuan)
                {
                    // Amounts under 100 keep their value (rounding 0). Otherwise, for example,
                    // 1234.5 becomes 1200, giving 34.5.
                    if (calTotalAmount < 100)// 小于 100 不抹零
                    {
                        roundingTotalAmount = calTotalAmount;
                    }
                    else
                    {
                        roundingTotalAmount = Math.Truncate(calTotalAmount / 100) * 100;
                    }
                }
                else if (roundingType == RoundingType.MEDIAN_DOWN)
                {
                    decimal five = 0.05M;
                    // The part below one decimal place; for example, 12.37 gives 0.07.
                    decimal remainder = calTotalAmount - Math.Truncate(calTotalAmount * 10) * 0.1M;
                    // Never rounds up. A remainder under 0.05 is dropped (12.03 becomes 12.00),
                    // exactly 0.05 stays, and one above 0.05 is cut to 0.05 (12.07 becomes 12.05,
                    // rounding 0.02).
                    if (remainder == 0)
                    {
                        roundingTotalAmount = calTotalAmount;
                    }
                    else if (remainder.CompareTo(five) < 0)
                    {
                        roundingTotalAmount = calTotalAmount - remainder;
                    }
                    else if (remainder.CompareTo(five) == 0)
                    {
                        roundingTotalAmount = calTotalAmount;
                    }
                    else
                    {
                        roundingTotalAmount = calTotalAmount - remainder + five;
                    }
                }
                else if (roundingType == RoundingType.MEDIAN_DOWN_JIAO)
                {
                    decimal five = 0.5M;
                    // Same rule one place higher, on the fraction below one: 12.3 becomes 12, 12.5
                    // stays, and 12.8 becomes 12.5.
                    decimal remainder = calTotalAmount - Math.Truncate(calTotalAmount);
                    if (remainder == 0)
                    {
                        roundingTotalAmount = calTotalAmount;
                    }
                    else if (remainder.CompareTo(five) < 0)
                    {
                        roundingTotalAmount = calTotalAmount - remainder;
                    }
                    else if (remainder.CompareTo(five) == 0)
                    {
                        roundingTotalAmount = calTotalAmount;
                    }
                    else
                    {
                        roundingTotalAmount = calTotalAmount - remainder + five;
                    }
                }
                else if (roundingType == RoundingType.MEDIAN)
                {
                    // Any nonzero remainder becomes 0.05. Example: 12.03 becomes 12.05 (rounding
                    // -0.02) and 12.07 becomes 12.05 (rounding 0.02).
                    decimal remainder = calTotalAmount - Math.Truncate(calTotalAmount * 10) * 0.1M;
                    if (remainder == 0)
                    {
                        roundingTotalAmount = calTotalAmount;
                    }
                    else
                    {
                        decimal five = 0.05M;
                        roundingTotalAmount = calTotalAmount - remainder + five;
                    }
                }
                else if (roundingType == RoundingType.MEDIAN_UP)
                {
                    decimal five = 0.05M;
                    // Never rounds down. A remainder under 0.05 rises to 0.05 (12.03 becomes
                    // 12.05), exactly 0.05 stays, and one above rises to the next tenth (12.07
                    // becomes 12.10, rounding -0.03).
                    decimal remainder = calTotalAmount - Math.Truncate(calTotalAmount * 10) * 0.1M;
                    if (remainder == 0)
                    {
                        roundingTotalAmount = calTotalAmount;
                    }
                    else if (remainder.CompareTo(five) < 0)
                    {
                        roundingTotalAmount = calTotalAmount - remainder + five;
                    }
                    else if (remainder.CompareTo(five) == 0)
                    {
                        roundingTotalAmount = calTotalAmount;
                    }
                    else
                    {
                        roundingTotalAmount = calTotalAmount - remainder + five + five;
                    }
                }
                else if (roundingType == RoundingType.THREE_HALF_DOWN)
                {
                    // A remainder up to 0.02 is dropped (12.02 becomes 12.00). One up to 0.07,
                    // including exactly 0.05, becomes 0.05 (12.07 becomes 12.05). Anything higher
                    // rises to the next tenth (12.08 becomes 12.10).
                    decimal wipeZeroLimit = 0.02M;
                    decimal five = 0.05M;
                    decimal otherSeven = 0.07M;
                    decimal remainder = calTotalAmount - Math.Truncate(calTotalAmount * 10) * 0.1M;
                    if (remainder == 0)
                    {
                        roundingTotalAmount = calTotalAmount;
                    }
                    else if (remainder.CompareTo(wipeZeroLimit) <= 0)
                    {
                        roundingTotalAmount = calTotalAmount - remainder;
                    }
                    else if (remainder.CompareTo(otherSeven) <= 0)
                    {
                        roundingTotalAmount = calTotalAmount - remainder + five;
                    }
                    else
                    {
                        roundingTotalAmount = calTotalAmount - remainder + five + five;
                    }
                }
                // Positive when money is wiped off, negative when the amount was raised.
                rounding = calTotalAmount - roundingTotalAmount;
            }
            return rounding;
        }

        /**
         *  @Description: 是否应该抹零
         *  @param context
         *  @return
         */
        private bool needRounding(DiscountContext context)
        {
            // With no limiting pay-method list configured, rounding always applies.
            if (context.BalanceWipeLimitPayMethods == null || !(context.BalanceWipeLimitPayMethods.Length > 0))
            {
                return true;
            }
            // With a limiting list but no pay methods on the context, rounding is skipped.
            if (!(context.Paymethods.Count > 0))
            {
                return false;
            }
            List<int> contextPaymethods = context.Paymethods.Select(it => it.Code).ToList();
            // The list is comma-separated integer codes; an entry that is not an integer,
            // including an empty one from a trailing comma, makes int.Parse throw FormatException.
            List<int> limitPaymethods = context.BalanceWipeLimitPayMethods.Split(',').Select(paymethod => int.Parse(paymethod)).ToList();
            // One matching pay-method code is enough to allow rounding.
            foreach (int paymethod in contextPaymethods)
            {
                if (limitPaymethods.Contains(paymethod))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
