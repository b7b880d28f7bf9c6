/*
 * Records how one discount applies to one basket item: it ties a DiscountCompositeGroup to a
 * BasketItem. It holds the matched quantity, the CredentialMoney and CredentialPrice amounts, the
 * computed discount fields, the platform-side Busi values and the customer-point exchange amounts.
 * bind and unbind add or remove the object in the DiscountComposites lists of both owners. When
 * basket items are combined or divided by quantity, mergeByQuantity and splitByQuantity first
 * record the post-discount state. They then recompute Credential amounts from the basket item and
 * redistribute the discount according to CalculateType, letting BasketItemUtil derive the
 * remaining fields. Merging also folds the other composite's group into this one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using cn.dalrerio.peltalin.checkout.util;

namespace cn.dalrerio.peltalin.checkout.vo
{
    /// <summary>
    /// JsonIgnore on the two owner links keeps JSON output from following them back to the group
    /// and the basket item, whose DiscountComposites lists contain this object.
    /// </summary>
    [Serializable]
    public class DiscountComposite : ICloneable
    {
        #region 属性

        [JsonIgnore]
        public DiscountCompositeGroup DiscountCompositeGroup { get; set; }
        [JsonIgnore]
        public BasketItem BasketItem { get; set; }

        /// <summary>
        /// Read through the group's DiscountModel, so DiscountCompositeGroup must already be set
        /// when this is read.
        /// </summary>
        public ThirdDiscount ThirdDiscount
        {
            get
            {
                return this.DiscountCompositeGroup.DiscountModel.ThirdDiscount;
            }
        }

        public DiscountType DiscountType { get; set; }
        public CalculateType CalculateType { get; set; }
        public DiscountMode DiscountMode { get; set; }
        public Nullable<SubjectType> SubjectType { get; set; }
        public Boolean IsOpenIncome { get; set; } = false;

        /// <summary>
        /// 匹配该次优惠的成份商品的数量
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal quantity = 0;
        public decimal Quantity { get => quantity; set => quantity = value; }
        /// <summary>
        /// 本次记忆金额
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal credentialMoney = 0;
        public decimal CredentialMoney { get => credentialMoney; set => credentialMoney = value; }
        /// <summary>
        /// 本次记忆价格
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal credentialPrice = 0;
        public decimal CredentialPrice { get => credentialPrice; set => credentialPrice = value; }

        /// <summary>
        /// 优惠系数
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal discount = 0;
        public decimal Discount { get => discount; set => discount = value; }
        /// <summary>
        /// 折让总金额
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal discountMoney = 0;
        public decimal DiscountMoney { get => discountMoney; set => discountMoney = value; }
        /// <summary>
        /// 本次优惠总价格
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal discountPrice = 0;
        public decimal DiscountPrice { get => discountPrice; set => discountPrice = value; }
        /// <summary>
        /// 实际优惠系数【从平台进来的优惠系数】
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal busiDiscount = 0;
        public decimal BusiDiscount { get => busiDiscount; set => busiDiscount = value; }
        /// <summary>
        /// 实际优惠金额【从平台进来的优惠金额】
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal busiDiscountMoney = 0;
        public decimal BusiDiscountMoney { get => busiDiscountMoney; set => busiDiscountMoney = value; }
        /// <summary>
        /// 实际优惠价格【从平台进来的优惠价格】
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal busiDiscountPrice = 0;
        public decimal BusiDiscountPrice { get => busiDiscountPrice; set => busiDiscountPrice = value; }
        /// <summary>
        /// 积分换购：积分折算
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal customerPoint = 0;
        public decimal CustomerPoint { get => customerPoint; set => customerPoint = value; }
        /// <summary>
        /// 积分换购：换购金额
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal moneyFromCustomerPoint = 0;
        public decimal MoneyFromCustomerPoint { get => moneyFromCustomerPoint; set => moneyFromCustomerPoint = value; }
        /// <summary>
        /// 积分换购：换购人会员卡uid
        /// </summary>
        public long CustomerPrivilegeCardUid { get; set; }
        /// <summary>
        /// 积分换购：换购人会员卡id
        /// </summary>
        public long CustomerPrivilegeCardItemId { get; set; }
        #endregion

        /// <summary>
        /// The constructor only stores the two links; the object is not in either owner's list
        /// until bind is called.
        /// </summary>
        public DiscountComposite(DiscountCompositeGroup discountCompositeGroup, BasketItem basketItem)
        {
            DiscountCompositeGroup = discountCompositeGroup;
            BasketItem = basketItem;
        }

        /// <summary>
        /// The Contains checks make a repeated bind harmless; since Equals is not overridden here,
        /// they compare by reference.
        /// </summary>
        public void bind()
        {
            List<DiscountComposite> compositeGroup = DiscountCompositeGroup.DiscountComposites;
            if (!compositeGroup.Contains(this))
            {
                compositeGroup.Add(this);
            }
            List<DiscountComposite> basketComposite = BasketItem.DiscountComposites;
            if (!basketComposite.Contains(this))
            {
                basketComposite.Add(this);
            }
        }
        /// <summary>
        /// List.Remove drops only the first matching entry and does nothing if this object is
        /// absent from a list.
        /// </summary>
        public void unbind()
        {
            DiscountCompositeGroup.DiscountComposites.Remove(this);
            BasketItem.DiscountComposites.Remove(this);
        }

        /// <summary>
        /// 合并组
        /// </summary>
        /// <param name="mergeComposite">被合并的对象</param>
        private void mergeGroup(DiscountComposite mergeComposite)
        {
            // Both composites already share a group, so there is nothing to move.
            if (ReferenceEquals(DiscountCompositeGroup, mergeComposite.DiscountCompositeGroup))
            {
                return;
            }
            DiscountCompositeGroup mergeComponentGroup = mergeComposite.DiscountCompositeGroup;
            // UseCount is transferred to this group and zeroed on the source, so the combined
            // total stays unchanged.
            DiscountCompositeGroup.addUseCount(mergeComponentGroup.UseCount);
            mergeComponentGroup.UseCount = 0;
            // Each composite of the other group is repointed to this group and added to it.
            foreach (DiscountComposite otherComposite in mergeComponentGroup.DiscountComposites)
            {
                otherComposite.DiscountCompositeGroup = DiscountCompositeGroup;
                DiscountCompositeGroup.addDiscountComposite(otherComposite);
            }
            // The source list is cleared after the loop, not inside it, because changing a List
            // during foreach throws.
            mergeComponentGroup.DiscountComposites.Clear();
            // Expected rule items move the same way: they are appended here and then cleared from
            // the source.
            foreach (ExpectedMatchedRuleItem expected in mergeComponentGroup.ExpectedRuleItems)
            {
                DiscountCompositeGroup.addExpectedRuleItem(expected);
            }
            mergeComponentGroup.ExpectedRuleItems.Clear();
            // The privilege-card discount money is moved in the same way, so its sum across both
            // groups is preserved.
            DiscountCompositeGroup.PrivilegeCardDiscountMoney += mergeComponentGroup.PrivilegeCardDiscountMoney;
            mergeComponentGroup.PrivilegeCardDiscountMoney = 0;
        }

        /// <summary>
        /// 按数量合并成为批发单位
        /// 1 修改 对应字段【 Quantity（数量）、CredentialMoney（小记金额）、CredentialPrice（小记价格）】
        /// 2 优惠合并合计
        /// </summary>
        /// <param name="srcBasketItem">合并前的商品条目</param>
        /// <param name="mergeComposite">被合并的商品所对应的DiscountComposite对象</param>
        public virtual void mergeBaseByQuantity(BasketItem srcBasketItem, DiscountComposite mergeComposite)
        {
            // Quantities add, but Credential amounts are not summed; they are re-read from
            // srcBasketItem's totals under this group's DiscountModel, DiscountMode and
            // SubjectType.
            Quantity += mergeComposite.Quantity;
            CredentialMoney = srcBasketItem.getTotalMoney(DiscountCompositeGroup.DiscountModel, DiscountMode, SubjectType);
            CredentialPrice = srcBasketItem.getTotalPrice(DiscountCompositeGroup.DiscountModel, DiscountMode, SubjectType);
            mergeGroup(mergeComposite);
        }

        public virtual void mergeByQuantity(BasketItem srcBasketItem, DiscountComposite mergeComposite)
        {
            // The before-state must be taken first, because mergeBaseByQuantity overwrites
            // CredentialMoney and CredentialPrice.
            BeforeState beforeState = getBeforeStateOfMerge(srcBasketItem, mergeComposite);
            mergeBaseByQuantity(srcBasketItem, mergeComposite);
            mergeBusiByQuantity(srcBasketItem, mergeComposite, beforeState);
            // The platform discount money and the point-exchange amounts are plain sums of the two
            // composites.
            BusiDiscountMoney += mergeComposite.BusiDiscountMoney;
            CustomerPoint += mergeComposite.CustomerPoint;
            MoneyFromCustomerPoint += mergeComposite.MoneyFromCustomerPoint;
        }

        /// <summary>
        /// Post-discount price and money, captured before Credential values are overwritten by a
        /// merge or split.
        /// </summary>
        class BeforeState
        {
            public decimal discountedPrice { get; set; }
            public decimal discountedMoney { get; set; }
        }
        private BeforeState getBeforeStateOfMerge(BasketItem srcBasketItem, DiscountComposite mergeComposite)
        {
            BeforeState result = new BeforeState();
            // Only this composite's price is kept, because a unit price is not added up when
            // quantities combine.
            result.discountedPrice = CredentialPrice - DiscountPrice;
            /*修改原数据【DiscountMoney】。修改原数据中的小计金额 与 折让总金额的差值 = 底下是两个组合在一起之前两个数据的差*/
            result.discountedMoney = (CredentialMoney - DiscountMoney) + (mergeComposite.CredentialMoney - mergeComposite.DiscountMoney);
            return result;
        }
        private void mergeBusiByQuantity(BasketItem srcBasketItem, DiscountComposite mergeComposite, BeforeState beforeState)
        {
            // Money mode adds the other composite's DiscountMoney, and calByMoney derives the
            // dependent fields from it.
            if (CalculateType == CalculateType.Money)
            {
                DiscountMoney += mergeComposite.DiscountMoney;
                BasketItemUtil.calByMoney(this);
            }
            else if (CalculateType == CalculateType.MoneyAfter)
            {
                // MoneyAfter keeps the combined post-discount money; e.g. with a new
                // CredentialMoney of 150 and a discountedMoney of 120, DiscountMoney becomes 30.
                DiscountMoney = CredentialMoney - beforeState.discountedMoney;
                BasketItemUtil.calByMoney(this);
            }
            else if (CalculateType == CalculateType.Price)
            {
                // Price mode keeps the previous discounted unit price: a price of 10 with 2 off
                // gives 8, so a recomputed CredentialPrice of 10 again yields a DiscountPrice of
                // 2.
                DiscountPrice = CredentialPrice - beforeState.discountedPrice;
                BasketItemUtil.calByPrice(this);
            }
            else
            {
                // Any other CalculateType keeps the existing Discount coefficient and recalculates
                // from it.
                BasketItemUtil.calByDiscount(this);
            }
        }

        private DiscountComposite splitBaseByQuantity(BasketItem splitBasketItem, BasketItem srcBasketItem)
        {
            // The new composite shares this group but is not bound into either list here.
            DiscountComposite composite = new DiscountComposite(DiscountCompositeGroup, splitBasketItem);
            // The cached matchKey is copied so that both halves report the same key.
            composite.matchKey = matchKey;
            composite.DiscountType = DiscountType;
            composite.DiscountMode = DiscountMode;
            composite.SubjectType = SubjectType;
            composite.CalculateType = CalculateType;
            composite.Quantity = splitBasketItem.Quantity;
            // This composite's Quantity drops by the split-off amount; splitByQuantity relies on
            // this when it derives the default rate.
            Quantity -= composite.Quantity;
            // Both sides' Credential amounts are re-read from their own basket items rather than
            // being divided.
            composite.CredentialMoney = splitBasketItem.getTotalMoney(DiscountCompositeGroup.DiscountModel, DiscountMode, SubjectType);
            composite.CredentialPrice = splitBasketItem.getTotalPrice(DiscountCompositeGroup.DiscountModel, DiscountMode, SubjectType);
            CredentialMoney = srcBasketItem.getTotalMoney(DiscountCompositeGroup.DiscountModel, DiscountMode, SubjectType);
            CredentialPrice = srcBasketItem.getTotalPrice(DiscountCompositeGroup.DiscountModel, DiscountMode, SubjectType);
            return composite;
        }
        /// <summary>
        /// Called before splitBaseByQuantity changes CredentialMoney and CredentialPrice.
        /// </summary>
        private BeforeState getBeforeStateOfSplit(BasketItem srcBasketItem)
        {
            BeforeState result = new BeforeState();
            result.discountedPrice = CredentialPrice - DiscountPrice;
            result.discountedMoney = CredentialMoney - DiscountMoney;
            return result;
        }
        /// <summary>
        /// 按数量拆分批发单位
        /// </summary>
        /// <param name="splitBasketItem">分离出来的商品条目</param>
        /// <param name="srcBasketItem">原有的商品条目</param>
        /// <param name="rate">分离数量除以原有数量的比值（传入null时按数量计算）</param>
        public virtual DiscountComposite splitByQuantity(BasketItem splitBasketItem, BasketItem srcBasketItem, decimal? rate = null)
        {
            // The before-state is taken first, for the same reason as in a merge.
            BeforeState beforeState = getBeforeStateOfSplit(srcBasketItem);
            DiscountComposite composite = splitBaseByQuantity(splitBasketItem, srcBasketItem);
            if (!rate.HasValue)
            {
                // Quantity has already been reduced, so Quantity plus the split quantity is the
                // original amount; e.g. 10 split by 3 leaves 7, and rate = 3 / 10 = 0.3.
                rate = splitBasketItem.Quantity / (Quantity + splitBasketItem.Quantity);
            }

            splitBusiByQuantity(splitBasketItem, srcBasketItem, composite, beforeState, rate);
            // The split-off side gets the rounded share and this side keeps the remainder, so the
            // two still add up to the original; e.g. 100 points at rate 0.3 gives 30 and 70.
            composite.CustomerPoint = NumberUtil.getPointAfterRound((CustomerPoint * rate));
            composite.MoneyFromCustomerPoint = NumberUtil.getMoneyAfterRound(MoneyFromCustomerPoint * rate);
            CustomerPoint -= composite.CustomerPoint;
            MoneyFromCustomerPoint -= composite.MoneyFromCustomerPoint;
            return composite;
        }

        /// <summary>
        /// 拿分离出去的对象与比例，来改变条目中的对应字段：【DiscountMoney，DiscountPrice，Discount】
        /// </summary>
        /// <param name="splitBasketItem"></param>
        /// <param name="srcBasketItem"></param>
        /// <param name="composite">分离出去的流水优惠对象</param>
        /// <param name="beforeState"></param>
        /// <param name="rate">分离数量除以原有数量的比值</param>
        private void splitBusiByQuantity(BasketItem splitBasketItem, BasketItem srcBasketItem, DiscountComposite composite, BeforeState beforeState, decimal? rate)
        {
            // The split-off DiscountMoney is the rounded share and this side keeps exactly the
            // rest; each side then recalculates its dependent fields.
            if (CalculateType == CalculateType.Money)
            {
                //金额
                composite.DiscountMoney = NumberUtil.getMoneyAfterRound(DiscountMoney * rate);
                BasketItemUtil.calByMoney(composite);
                DiscountMoney -= composite.DiscountMoney;
                BasketItemUtil.calByMoney(this);
            }
            else if (CalculateType == CalculateType.MoneyAfter)
            {
                //折后金额
                decimal composite_discountedMoney = NumberUtil.getMoneyAfterRound(beforeState.discountedMoney * rate);
                // The post-discount money is divided by rate, and each side's DiscountMoney is its
                // own CredentialMoney minus its share of that money.
                composite.DiscountMoney = composite.CredentialMoney - composite_discountedMoney;
                BasketItemUtil.calByMoney(composite);

                // beforeState.discountedMoney minus the split-off share is the post-discount money
                // that remains with this side.
                DiscountMoney = CredentialMoney - (beforeState.discountedMoney - composite_discountedMoney);
                BasketItemUtil.calByMoney(this);
            }
            else if (CalculateType == CalculateType.Price)
            {
                //折扣价
                composite.DiscountPrice = composite.CredentialPrice - beforeState.discountedPrice;
                BasketItemUtil.calByPrice(composite);

                DiscountPrice = CredentialPrice - beforeState.discountedPrice;
                BasketItemUtil.calByPrice(this);
            }
            else
            {
                //折扣
                composite.Discount = Discount;
                BasketItemUtil.calByDiscount(composite);
                BasketItemUtil.calByDiscount(this);
            }
        }

        /// <summary>
        /// MemberwiseClone is shallow, so the copy shares the group, the basket item and the cached
        /// matchKey with the original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// 匹配优惠方式与适用范围
        /// </summary>
        /// <param name="discountMode"></param>
        /// <param name="subjectType"></param>
        /// <returns></returns>
        public virtual Boolean match(Nullable<DiscountMode> discountMode, Nullable<SubjectType> subjectType)
        {
            // A null argument acts as a wildcard; only a given value that differs causes a
            // mismatch.
            if (discountMode != null && discountMode != DiscountMode)
            {
                return false;
            }
            // Nullable Equals treats null and a value as unequal, so a composite with no
            // SubjectType fails any non-null subjectType.
            if (subjectType != null && !subjectType.Equals(SubjectType))
            {
                return false;
            }
            return true;
        }

        private string matchKey;
        /// <summary>
        /// The key is built once and cached; later changes to the fields it uses do not update it.
        /// </summary>
        public string getMatchKey()
        {
            if (matchKey == null)
            {
                StringBuilder matchBuilder = new StringBuilder();
                // Enum values are appended by name, and a null SubjectType appends nothing before
                // its separator.
                matchBuilder.Append(DiscountType).Append(";");
                matchBuilder.Append(CalculateType).Append(";");
                matchBuilder.Append(DiscountMode).Append(";");
                matchBuilder.Append(SubjectType).Append(";");
                // For gradient discounts the coefficient is part of the key, so composites with
                // different rates get different keys.
                if (DiscountType == DiscountType.PROMOTION_GRADIENT_DISCOUNT)
                {
                    matchBuilder.Append(Discount).Append(";");
                }
                matchKey = matchBuilder.ToString();
            }
            return matchKey;
        }

        /// <summary>
        /// The difference between the platform discount money and the computed discount money; it
        /// is positive when the platform value is larger.
        /// </summary>
        public virtual decimal getFinaOffsetMoney()
        {
            return BusiDiscountMoney - DiscountMoney;
        }

        public virtual decimal getFinaOffsetPrice()
        {
            return BusiDiscountPrice - DiscountPrice;
        }
        #region 仅平台订单结构相关使用

        /// <summary>
        /// Each property walks the chain from the group to the rule, so every link in that chain
        /// must be non-null.
        /// </summary>
        public virtual long PromotionRuleUid { get => DiscountCompositeGroup.DiscountModel.PromotionRuleConfiguration.PromotionRule.Uid; }
        public virtual long PromotionRuleUserId { get => DiscountCompositeGroup.DiscountModel.PromotionRuleConfiguration.PromotionRule.UserId; }

        public virtual long PointExchangeRuleUid { get => DiscountCompositeGroup.DiscountModel.PromotionRuleConfiguration.CustomerPointExchangeRule.Uid; }

        /// <summary>
        /// Per-unit values; with a Quantity of zero, the decimal division throws
        /// DivideByZeroException.
        /// </summary>
        public virtual decimal AppliedCustomerPoint { get => CustomerPoint / Quantity; }
        public virtual decimal AppliedMoneyFromCustomerPoint { get => MoneyFromCustomerPoint / Quantity; }
        #endregion
    }
}
