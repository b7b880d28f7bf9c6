/*
 * Gathers the results of one promotion configuration, as the DiscountCompositeGroups built for a
 * checkout, and turns them into totals. It also shares those totals out across the coupons, cash
 * coupons and shopping cards in the DiscountContext credential. Getters for promotion money, cash
 * coupons, coupons and shopping cards work out their answer on the first call and cache it in a
 * field. The groups must therefore be filled in before any of them runs, and later changes to the
 * groups are not seen. Coupon-based totals depend on getCouponSize, which turns the groups'
 * UseCount into a number of coupons through the configuration's couponToTimes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using cn.dalrerio.peltalin.checkout.discount;
using cn.dalrerio.peltalin.checkout.util;
using cn.dalrerio.peltalin.checkout.data;
using cn.dalrerio.peltalin.checkout.domain;

namespace cn.dalrerio.peltalin.checkout.vo
{
    public class DiscountConfiguration
    {
        private DiscountContext discountContext;
        private DiscountResult discountResult;
        private DiscountModelType discountModelType;
        private PromotionRuleConfiguration configuration;
        /// <summary>
        /// These four fields start null and are set on first use by their getters, and later calls
        /// return the cached value.
        /// </summary>
        private List<CouponDiscount> usedCouponDiscounts;
        private Dictionary<CashCoupon, Decimal> usedCashCouponDiscountMoneys;
        private Decimal? usedPromotionDiscountMoney;
        private Dictionary<ShoppingCard, Decimal> usedShoppingCardUnpayMoneys;
        private Int32 usedCount = 0;
        private List<DiscountCompositeGroup> discountCompositeGroups = new List<DiscountCompositeGroup>();

        public DiscountConfiguration(DiscountContext discountContext, DiscountResult discountResult, DiscountModelType discountModelType, PromotionRuleConfiguration configuration)
        {
            this.discountContext = discountContext;
            this.discountResult = discountResult;
            this.discountModelType = discountModelType;
            this.configuration = configuration;
        }

        /// <summary>
        /// Adds each basket item's full original money once, even when that item appears in several
        /// composites or groups. Deduplication uses List.Contains, so it follows BasketItem's
        /// equality.
        /// </summary>
        public Decimal getBasketOriginalAmount()
        {
            Decimal sum = Decimal.Zero;
            List<BasketItem> basketItems = new List<BasketItem>();
            foreach (DiscountCompositeGroup discountCompositeGroup in discountCompositeGroups)
            {
                foreach (DiscountComposite discountComposite in discountCompositeGroup.DiscountComposites)
                {
                    if (!basketItems.Contains(discountComposite.BasketItem))
                    {
                        basketItems.Add(discountComposite.BasketItem);
                        sum += (discountComposite.BasketItem.getTotalOriginalMoney(null, null, null));
                    }
                }
            }
            return sum;
        }

        /// <summary>
        /// Adds the customer points from every composite in every group.
        /// </summary>
        public Decimal getUsedPoint()
        {
            Decimal sum = Decimal.Zero;
            foreach (DiscountCompositeGroup discountCompositeGroup in discountCompositeGroups)
            {
                foreach (DiscountComposite discountComposite in discountCompositeGroup.DiscountComposites)
                {
                    sum += (discountComposite.CustomerPoint);
                }
            }
            return sum;
        }

        public Decimal getPrivilegeCardDiscountMoney()
        {
            Decimal sum = Decimal.Zero;
            foreach (var discountCompositeGroup in discountCompositeGroups)
            {
                sum += discountCompositeGroup.PrivilegeCardDiscountMoney;
            }
            return sum;
        }

        /// <summary>
        /// A null argument counts every group. A given type counts them only if it equals this
        /// configuration's own model type, and otherwise the result is 0.
        /// </summary>
        public Decimal getUsedDiscountMoney(DiscountModelType? discountModelType)
        {
            Decimal sum = Decimal.Zero;
            if (discountModelType == null || this.discountModelType == (DiscountModelType)discountModelType)
            {
                foreach (DiscountCompositeGroup discountCompositeGroup in discountCompositeGroups)
                {
                    sum = sum + discountCompositeGroup.getTotalDiscountMoney();
                }
            }
            return sum;
        }

        /// <summary>
        /// Cached after the first call. It stays 0 when the configuration has no promotion rule
        /// open.
        /// </summary>
        public Decimal getUsedPromotionDiscountMoney()
        {
            if (this.usedPromotionDiscountMoney != null)
            {
                return (Decimal)this.usedPromotionDiscountMoney;
            }

            this.usedPromotionDiscountMoney = Decimal.Zero;

            if (!configuration.isOpenPromotionRule())
            {
                return (Decimal)this.usedPromotionDiscountMoney;
            }

            foreach (DiscountCompositeGroup discountCompositeGroup in discountCompositeGroups)
            {
                this.usedPromotionDiscountMoney = this.usedPromotionDiscountMoney + discountCompositeGroup.getTotalDiscountMoney();
            }

            return (Decimal)this.usedPromotionDiscountMoney;
        }

        /// <summary>
        /// Splits each group's discount money across the credential's cash coupons of this
        /// configuration's rule, UseCount coupons per group. Coupons already assigned to an earlier
        /// group are skipped, so each group takes the next ones in credential order.
        /// </summary>
        public Dictionary<CashCoupon, Decimal> getUsedCashCouponDiscountMoneys()
        {
            if (this.usedCashCouponDiscountMoneys != null)
            {
                return this.usedCashCouponDiscountMoneys;
            }

            this.usedCashCouponDiscountMoneys = new Dictionary<CashCoupon, Decimal>();

            if (!configuration.isOpenCashCoupon())
            {
                return this.usedCashCouponDiscountMoneys;
            }

            foreach (DiscountCompositeGroup discountCompositeGroup in discountCompositeGroups)
            {
                Decimal totalDiscountMoney = discountCompositeGroup.getTotalDiscountMoney();
                // Decimal division by a UseCount of 0 would throw DivideByZeroException.
                Decimal perDiscountMoney = NumberUtil.getMoneyAfterRound(totalDiscountMoney / discountCompositeGroup.UseCount);

                Int32 index = 0;
                Decimal sumMoney = Decimal.Zero;
                foreach (CashCoupon cashCoupon in discountContext.DiscountCredential.CashCoupons)
                {
                    if (cashCoupon.CashCouponRuleUid != configuration.CashCouponRule.Uid)
                    {
                        continue;
                    }

                    if (this.usedCashCouponDiscountMoneys.ContainsKey(cashCoupon))
                    {
                        continue;
                    }

                    index++;
                    // The last coupon of the group takes the remainder, so the shares add up
                    // exactly to the total. For example, a total of 10 over 3 coupons, if rounding
                    // gives 3.33, becomes 3.33, 3.33 and 3.34.
                    if (discountCompositeGroup.UseCount == index)
                    {
                        this.usedCashCouponDiscountMoneys[cashCoupon] = (totalDiscountMoney - sumMoney);
                        break;
                    }

                    this.usedCashCouponDiscountMoneys[cashCoupon] = perDiscountMoney;
                    sumMoney += perDiscountMoney;
                }
            }

            return this.usedCashCouponDiscountMoneys;
        }

        /// <summary>
        /// Ceiling division of the total UseCount by couponToTimes. For example, 5 uses at 2 per
        /// coupon gives 5 / 2 = 2 with remainder 1, so 3 coupons.
        /// </summary>
        public Int32 getCouponSize()
        {
            Int32 useSize = 0;
            foreach (DiscountCompositeGroup discountCompositeGroup in discountCompositeGroups)
            {
                useSize += discountCompositeGroup.UseCount;
            }

            Int32 couponSize = useSize / configuration.couponToTimes();
            if (useSize % configuration.couponToTimes() != 0)
            {
                couponSize++;
            }

            return couponSize;
        }

        /// <summary>
        /// When the promotion coupon counts as income, this is its selling price times the coupon
        /// count, with a null price counting as 0.
        /// </summary>
        public Decimal getUsedFinaOffsetSellMoney()
        {
            Decimal sum = Decimal.Zero;
            if (configuration.PromotionCoupon.isOpenIncome())
            {

                Int32 couponSize = getCouponSize();
                sum += (configuration.PromotionCoupon.SellingPrice.GetValueOrDefault() * couponSize);
            }
            return sum;
        }

        /// <summary>
        /// Returns 0 when the coupon counts as income, since that money is then reported through
        /// the FinaOffset getters.
        /// </summary>
        public Decimal getUsedBusiDiscountMoneyExceptFinaOffset()
        {
            if (configuration.PromotionCoupon.isOpenIncome())
            {
                return Decimal.Zero;
            }
            return getUsedDiscountMoney(null);
        }

        public Decimal getUsedBusiDiscountMoneyOfFinaOffset()
        {
            Decimal sum = Decimal.Zero;
            if (configuration.PromotionCoupon.isOpenIncome())
            {
                foreach (DiscountCompositeGroup discountCompositeGroup in discountCompositeGroups)
                {
                    sum += discountCompositeGroup.getTotalBusiDiscountMoneyOfFinaOffset();
                }
            }
            return sum;
        }

        public virtual Decimal getUsedBusiMoneyExceptFinaOffset()
        {
            Decimal sum = Decimal.Zero;
            foreach (DiscountCompositeGroup discountCompositeGroup in discountCompositeGroups)
            {
                sum += discountCompositeGroup.getTotalBusiMoneyExceptFinaOffset();
            }

            return sum;
        }

        /// <summary>
        /// Keys on the coupon. If a coupon appeared twice, the later entry would overwrite the
        /// earlier one.
        /// </summary>
        public Dictionary<Coupon, Decimal> getUsedCouponDiscountMoneys()
        {
            Dictionary<Coupon, Decimal> rets = new Dictionary<Coupon, Decimal>();
            foreach (var couponDiscount in getUsedCouponDiscounts())
            {
                rets[couponDiscount.Coupon] = couponDiscount.DiscountAmount;
            }
            return rets;
        }

        /// <summary>
        /// Cached after the first call. It adds four totals across all groups and splits each over
        /// getCouponSize coupons. The coupons are those in the credential that match this
        /// PromotionCoupon's Uid, taken in order.
        /// </summary>
        public List<CouponDiscount> getUsedCouponDiscounts()
        {
            if (usedCouponDiscounts != null)
            {
                return usedCouponDiscounts;
            }

            usedCouponDiscounts = new List<CouponDiscount>();
            if (!configuration.isOpenPromotionCoupon())
            {
                return usedCouponDiscounts;
            }

            Decimal totalDiscountMoney = 0;
            Decimal totalBusiDiscountMoney = 0;
            Decimal totalOverflowAmount = 0;
            Decimal totalFinaDiscountMoney = 0;

            foreach (DiscountCompositeGroup discountCompositeGroup in discountCompositeGroups)
            {
                totalDiscountMoney += discountCompositeGroup.getTotalDiscountMoney();
                totalBusiDiscountMoney += discountCompositeGroup.getTotalBusiDiscountMoneyOfFinaOffset();
                totalOverflowAmount += discountCompositeGroup.OverflowAmount;
                totalFinaDiscountMoney += discountCompositeGroup.getTotalFinaOffsetMoney();
            }

            Int32 couponSize = getCouponSize();
            // Returning early here keeps the per-coupon divisions below from dividing by zero.
            if (couponSize == 0)
            {
                return usedCouponDiscounts;
            }
            Decimal perDiscountMoney = NumberUtil.getMoneyAfterRound(totalDiscountMoney / couponSize);
            Decimal perBusiOfFinaDiscountMoney = NumberUtil.getMoneyAfterRound(totalBusiDiscountMoney / couponSize);
            Decimal perOverflowDiscountMoney = NumberUtil.getMoneyAfterRound(totalOverflowAmount / couponSize);
            Decimal perFinaOffsetMoney = NumberUtil.getMoneyAfterRound(totalFinaDiscountMoney / couponSize);

            Decimal sumDiscountMoney = 0;
            Decimal sumBusiOfFinaDiscountMoney = 0;
            Decimal sumOverflowDiscountMoney = 0;
            Decimal sumFinaOffsetMoney = 0;

            Int32 index = 0;
            foreach (Coupon coupon in discountContext.DiscountCredential.Coupons)
            {
                if (coupon.PromotionCouponUid != configuration.PromotionCoupon.Uid)
                {
                    continue;
                }

                index++;
                CouponDiscount couponDiscount = new CouponDiscount(coupon);
                usedCouponDiscounts.Add(couponDiscount);

                // For a cash-back configuration, each coupon's face amount is the configured back
                // amount.
                if (configuration is PromotionCashBack)
                {
                    PromotionCashBack promotionCashBack = (PromotionCashBack)configuration;
                    couponDiscount.FaceAmount = promotionCashBack.BackAmount;
                }

                // The last counted coupon takes whatever is left of each total, so every total is
                // fully handed out even after rounding.
                if (index == couponSize)
                {
                    couponDiscount.DiscountAmount = (totalDiscountMoney - sumDiscountMoney);
                    couponDiscount.BusiDiscountAmount = (totalBusiDiscountMoney - sumBusiOfFinaDiscountMoney);
                    couponDiscount.OverflowAmount = (totalOverflowAmount - sumOverflowDiscountMoney);
                    couponDiscount.FinaOffsetAmount = (totalFinaDiscountMoney - sumFinaOffsetMoney);

                    break;
                }

                couponDiscount.DiscountAmount = (perDiscountMoney);
                sumDiscountMoney += (perDiscountMoney);

                couponDiscount.BusiDiscountAmount = (perBusiOfFinaDiscountMoney);
                sumBusiOfFinaDiscountMoney += (perBusiOfFinaDiscountMoney);

                couponDiscount.OverflowAmount = (perOverflowDiscountMoney);
                sumOverflowDiscountMoney += (perOverflowDiscountMoney);

                // A coupon's own BuyPrice overrides the equal share. The last coupon's
                // FinaOffsetAmount then absorbs the difference, because sumFinaOffsetMoney adds
                // what was actually given.
                Decimal finaOffsetMoney = coupon.BuyPrice.HasValue ? coupon.BuyPrice.Value : perFinaOffsetMoney;
                couponDiscount.FinaOffsetAmount = finaOffsetMoney;

                sumFinaOffsetMoney += finaOffsetMoney;
            }

            return usedCouponDiscounts;
        }

        /// <summary>
        /// Shares out, per group, the credential money left unpaid (credential money minus discount
        /// money) across this rule's shopping cards, in credential order. Each card gives at most
        /// its balance minus what earlier groups already charged to it. For example, 80 unpaid with
        /// card A at balance 50 and B at 100 gives A 50 and B 30. Cached after the first call.
        /// </summary>
        public Dictionary<ShoppingCard, Decimal> getUsedShoppingCardUnpayMoneys()
        {
            if (this.usedShoppingCardUnpayMoneys != null)
            {
                return this.usedShoppingCardUnpayMoneys;
            }

            this.usedShoppingCardUnpayMoneys = new Dictionary<ShoppingCard, Decimal>();

            if (!configuration.isOpenShoppingCard())
            {
                return this.usedShoppingCardUnpayMoneys;
            }

            foreach (DiscountCompositeGroup discountCompositeGroup in discountCompositeGroups)
            {
                Decimal totalDiscountMoney = discountCompositeGroup.getTotalDiscountMoney();
                Decimal totalCredentialMoney = discountCompositeGroup.getTotalCredentialMoney();
                Decimal unpayMoney = totalCredentialMoney - totalDiscountMoney;
                Decimal leftUnpayMoney = unpayMoney;
                // Groups whose discount already covers the credential money leave nothing to
                // charge to cards.
                if (leftUnpayMoney <= 0)
                {
                    continue;
                }
                foreach (ShoppingCard shoppingCard in discountContext.DiscountCredential.ShoppingCards)
                {
                    if (shoppingCard.ShoppingCardRuleUid != configuration.ShoppingCardRule.Uid)
                    {
                        continue;
                    }

                    Decimal cardUnpayMoney = 0;
                    if (!this.usedShoppingCardUnpayMoneys.TryGetValue(shoppingCard, out cardUnpayMoney))
                    {
                        cardUnpayMoney = 0;
                    }
                    Decimal cardDiscountMoney = shoppingCard.Balance.GetValueOrDefault() - cardUnpayMoney;
                    if (cardDiscountMoney <= 0)
                    {
                        continue;
                    }

                    Decimal usedDiscountMoney = cardDiscountMoney;

                    // 剩余金额不足以扣减非现金券金额时，取剩余金额
                    if (leftUnpayMoney.CompareTo(cardDiscountMoney) < 0)
                    {
                        usedDiscountMoney = leftUnpayMoney;
                    }

                    cardUnpayMoney += usedDiscountMoney;
                    this.usedShoppingCardUnpayMoneys[shoppingCard] = cardUnpayMoney;

                    leftUnpayMoney -= usedDiscountMoney;
                    if (leftUnpayMoney <= 0)
                    {
                        break;
                    }
                }
            }

            return this.usedShoppingCardUnpayMoneys;
        }

        public virtual List<DiscountCompositeGroup> DiscountCompositeGroups
        {
            get { return discountCompositeGroups; }
            set { discountCompositeGroups = value; }
        }
        public virtual Int32 UsedCount
        {
            get { return usedCount; }
            set { usedCount = value; }
        }

        public virtual PromotionRuleConfiguration Configuration
        {
            get { return configuration; }
            set { configuration = value; }
        }
        public virtual DiscountModelType DiscountModelType
        {
            get { return discountModelType; }
            set { discountModelType = value; }
        }
    }
}
