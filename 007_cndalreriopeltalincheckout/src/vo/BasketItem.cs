/*
 * Abstract basket line that carries product identity, quantity, tax settings, promotion flags and
 * a list of DiscountComposite entries. Subclasses supply the money, price and tax totals and the
 * discount bookkeeping. The base class combines those totals into tax-inclusive and tax-exclusive
 * figures, discount sums, and basket amounts net of pass-product discounts. Merge and split follow
 * one order: change the quantity, detach the composite list, call initDiscounted on the new
 * quantity, then re-add each composite through addDiscountComposite. The master discount group and
 * the group key are derived from the composites currently attached.
 */
using cn.dalrerio.peltalin.checkout.model;
using System;
using System.Collections.Generic;
using System.Linq;
using cn.dalrerio.peltalin.checkout.service;
using cn.dalrerio.peltalin.checkout.util;
using cn.dalrerio.peltalin.checkout.domain;

/**
* 购物篮商品基类
*/
namespace cn.dalrerio.peltalin.checkout.vo
{
    public abstract class BasketItem
    {
        protected BasketItem() { }

        /**
         * 商品Uid
         */
        public long ProductUid { get; set; }

        /**
         * 商品名称
         */
        public String Name { get; set; }

        /**
         * 商品条码
         */
        public String Barcode { get; set; }

        /**
         * 商品批次Uid
         */
        public long BatchUid { get; set; }

        /**
         * 商品批次号
         */
        public String ProductBatchNo { get; set; }

        /**
         * 商品数量
         */
        public decimal Quantity { get; set; }

        /**
         * 商品类别Uid
         */
        public long CategoryUid { get; set; }

        /**
         * 商品品牌Uid
         */
        public long ProductBrandUid { get; set; }

        /**
         * 拆分合并控制标识
         */
        public int DisableMergeAndSplit { get; set; }

        /**
         * 积分商品类型标识
         */
        public int IsPoint { get; set; }

        /**
         * 赠品标识
         */
        public bool IsGift { get; set; }

        /**
         * 商品固定价标识
         */
        public bool FixPrice { get; set; }

        /**
         * 手动回复价格标识
         */
        public bool ManualRecoveryPrice { get; set; }

        /**
         * 虚拟划菜分摊一致性标识
         */
        public bool VirtualFixPrice { get; set; }
        
        /**
         * 商品售价是否含税
         */
        public bool SellPriceContainsTaxFee { get; set; }

        /**
         * 批次售卖成本
         */
        public List<ProductBatchCostVo> ProductBatchCosts = new List<ProductBatchCostVo>();

        /**
         * 合并批次Uid集合
         */
        public List<long> MergeBatchUids { get; set; } = new List<long>();

        /**
         * 自定义数据
         */
        public PropertyBag PropertyBag { get; set; } = new PropertyBag();

        /**
         * 已结账状态
         */
        public int PaidState { get; set; }

        /**
         * 已结账金额
         */
        public decimal PaidAmount { get; set; }

        /**
         * 不参与组合标识
         */
        public bool NotAutoMatchCombo { get; set; }

        /**
         * 税率
         */
        public decimal? TaxFeeRate { get; set; }

        /**
         * 零售价
         */
        public decimal? RetailPrice { get; set; }

        /**
         * 会员折扣
         */
        public decimal? CustomerDiscount { get; set; }

        /**
         * 会员价
         */
        public decimal? CustomerPrice { get; set; }

        /**
         * 手动折扣
         */
        public decimal? ManualDiscount { get; set; }

        /**
         * 手动改价
         */
        public decimal? ManualPrice { get; set; }

        /**
         * 手动改金额
         */
        public decimal? ManualAmount { get; set; }

        /**
         * 手动赠送
         */
        public bool? ManualGift { get; set; }

        /**
         * 奖励积分类型
         */
        public decimal? RewardPointType { get; set; }

        /**
         * 奖励积分
         */
        public decimal? RewardPoint { get; set; }

        /**
         * 是否享受其他优惠
         */
        public bool EnjoyOtherDiscount { get; set; } = true;

        /**
         * 区别批次匹配标识
         */
        public virtual String BaseMatchKey { get; set; }

        /**
         * 商品可用额
         */
        public decimal UsableQuantity { get; set; }

        /**
         * 商品类型uids
         */
        public List<long> ProductTagUids { get; set; } = new List<long>();

        /**
         * 优惠明细
         */
        public List<DiscountComposite> DiscountComposites { get; set; } = new List<DiscountComposite>();

        /**
         * 批次uid集合包含指定目标批次uid
         */
        public bool containBatchUid(long tgBatchUid)
        {
            // Matches either the item's own batch or any batch recorded in MergeBatchUids when
            // items from several batches were merged.
            return BatchUid == tgBatchUid || MergeBatchUids.Contains(tgBatchUid);
        }

        /**
         * 矫正优惠金额前改价值
         */
        public abstract void initDiscounted();

        /**
         * 分摊优惠
         */
        public abstract void shareDiscount(DiscountModel model, DiscountMode? discountMode, SubjectType? subjectType, decimal discountMoney, decimal discountPrice);

        /**
         * 是否开启会员价
         */
        public abstract bool isOpenCustomerPrice();

        /**
         * 是否开启会员折扣
         */
        public abstract bool isOpenCustomerDiscount();

        /**
         * 是否开启手动改价
         */
        public abstract bool isOpenManualPrice();

        /**
         * 是否开启手动折扣
         */
        public abstract bool isOpenManualDiscount();

        /**
         * 是否开启手动改金额
         */
        public abstract bool isOpenManualAmount();

        /**
         * 是否开启手动赠送
         */
        public abstract bool isOpenManualGift();

        /**
         * 添加优惠明细
         */
        public abstract void addDiscountComposite(DiscountComposite discountComposite);

        /**
         * 设置税额
         */
        public abstract void setTax(decimal tax);

        /**
         * 未结账总金额
         */
        public abstract decimal getTotalMoneyWithoutPaid(DiscountModel model, DiscountMode? discount = null, SubjectType? subject = null);

        /**
         * 总金额
         */
        public abstract decimal getTotalMoney(DiscountModel model, DiscountMode? discount = null, SubjectType? subject = null);

        /**
         * 总价
         */
        public abstract decimal getTotalPrice(DiscountModel model, DiscountMode? discount = null, SubjectType? subject = null);

        /**
         * 原始总金额
         */
        public abstract decimal getTotalOriginalMoney(DiscountModel model, DiscountMode? discount = null, SubjectType? subject = null);

        /**
         * 原始总价
         */
        public abstract decimal getTotalOriginalPrice(DiscountModel model, DiscountMode? discount = null, SubjectType? subject = null);

        /**
         * 总税额
         */
        public abstract decimal getTotalTaxMoney(DiscountModel model, DiscountMode? discount = null, SubjectType? subject = null);

        /**
         * 总税价
         */
        public abstract decimal getTotalTaxPrice(DiscountModel model, DiscountMode? discount = null, SubjectType? subject = null);

        /**
         * 原始可用总金额
         */
        public abstract decimal getTotalOriginalUsableMoney(DiscountModel discountModel, DiscountMode? discountMode = null, SubjectType? subjectType = null);

        /**
         * 可用总金额
         */
        public abstract decimal getTotalUsableMoney(DiscountModel discountModel, DiscountMode? discountMode = null, SubjectType? subjectType = null);

        /**
         * 商品匹配标识
         */
        public abstract string getMatchKey();

        /**
         * 删除指定的优惠组合
         */
        public virtual List<DiscountCompositeGroup> removeDiscountComposites(DiscountModel discountModel)
        {
            // Walks the composites from the end backwards and calls unbind on each one. It stops
            // at the first non-matching composite found after a matching one. Composites added
            // after the matching run are therefore unbound too. E.g. for [A, B(match), C]: C is
            // unbound, B is unbound, and the walk stops at A. The distinct groups of the unbound
            // composites are returned.
            List<DiscountCompositeGroup> discountCompositeGroups = new List<DiscountCompositeGroup>();

            // The caller's MatchType is saved, forced to 2 for the matching below, and written
            // back before returning, so the passed model is left as it was on a normal exit.
            int discountModelMatchType = discountModel.MatchType;
            discountModel.MatchType = 2;
            if (hasDiscountModel(discountModel))
            {
                bool flag = false;
                int index1 = -1;
                for (int i = DiscountComposites.Count - 1; i >= 0; i--)
                {
                    DiscountComposite discountComposite = DiscountComposites[i];
                    if (discountComposite.DiscountCompositeGroup.DiscountModel.isMatch(discountModel))
                    {
                        index1 = i;
                    }
                    else
                    {
                        if (index1 != -1)
                        {
                            flag = true;
                        }
                    }
                    if (flag) break;

                    discountComposite.unbind();
                    // Several composites can belong to one group, so each group is listed only
                    // once.
                    if (!discountCompositeGroups.Contains(discountComposite.DiscountCompositeGroup))
                    {
                        discountCompositeGroups.Add(discountComposite.DiscountCompositeGroup);
                    }
                }
                // Recomputes the base values once the composites are unbound. This runs only when
                // at least one composite matched.
                initDiscounted();
            }

            discountModel.MatchType = discountModelMatchType;
            return discountCompositeGroups;
        }

        /**
         * 重置数量
         */
        public virtual void resetQuantity(decimal quantity)
        {
            Quantity = quantity;
        }

        /**
         * 合并相同商品
         */
        public virtual void mergeByQuantity(BasketItem mergeBasketItem)
        {
            // The quantities are summed first and the list is detached, so initDiscounted computes
            // base values for the combined quantity with no composites attached. Each own
            // composite is then combined with the first composite of the other item that has the
            // same match key, and is re-added. Composites of the other item with no matching key
            // are not carried over.
            resetQuantity(Quantity + mergeBasketItem.Quantity);
            List<DiscountComposite> temp = DiscountComposites;
            DiscountComposites = new List<DiscountComposite>();
            initDiscounted();
            foreach (DiscountComposite discountComposite in temp)
            {
                foreach(DiscountComposite subDiscountComposite in mergeBasketItem.DiscountComposites)
                {
                    if (discountComposite.getMatchKey() == subDiscountComposite.getMatchKey())
                    {
                        // Composites of type NONE go through mergeBaseByQuantity, all others
                        // through mergeByQuantity. The other item's matched composite is unbound
                        // after it has been absorbed.
                        if (discountComposite.DiscountType == DiscountType.NONE)
                        {
                            discountComposite.mergeBaseByQuantity(this, subDiscountComposite);
                        }
                        else
                        {
                            discountComposite.mergeByQuantity(this, subDiscountComposite);
                        }
                        subDiscountComposite.unbind();
                        break;
                    }
                }
                addDiscountComposite(discountComposite);
            }

            //merge propertyBag
            this.PropertyBag.merge(mergeBasketItem.PropertyBag);
        }

        /**
          * 商品数量拆分
          */
        public virtual BasketItem splitByQuantity(decimal quantity, bool splitWithHighPrice = false)
        {
            // Returns a new item with the requested quantity and keeps the remainder here, e.g.
            // Quantity 5 split by 2 leaves 3 here. The clone is shallow, so only
            // DiscountComposites is replaced. MergeBatchUids, ProductBatchCosts, PropertyBag and
            // ProductTagUids stay shared with the new item.
            BasketItem splitBasketItem = Clone();
            splitBasketItem.DiscountComposites = new List<DiscountComposite>();
            splitBasketItem.resetQuantity(quantity);
            resetQuantity(Quantity - quantity);

            List<DiscountComposite> temp = DiscountComposites;
            DiscountComposites = new List<DiscountComposite>();
            // Both items reset their base values for their new quantities before the composites
            // are divided between them.
            splitBasketItem.initDiscounted();
            initDiscounted();

            foreach (DiscountComposite discountComposite in temp)
            {
                // Each composite produces the part belonging to the split item. The original
                // composite is re-added to this item and the new part to the split item.
                DiscountComposite splitDiscountComposite = discountComposite.splitByQuantity(splitBasketItem, this);
                addDiscountComposite(discountComposite);
                splitBasketItem.addDiscountComposite(splitDiscountComposite);
            }

            return splitBasketItem;
        }

        /**
         * 获取主折扣优惠组合
         */
        public DiscountCompositeGroup getMasterDiscountCompositeGroup()
        {
            // 常存规则、组合商品
            foreach (DiscountComposite discountComposite in DiscountComposites)
            {
                // Chooses the master group by priority: first a group whose rule has customer pass
                // product open, then a PROMOTION_COMBO model, then a PROMOTION_GROUP model, then
                // any other group with the promotion rule open. Each pass returns the first hit in
                // list order.
                DiscountCompositeGroup discountCompositeGroup = discountComposite.DiscountCompositeGroup;
                DiscountModel discountModel = discountCompositeGroup.DiscountModel;
                PromotionRuleConfiguration promotionRuleConfiguration = discountModel.PromotionRuleConfiguration;
                if (promotionRuleConfiguration.isOpenCustomerPassProduct())
                {
                    return discountCompositeGroup;
                }
            }

            foreach (DiscountComposite discountComposite in DiscountComposites)
            {
                DiscountCompositeGroup discountCompositeGroup = discountComposite.DiscountCompositeGroup;
                DiscountModel discountModel = discountCompositeGroup.DiscountModel;
                // isMatch is tested against a new model that carries only the wanted type.
                if (discountModel.isMatch(new DiscountModel(DiscountModelType.PROMOTION_COMBO)))
                {
                    return discountCompositeGroup;
                }
            }

            foreach (DiscountComposite discountComposite in DiscountComposites)
            {
                DiscountCompositeGroup discountCompositeGroup = discountComposite.DiscountCompositeGroup;
                DiscountModel discountModel = discountCompositeGroup.DiscountModel;
                if (discountModel.isMatch(new DiscountModel(DiscountModelType.PROMOTION_GROUP)))
                {
                    return discountCompositeGroup;
                }
            }

            // A cash-back group is kept aside so that any other open promotion rule wins over it.
            // If only cash-back groups are found, the last one seen is returned. With no candidate
            // at all, the result is null.
            DiscountCompositeGroup promotionCashBack = null;
            foreach (DiscountComposite discountComposite in DiscountComposites)
            {
                DiscountCompositeGroup discountCompositeGroup = discountComposite.DiscountCompositeGroup;
                DiscountModel discountModel = discountCompositeGroup.DiscountModel;
                PromotionRuleConfiguration promotionRuleConfiguration = discountModel.PromotionRuleConfiguration;
                if (!promotionRuleConfiguration.isOpenPromotionRule())
                {
                    continue;
                }
                if (discountModel.isMatch(new DiscountModel(DiscountModelType.PROMOTION_CASH_BACK)))
                {
                    promotionCashBack = discountCompositeGroup;
                }
                else
                {
                    return discountCompositeGroup;
                }
            }
            if (null != promotionCashBack)
            {
                return promotionCashBack;
            }

            return null;
        }

        // 组合相同优惠规则的优惠
        public virtual List<DiscountComposite> groupDiscountComposites()
        {
            // Builds a new list of cloned composites that merges entries sharing the same group
            // instance, DiscountType and CalculateType. The six amount fields are summed, e.g.
            // DiscountMoney 1.2 and 0.8 become one entry of 2.0. The item's own composites are
            // left as they are.
            List<DiscountComposite> groupedDiscountComposites = new List<DiscountComposite>();
            foreach (DiscountComposite discountComposite in DiscountComposites)
            {
                DiscountComposite targetDiscountComposite = null;
                foreach (DiscountComposite filterDiscountComposite in groupedDiscountComposites)
                {
                    if (filterDiscountComposite.DiscountCompositeGroup != discountComposite.DiscountCompositeGroup)
                    {
                        continue;
                    }
                    if (filterDiscountComposite.DiscountType != discountComposite.DiscountType)
                    {
                        continue;
                    }
                    if (filterDiscountComposite.CalculateType != discountComposite.CalculateType)
                    {
                        continue;
                    }
                    targetDiscountComposite = filterDiscountComposite;
                }
                if (null == targetDiscountComposite)
                {
                    targetDiscountComposite = (DiscountComposite) discountComposite.Clone();
                    groupedDiscountComposites.Add(targetDiscountComposite);
                }
                else
                {
                    targetDiscountComposite.CredentialMoney += discountComposite.CredentialMoney;
                    targetDiscountComposite.CredentialPrice += discountComposite.CredentialPrice;
                    targetDiscountComposite.DiscountMoney += discountComposite.DiscountMoney;
                    targetDiscountComposite.DiscountPrice += discountComposite.DiscountPrice;
                    targetDiscountComposite.CustomerPoint += discountComposite.CustomerPoint;
                    targetDiscountComposite.MoneyFromCustomerPoint += discountComposite.MoneyFromCustomerPoint;
                }
            }
            return groupedDiscountComposites;
        }

        /**
         * 含税总金额
         */
        public virtual decimal getTotalMoneyWithTax(DiscountModel model, DiscountMode? discount, SubjectType? subject)
        {
            // Tax is added only when needCollectTax holds, e.g. money 100 with tax 13 on a
            // tax-exclusive price gives 113. Otherwise the total is returned unchanged.
            decimal totalMoneyWithTax = getTotalMoney(model, discount, subject);
            if (needCollectTax())
            {
                totalMoneyWithTax += getTotalTaxMoney(model, discount, subject);
            }
            return totalMoneyWithTax;
        }

        /**
         * 不含税总金额
         */
        public virtual decimal getTotalMoneyWithoutTax(DiscountModel model, DiscountMode? discount, SubjectType? subject)
        {
            // Tax is subtracted only when a rate is set and the sell price already includes tax.
            // In every other case getTotalMoney is returned as it is.
            decimal totalMoneyWithoutTax = getTotalMoney(model, discount, subject);
            if (TaxFeeRate != null && SellPriceContainsTaxFee)
            {
                totalMoneyWithoutTax -= getTotalTaxMoney(model, discount, subject);
            }
            return totalMoneyWithoutTax;
        }

        /**
         * 含税总价
         */
        public virtual decimal getTotalPriceWithTax(DiscountModel model, DiscountMode? discount, SubjectType? subject)
        {
            // Same rule as the money version, applied to the total price and the total tax price.
            decimal totalPriceWithTax = getTotalPrice(model, discount, subject);
            if (needCollectTax())
            {
                totalPriceWithTax += getTotalTaxPrice(model, discount, subject);
            }
            return totalPriceWithTax;
        }

        /**
         * 不含税总价
         */
        public virtual decimal getTotalPriceWithoutTax(DiscountModel model, DiscountMode? discount, SubjectType? subject)
        {
            // Subtracts tax price only for tax-inclusive sell prices with a rate set.
            decimal totalPriceWithoutTax = getTotalPrice(model, discount, subject);
            if (TaxFeeRate != null && SellPriceContainsTaxFee)
            {
                totalPriceWithoutTax -= getTotalTaxPrice(model, discount, subject);
            }
            return totalPriceWithoutTax;
        }

        /**
         * 总购物篮单品应收金额
         */
        public virtual decimal TotalBasketAmountWithTax
        {
            get
            {
                // Adds the tax of all subjects, unfiltered, to the basket amount when the price
                // excludes tax.
                decimal totalBasketAmountWithTax = TotalBasketAmount;
                if (needCollectTax())
                {
                    totalBasketAmountWithTax += getTotalTaxMoney(null, null, null);
                }
                return totalBasketAmountWithTax;
            }
        }

        /**
         * 总购物篮单品应收金额
         */
        public virtual decimal TotalBasketAmount
        {
            get
            {
                // Removes the Goods-subject total when a pass-product discount is present, e.g.
                // total 50 with a Goods total of 20 gives 30. Without that discount, nothing is
                // subtracted.
                return getTotalMoney(null, null, null) - PassProductDiscountTotalAmount;
            }
        }

        /**
         * 总购物篮单品应收单价
         */
        public virtual decimal TotalBasketPrice
        {
            get
            {
                // Same deduction as TotalBasketAmount, using prices instead of money.
                return getTotalPrice(null, null, null) - PassProductDiscountTotalPrice;
            }
        }

        /**
         * 常存规则优惠含税总金额
         */
        public virtual decimal PassProductDiscountTotalAmountWithTax
        {
            get
            {
                decimal totalAmountWithTax = PassProductDiscountTotalAmount;
                // Tax is added only for a nonzero pass-product amount on a tax-exclusive price.
                if (totalAmountWithTax != 0 && needCollectTax())
                {
                    totalAmountWithTax += getTotalTaxMoney(null, null, SubjectType.Goods);
                }
                return totalAmountWithTax;
            }
        }

        /**
         * 常存规则优惠总金额
         */
        public virtual decimal PassProductDiscountTotalAmount
        {
            get
            {
                // Zero unless a composite of type CUSTOMER_PASS_PRODUCT_DISCOUNT is attached. When
                // one is, this is the total money filtered to SubjectType.Goods.
                return HasPassProductDiscount ? getTotalMoney(null, null, SubjectType.Goods) : 0;
            }
        }

        /**
         * 常存规则优惠总价格
         */
        public virtual decimal PassProductDiscountTotalPrice
        {
            get
            {
                return HasPassProductDiscount ? getTotalPrice(null, null, SubjectType.Goods) : 0;
            }
        }

        /**
         * 是否有常存规则优惠
         */
        public virtual bool HasPassProductDiscount
        {
            get
            {
                return hasDiscountType(DiscountType.CUSTOMER_PASS_PRODUCT_DISCOUNT);
            }
        }

        /**
         * 是否有组合单优惠
         */
        public virtual bool HasComboDiscount
        {
            get
            {
                return hasDiscountType(DiscountType.PROMOTION_COMBO);
            }
        }

        /**
         * 需要收取税额
         */
        public virtual bool needCollectTax()
        {
            // True only when a tax rate is set and the sell price excludes tax. The with-tax
            // getters add tax only in this case.
            if (null == TaxFeeRate)
            {
                return false;
            }
            if (SellPriceContainsTaxFee)
            {
                return false;
            }
            return true;
        }

        /**
         * 非优惠券类优惠金额
         */
        public virtual decimal getNonCouponDiscountMoney()
        {
            // Sums DiscountMoney over composites whose rule configuration does not have the coupon
            // promotion open.
            decimal totalDiscountMoney = 0;
            foreach (DiscountComposite discountComposite in DiscountComposites)
            {
                if (!discountComposite.DiscountCompositeGroup.DiscountModel.PromotionRuleConfiguration.isOpenPromotionCoupon())
                {
                    totalDiscountMoney += discountComposite.DiscountMoney;
                }
            }
            return totalDiscountMoney;
        }

        /**
         * 总优惠金额
         */
        public virtual decimal getTotalDiscountMoney(DiscountModel model, DiscountMode? discount, SubjectType? subject)
        {
            decimal totalDiscountMoney = 0;
            foreach (DiscountComposite discountComposite in DiscountComposites)
            {
                // Each composite decides through match whether it fits the given mode and subject.
                // Null filters are passed on as they are.
                if (discountComposite.match(discount, subject))
                {
                    totalDiscountMoney += discountComposite.DiscountMoney;
                }
            }
            return totalDiscountMoney;
        }

        /**
         * 总优惠价格
         */
        public virtual decimal getTotalDiscountPrice(DiscountMode? discountMode, SubjectType? subjectType)
        {
            decimal totalDiscountPrice = 0;
            foreach (DiscountComposite discountComposite in DiscountComposites)
            {
                if (discountComposite.match(discountMode, subjectType))
                {
                    totalDiscountPrice += discountComposite.DiscountPrice;
                }
            }
            return totalDiscountPrice;
        }

        /**
         * 冲差优惠总金额
         */
        public virtual decimal getTotalFinaOffsetMoney()
        {
            decimal totalDiscountMoney = 0;
            foreach (DiscountComposite discountComposite in DiscountComposites)
            {
                // Composites with IsOpenIncome count toward offset totals through
                // getFinaOffsetMoney. The busi methods below sum the composites without it.
                if (discountComposite.IsOpenIncome)
                {
                    totalDiscountMoney += discountComposite.getFinaOffsetMoney();
                }
            }
            return totalDiscountMoney;
        }

        /**
         * 冲差优惠总价格
         */
        public virtual decimal getTotalFinaOffsetPrice()
        {
            decimal totalDiscountMoney = 0;
            foreach (DiscountComposite discountComposite in DiscountComposites)
            {
                if (discountComposite.IsOpenIncome)
                {
                    totalDiscountMoney += discountComposite.getFinaOffsetPrice();
                }
            }
            return totalDiscountMoney;
        }

        /**
         * 业务优惠总金额
         */
        public virtual decimal getTotalBusiDiscountMoney()
        {
            // Counterpart of the offset sum: only composites without IsOpenIncome contribute their
            // DiscountMoney.
            decimal totalDiscountMoney = 0;
            foreach (DiscountComposite discountComposite in DiscountComposites)
            {
                if (!discountComposite.IsOpenIncome)
                {
                    totalDiscountMoney += discountComposite.DiscountMoney;
                }
            }
            return totalDiscountMoney;
        }

        /**
         * 业务优惠总价格
         */
        public virtual decimal getTotalBusiDiscountPrice()
        {
            decimal totalDiscountMoney = 0;
            foreach (DiscountComposite discountComposite in DiscountComposites)
            {
                if (!discountComposite.IsOpenIncome)
                {
                    totalDiscountMoney += discountComposite.DiscountPrice;
                }
            }
            return totalDiscountMoney;
        }

        /**
         * 开启冲差的业务优惠总金额
         */
        public virtual decimal getTotalBusiDiscountMoneyOfFinaOffset()
        {
            // For composites with IsOpenIncome, this sums their BusiDiscountMoney rather than
            // their offset money.
            decimal totalDiscountMoney = 0;
            foreach (DiscountComposite discountComposite in DiscountComposites)
            {
                if (discountComposite.IsOpenIncome)
                {
                    totalDiscountMoney += discountComposite.BusiDiscountMoney;
                }
            }
            return totalDiscountMoney;
        }

        /**
         * 开启冲差的业务优惠总价格
         */
        public virtual decimal getTotalBusiDiscountPriceOfFinaOffset()
        {
            decimal totalDiscountMoney = 0;
            foreach (DiscountComposite discountComposite in DiscountComposites)
            {
                if (discountComposite.IsOpenIncome)
                {
                    totalDiscountMoney += discountComposite.BusiDiscountPrice;
                }
            }
            return totalDiscountMoney;
        }

        /**
         * 排除冲差优惠后的商品总金额
         */
        public virtual decimal getTotalBusiMoneyWithoutExceptFinaOffset()
        {
            // Total money net of offset discounts only, e.g. total 100 with offset 10 gives 90.
            return getTotalMoney(null, null, null) - getTotalFinaOffsetMoney();
        }

        /**
         * 排除冲差优惠后的订单总金额(此方法用于计算订单总数使用)
         */
        public virtual decimal getTotalBusiMoneyExceptFinaOffset()
        {
            // Adds back the business part of offset composites, e.g. total 100, offset 10 and
            // business part 4 give 94.
            return getTotalMoney(null, null, null) - getTotalFinaOffsetMoney() + getTotalBusiDiscountMoneyOfFinaOffset();
        }

        /**
         * 排除冲差优惠后的订单单价
         */
        public virtual decimal getTotalBusiPriceExceptFinaOffset()
        {
            return getTotalPrice(null, null, null) - getTotalFinaOffsetPrice() + getTotalBusiDiscountPriceOfFinaOffset();
        }

        /**
         * 是否全额使用
         */
        public bool isUseAll()
        {
            // Exact decimal equality: any difference in scale-free value counts as not fully used.
            return UsableQuantity == Quantity;
        }

        /**
         * 获取已存在的优惠类型集合
         */
        public virtual List<DiscountModelType> getDiscountModelTypes()
        {
            // Lists the distinct model types in the order they first appear among the composites.
            List<DiscountModelType> discountModelTypes = new List<DiscountModelType>();
            foreach (DiscountComposite discountComposite in DiscountComposites)
            {
                DiscountModelType discountModelType = discountComposite.DiscountCompositeGroup.DiscountModel.DiscountModelType;
                if (!discountModelTypes.Contains(discountModelType))
                {
                    discountModelTypes.Add(discountModelType);
                }
            }
            return discountModelTypes;
        }

        /**
         * 是否包含对应优惠的优惠明细(不校验交易类型)
         */
        public virtual bool hasDiscountModel(DiscountModel discountModel)
        {
            foreach (DiscountComposite discountComposite in DiscountComposites)
            {
                if (discountComposite.DiscountCompositeGroup.DiscountModel.isMatch(discountModel))
                {
                    return true;
                }
            }
            return false;
        }

        /**
         * 是否有优惠明细
         */
        public virtual bool hasAnyDiscountModel()
        {
            return DiscountComposites.Count > 0;
        }

        /**
         * 是否包含对应优惠的优惠明细(不校验交易类型)
         */
        public virtual bool hasDiscountType(DiscountType discountType)
        {
            foreach (DiscountComposite discountComposite in DiscountComposites)
            {
                if (discountComposite.DiscountType == discountType)
                {
                    return true;
                }
            }
            return false;
        }

        /**
         * 克隆
         */
        public virtual BasketItem Clone()
        {
            // Shallow copy: the lists and the PropertyBag are shared with the original until they
            // are replaced.
            return (BasketItem)this.MemberwiseClone();
        }

        /**
         * 取得分组KEY
         * @return
         */
        public string getGroupKey()
        {
            // Items without a master group get a "0_" prefix followed by the match key. All other
            // items get "1_", then the master model key, then the match key. Each of the three
            // branches below builds the key in that same form.
            DiscountCompositeGroup appliedGroup = this.getMasterDiscountCompositeGroup();
            if (appliedGroup == null)
            {
                return "0_" + this.getMatchKey();
            }
            else if (appliedGroup.DiscountModel.DiscountModelType == DiscountModelType.PROMOTION_PRODUCT_DISCOUNT)
            {
                String appliedGroupKey = "1_" + appliedGroup.DiscountModel.getModelKey();
                return appliedGroupKey + this.getMatchKey();
            }
            else if (appliedGroup.DiscountModel.DiscountModelType == DiscountModelType.PROMOTION_GRADIENT_DISCOUNT)
            {
                String appliedGroupKey = "1_" + appliedGroup.DiscountModel.getModelKey();
                return appliedGroupKey + this.getMatchKey();
            }
            else
            {
                String appliedGroupKey = "1_" + appliedGroup.DiscountModel.getModelKey();
                return appliedGroupKey + this.getMatchKey();
            }
        }

        /**
         * 取购物篮商品主折扣的常存优惠规则
         */
        public virtual DiscountCompositeGroup AppliedCustomerPassProductGroup
        {
            get
            {
                // Returns the first composite's group whose rule has customer pass product open,
                // the same test as the first pass of getMasterDiscountCompositeGroup, or null if
                // none has it.
                foreach (DiscountComposite discountComposite in DiscountComposites)
                {
                    DiscountCompositeGroup discountCompositeGroup = discountComposite.DiscountCompositeGroup;
                    DiscountModel discountModel = discountCompositeGroup.DiscountModel;
                    PromotionRuleConfiguration promotionRuleConfiguration = discountModel.PromotionRuleConfiguration;
                    if (promotionRuleConfiguration.isOpenCustomerPassProduct())
                    {
                        return discountCompositeGroup;
                    }
                }
                return null;
            }
        }
    }
}
