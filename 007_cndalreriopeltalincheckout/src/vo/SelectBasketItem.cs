/*
 * Tracks how much of one basket item a selection uses: a quantity, discount and credential money,
 * and how much money or how many uses came from each shopping card and privilege card item.
 * Amounts are built up by the add methods or by merging another selection, always adding per key.
 * Money getters price the used quantity from the basket item, taking its own totals when the whole
 * line is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using cn.dalrerio.peltalin.checkout.util;

namespace cn.dalrerio.peltalin.checkout.vo
{
    public class SelectBasketItem
    {
        public BasketItem BasketItem { get; set; }

        public Dictionary<ShoppingCard, decimal> SelectShoppingCards { get; set; } = new Dictionary<ShoppingCard, decimal>();

        public Dictionary<CustomerPrivilegeCardItem, int> SelectPrivilegeCards { get; set; } = new Dictionary<CustomerPrivilegeCardItem, int>();

        /// <summary>
        /// Takes the id of the first privilege card key in the dictionary's enumeration order, or 0
        /// when none is selected; with several cards only one id is reported.
        /// </summary>
        public long CustomerPrivilegeCardItemId { get { return SelectPrivilegeCards.Count > 0 ? SelectPrivilegeCards.Keys.First().id : 0; } }

        public decimal UseQuantity { get; set; } = 0;

        public decimal DiscountMoney { get; set; } = 0;

        public decimal CredentialMoney { get; set; } = 0;

        public SelectBasketItem(BasketItem basketItem, decimal useQuantity)
        {
            this.BasketItem = basketItem;
            this.UseQuantity = useQuantity;
        }

        /// <summary>
        /// Adds the other selection into this one: quantity and both moneys are summed, and card
        /// amounts are summed per card key, with new keys added. Example: card X at 5 here and X 3,
        /// Y 2 in the other give X 8, Y 2. The other selection is left unchanged.
        /// </summary>
        public virtual void merge(SelectBasketItem tgbi)
        {
            this.UseQuantity += tgbi.UseQuantity;
            this.DiscountMoney += tgbi.DiscountMoney;
            this.CredentialMoney += tgbi.CredentialMoney;
            using (Dictionary<ShoppingCard, decimal>.Enumerator enumerator = tgbi.SelectShoppingCards.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    KeyValuePair<ShoppingCard, decimal> entry = enumerator.Current;
                    decimal useMoney;
                    if (!this.SelectShoppingCards.TryGetValue(entry.Key, out useMoney))
                    {
                        useMoney = 0;
                    }
                    this.SelectShoppingCards[entry.Key] = entry.Value + useMoney;
                }
            }
            using (Dictionary<CustomerPrivilegeCardItem, int>.Enumerator enumerator2 = tgbi.SelectPrivilegeCards.GetEnumerator())
            {
                while (enumerator2.MoveNext())
                {
                    KeyValuePair<CustomerPrivilegeCardItem, int> entry2 = enumerator2.Current;
                    int useTimes;
                    if (!this.SelectPrivilegeCards.TryGetValue(entry2.Key, out useTimes))
                    {
                        useTimes = 0;
                    }
                    this.SelectPrivilegeCards[entry2.Key] = entry2.Value + useTimes;
                }
            }
        }

        /// <summary>
        /// Adds to the running count for that card, starting from 0 for a new card.
        /// </summary>
        public virtual void addUsePrivilegeCard(CustomerPrivilegeCardItem card, int useTimes)
        {
            int totalUseTimes;
            if (!this.SelectPrivilegeCards.TryGetValue(card, out totalUseTimes))
            {
                totalUseTimes = 0;
            }
            this.SelectPrivilegeCards[card] = totalUseTimes + useTimes;
        }

        /// <summary>
        /// Same accumulation for money taken from a shopping card.
        /// </summary>
        public virtual void addUseShoppingCard(ShoppingCard card, decimal useMoney)
        {
            decimal totalUseMoney;
            if (!this.SelectShoppingCards.TryGetValue(card, out totalUseMoney))
            {
                totalUseMoney = 0;
            }
            this.SelectShoppingCards[card] = totalUseMoney + useMoney;
        }

        public virtual void addUseQuantity(decimal quantity)
        {
            this.UseQuantity += quantity;
        }

        /// <summary>
        /// 0 when the card was not used.
        /// </summary>
        public virtual decimal getUseMoneyInShoppingCard(ShoppingCard shoppingCard)
        {
            decimal useMoney;
            if (!this.SelectShoppingCards.TryGetValue(shoppingCard, out useMoney))
            {
                useMoney = 0;
            }
            return useMoney;
        }

        public virtual int getUseTimesInPrivilegeCard(CustomerPrivilegeCardItem privilegeCard)
        {
            int useTimes;
            if (!this.SelectPrivilegeCards.TryGetValue(privilegeCard, out useTimes))
            {
                useTimes = 0;
            }
            return useTimes;
        }

        /// <summary>
        /// Total across all shopping cards; 0 when none were used.
        /// </summary>
        public virtual decimal getTotalUseMoneyInShoppingCard()
        {
            decimal money = 0;
            using (Dictionary<ShoppingCard, decimal>.Enumerator enumerator = this.SelectShoppingCards.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    KeyValuePair<ShoppingCard, decimal> entry = enumerator.Current;
                    money += entry.Value;
                }
            }
            return money;
        }

        public virtual int getTotalUseTimesInPrivilegeCard()
        {
            int totalUseTimes = 0;
            using (Dictionary<CustomerPrivilegeCardItem, int>.Enumerator enumerator = this.SelectPrivilegeCards.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    KeyValuePair<CustomerPrivilegeCardItem, int> entry = enumerator.Current;
                    totalUseTimes += entry.Value;
                }
            }
            return totalUseTimes;
        }

        /// <summary>
        /// decimal CompareTo ignores trailing zeros, so 2 and 2.0 count as equal; any other
        /// difference, including more than the basket quantity, gives false.
        /// </summary>
        public bool isUseAll()
        {
            return this.UseQuantity.CompareTo(this.BasketItem.Quantity) == 0;
        }

        /// <summary>
        /// For the whole line returns the item's own total; otherwise multiplies the item's unit
        /// price by UseQuantity and rounds with getMoneyAfterRound. Example: 2 of 3 used at 3.335
        /// gives 6.670 before rounding.
        /// </summary>
        public decimal getTotalOriginalMoney(DiscountModel discountModel, DiscountMode? discountMode, SubjectType? subjectType)
        {
            if (this.isUseAll())
            {
                return this.BasketItem.getTotalOriginalMoney(discountModel, discountMode, subjectType);
            }
            return NumberUtil.getMoneyAfterRound(this.BasketItem.getTotalOriginalPrice(discountModel, discountMode, subjectType) * this.UseQuantity);
        }

        /// <summary>
        /// Same rule as getTotalOriginalMoney, using the current price in place of the original
        /// one.
        /// </summary>
        public decimal getTotalMoney(DiscountModel discountModel, DiscountMode? discountMode, SubjectType? subjectType)
        {
            if (this.isUseAll())
            {
                return this.BasketItem.getTotalMoney(discountModel, discountMode, subjectType);
            }
            return NumberUtil.getMoneyAfterRound(this.BasketItem.getTotalPrice(discountModel, discountMode, subjectType) * this.UseQuantity);
        }
    }
}
