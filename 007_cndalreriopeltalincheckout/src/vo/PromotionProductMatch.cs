/*
 * Records which basket items, and how much of each, a product discount promotion uses, keeping one
 * SelectBasketItem per basket item in a SortData keyed by that item. addSelectBasketItem folds
 * repeated selections of one item into a single entry, and the getters then sum quantities, card
 * usage and money over the stored entries. Per-entry money is computed by SelectBasketItem, which
 * prices partial quantities itself.
 */
using cn.dalrerio.peltalin.checkout.domain;

namespace cn.dalrerio.peltalin.checkout.vo
{
    public class PromotionProductMatch
    {
        public PromotionProductDiscount Promotion { get; set; }

        public SortData<BasketItem, SelectBasketItem> SelectBasketItems { get; set; } = new SortData<BasketItem, SelectBasketItem>();

        public PromotionProductMatch(PromotionProductDiscount promotion)
        {
            this.Promotion = promotion;
        }

        /// <summary>
        /// When the item has no entry yet (getData gives null) the passed object is stored as is,
        /// so later merges change that same object; otherwise its quantity, money and card usage
        /// are added to the existing entry. Example: selecting 2 of an item and then 1.5 of it
        /// leaves one entry with UseQuantity 3.5.
        /// </summary>
        public virtual void addSelectBasketItem(SelectBasketItem tgSelectBasketItem)
        {
            SelectBasketItem selectBasketItem = this.SelectBasketItems.getData(tgSelectBasketItem.BasketItem);
            if (selectBasketItem == null)
            {
                this.SelectBasketItems.addData(tgSelectBasketItem.BasketItem, tgSelectBasketItem);
            }
            else
            {
                selectBasketItem.merge(tgSelectBasketItem);
            }
        }

        /// <summary>
        /// Returns 0 for an item this promotion does not use.
        /// </summary>
        public virtual decimal getUseQuantity(BasketItem basketItem)
        {
            SelectBasketItem selectBasketItem = this.SelectBasketItems.getData(basketItem);
            if (selectBasketItem != null)
            {
                return selectBasketItem.UseQuantity;
            }
            return 0;
        }

        /// <summary>
        /// Sums what each entry took from the given card; entries that did not use it add 0.
        /// </summary>
        public virtual decimal getUseMoneyInShoppingCard(ShoppingCard shoppingCard)
        {
            decimal money = 0;
            foreach (SelectBasketItem tgSelectBasketItem in this.SelectBasketItems.getDatas())
            {
                money += tgSelectBasketItem.getUseMoneyInShoppingCard(shoppingCard);
            }
            return money;
        }

        /// <summary>
        /// Sums the uses of one privilege card item across entries, 0 for entries that did not use
        /// it.
        /// </summary>
        public virtual int getUseTimesInPrivilegeCardItem(CustomerPrivilegeCardItem privilegeCardItem)
        {
            int useTimes = 0;
            foreach (SelectBasketItem tgSelectBasketItem in this.SelectBasketItems.getDatas())
            {
                useTimes += tgSelectBasketItem.getUseTimesInPrivilegeCard(privilegeCardItem);
            }
            return useTimes;
        }

        /// <summary>
        /// Sum of UseQuantity over all entries; 0 when nothing is selected.
        /// </summary>
        public virtual decimal getTotalUseQuantity()
        {
            decimal quantity = 0;
            foreach (SelectBasketItem tgSelectBasketItem in this.SelectBasketItems.getDatas())
            {
                quantity += tgSelectBasketItem.UseQuantity;
            }
            return quantity;
        }

        /// <summary>
        /// Sums money taken across all cards and all entries.
        /// </summary>
        public virtual decimal getTotalUseMoneyInShoppingCard()
        {
            decimal money = 0;
            foreach (SelectBasketItem tgSelectBasketItem in this.SelectBasketItems.getDatas())
            {
                money += tgSelectBasketItem.getTotalUseMoneyInShoppingCard();
            }
            return money;
        }

        public virtual int getTotalUseTimesInPrivilegeCard()
        {
            int totalUseTimes = 0;
            foreach (SelectBasketItem tgSelectBasketItem in this.SelectBasketItems.getDatas())
            {
                totalUseTimes += tgSelectBasketItem.getTotalUseTimesInPrivilegeCard();
            }
            return totalUseTimes;
        }

        /// <summary>
        /// Passes the three filters to each entry, which uses the item's full total when the whole
        /// line is taken and a rounded unit price times quantity otherwise.
        /// </summary>
        public virtual decimal getTotalOriginalMoney(DiscountModel discountModel, DiscountMode? discountMode, SubjectType? subjectType)
        {
            decimal money = 0;
            foreach (SelectBasketItem tgSelectBasketItem in this.SelectBasketItems.getDatas())
            {
                money += tgSelectBasketItem.getTotalOriginalMoney(discountModel, discountMode, subjectType);
            }
            return money;
        }

        public virtual decimal getTotalMoney(DiscountModel discountModel, DiscountMode? discountMode, SubjectType? subjectType)
        {
            decimal money = 0;
            foreach (SelectBasketItem tgSelectBasketItem in this.SelectBasketItems.getDatas())
            {
                money += tgSelectBasketItem.getTotalMoney(discountModel, discountMode, subjectType);
            }
            return money;
        }

        /// <summary>
        /// Adds the DiscountMoney stored on each entry; this class does not compute it.
        /// </summary>
        public virtual decimal getTotalDiscountMoney()
        {
            decimal money = 0;
            foreach (SelectBasketItem tgSelectBasketItem in this.SelectBasketItems.getDatas())
            {
                money += tgSelectBasketItem.DiscountMoney;
            }
            return money;
        }

        public virtual decimal getTotalCredentialMoney()
        {
            decimal money = 0;
            foreach (SelectBasketItem tgSelectBasketItem in this.SelectBasketItems.getDatas())
            {
                money += tgSelectBasketItem.CredentialMoney;
            }
            return money;
        }
    }
}
