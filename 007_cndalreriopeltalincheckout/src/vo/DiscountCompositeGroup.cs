/*
 * Gathers the discount composites produced for one discount model, along with the models combined
 * or not combined with it, a use count and expected rule items, and totals their money. Callers
 * build it up through repeated add calls, and every getter recomputes from the current lists, so
 * totals change as composites are added. Several composites can point at the same basket item, so
 * the basket-level totals count each item once while the per-composite totals add every composite.
 */
using System;
using System.Collections.Generic;
using cn.dalrerio.peltalin.checkout.util;
using cn.dalrerio.peltalin.checkout.domain;

namespace cn.dalrerio.peltalin.checkout.vo
{
    [Serializable]
    public class DiscountCompositeGroup : ICloneable
    {
        public DiscountModel DiscountModel { get; set; }

        public List<DiscountComposite> DiscountComposites { get; set; } = new List<DiscountComposite>();

        public List<DiscountModel> CombinedDiscountModels { get; set; } = new List<DiscountModel>();

        public List<DiscountModel> UncombinedDiscountModels { get; set; } = new List<DiscountModel>();

        public int UseCount { get; set; } = 0;

        public List<ExpectedMatchedRuleItem> ExpectedRuleItems { get; set; } = new List<ExpectedMatchedRuleItem>();

        public decimal PrivilegeCardDiscountMoney { get; set; } = 0;

        public decimal OverflowAmount { get; set; } = 0;

        public bool ExeLowerCustomerPrice { get; set; } = true;

        public DiscountCompositeGroup(DiscountModel discountModel)
        {
            this.DiscountModel = discountModel;
        }


        /// <summary>
        /// Adds the ExpectedCount of every expected rule item; 0 when there are none.
        /// </summary>
        public virtual int getExpectedQuantity()
        {
            int count = 0;
            foreach (ExpectedMatchedRuleItem tgExpectedMatchedRuleItem in this.ExpectedRuleItems)
            {
                count += tgExpectedMatchedRuleItem.ExpectedCount;
            }
            return count;
        }

        /// <summary>
        /// Merges by identity: the casts to object make == compare references, so only the very
        /// same ExpectedRuleItem instance counts as a duplicate, even if another holds equal data.
        /// On a hit the incoming count and bind items are added to the existing entry and the
        /// incoming object is dropped; on a miss the incoming object itself is stored, so later
        /// merges change it in place.
        /// </summary>
        public virtual void addExpectedRuleItem(ExpectedMatchedRuleItem tgExpectedRuleItem)
        {
            bool has = false;
            foreach (ExpectedMatchedRuleItem tgExpectedMatchedRuleItem in this.ExpectedRuleItems)
            {
                if ((object)tgExpectedMatchedRuleItem.ExpectedRuleItem == (object)tgExpectedRuleItem.ExpectedRuleItem)
                {
                    tgExpectedMatchedRuleItem.ExpectedCount += tgExpectedRuleItem.ExpectedCount;
                    tgExpectedMatchedRuleItem.addBindItem(tgExpectedRuleItem.BindItemDict);
                    has = true;
                    break;
                }
            }
            if (!has)
            {
                this.ExpectedRuleItems.Add(tgExpectedRuleItem);
            }
        }

        public virtual void addCombinedDiscountModel(DiscountModel combinedDiscountModel)
        {
            this.CombinedDiscountModels.Add(combinedDiscountModel);
        }

        public virtual void addUncombinedDiscountModel(DiscountModel uncombinedDiscountModel)
        {
            this.UncombinedDiscountModels.Add(uncombinedDiscountModel);
        }

        public virtual void addUseCount(int useCount)
        {
            this.UseCount += useCount;
        }

        public virtual void addDiscountComposite(DiscountComposite discountComposite)
        {
            this.DiscountComposites.Add(discountComposite);
        }

        /// <summary>
        /// Totals each distinct basket item once, checked with the list's Contains, so composites
        /// on items A, A and B add the money of A and B only. The subject type is passed through
        /// and the other two filters are null.
        /// </summary>
        public virtual decimal getTotalMoney(SubjectType? subjectType)
        {
            decimal money = 0;
            List<BasketItem> basketItems = new List<BasketItem>();
            using (List<DiscountComposite>.Enumerator enumerator = this.DiscountComposites.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    DiscountComposite discountComposite = enumerator.Current;
                    BasketItem basketItem = discountComposite.BasketItem;
                    if (!basketItems.Contains(basketItem))
                    {
                        money += basketItem.getTotalMoney(null, null, subjectType);
                        basketItems.Add(basketItem);
                    }
                }
            }
            return money;
        }

        /// <summary>
        /// Unlike the money total, sums every composite, so two composites on one basket item both
        /// count.
        /// </summary>
        public virtual decimal getTotalDiscountMoney()
        {
            decimal money = 0;
            foreach (DiscountComposite discountComposite in this.DiscountComposites)
            {
                money += discountComposite.DiscountMoney;
            }
            return money;
        }

        public virtual decimal getTotalCredentialMoney()
        {
            decimal money = 0;
            foreach (DiscountComposite discountComposite in this.DiscountComposites)
            {
                money += discountComposite.CredentialMoney;
            }
            return money;
        }

        /// <summary>
        /// Only composites with IsOpenIncome set contribute.
        /// </summary>
        public virtual decimal getTotalFinaOffsetMoney()
        {
            decimal money = 0;
            foreach (DiscountComposite discountComposite in this.DiscountComposites)
            {
                if (discountComposite.IsOpenIncome)
                {
                    money += discountComposite.getFinaOffsetMoney();
                }
            }
            return money;
        }

        /// <summary>
        /// Uses the same IsOpenIncome filter as getTotalFinaOffsetMoney, so the two totals cover
        /// the same composites.
        /// </summary>
        public virtual decimal getTotalBusiDiscountMoneyOfFinaOffset()
        {
            decimal money = 0;
            foreach (DiscountComposite discountComposite in this.DiscountComposites)
            {
                if (discountComposite.IsOpenIncome)
                {
                    money += discountComposite.BusiDiscountMoney;
                }
            }
            return money;
        }

        /// <summary>
        /// Counts each distinct basket item once, in the same way as getTotalMoney.
        /// </summary>
        public virtual decimal getTotalBusiMoneyExceptFinaOffset()
        {
            decimal money = 0;
            List<BasketItem> basketItems = new List<BasketItem>();
            using (List<DiscountComposite>.Enumerator enumerator = this.DiscountComposites.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    DiscountComposite discountComposite = enumerator.Current;
                    BasketItem basketItem = discountComposite.BasketItem;
                    if (!basketItems.Contains(basketItem))
                    {
                        money += basketItem.getTotalBusiMoneyExceptFinaOffset();
                        basketItems.Add(basketItem);
                    }
                }
            }
            return money;
        }

        /// <summary>
        /// MemberwiseClone is shallow: the DiscountModel and all four lists are the same instances
        /// in the clone, so adding to a list on one is seen by the other; only UseCount and the
        /// decimal and bool values are independent.
        /// </summary>
        public object Clone()
        {
            return (DiscountCompositeGroup)this.MemberwiseClone();
        }
    }
}
