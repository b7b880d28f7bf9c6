/*
 * Records how one promotion is applied at checkout: which basket items, shopping cards and pass
 * products it draws on, and how much of each. The add methods merge repeated entries for the same
 * key, so each basket item, card or pass product appears at most once per level. Nested
 * SelectPromotion objects in SubItems hold further promotions stacked on this one. Every query
 * method adds this object's own entries to those of its direct sub-items. It reads no deeper than
 * one level, because it uses each sub-item's collections directly instead of calling the
 * sub-item's own query methods.
 */
using System.Collections.Generic;

namespace cn.dalrerio.peltalin.checkout.vo
{
    public class SelectPromotion
    {
        /// <summary>
        /// Held as a plain object and never read by any method here, so any promotion type can be
        /// attached.
        /// </summary>
        private object promotion;
        /// <summary>
        /// 使用次数（总的）
        /// </summary>
        private int useCount = 0;

        /// <summary>
        /// These three collections are looked up by the domain object, either a basket item, a
        /// shopping card or a pass product. The add methods rely on getData returning null for a
        /// key that has not been stored yet.
        /// </summary>
        private SortData<BasketItem, SelectBasketItem> selectBasketItems = new SortData<BasketItem, SelectBasketItem>();
        private SortData<ShoppingCard, SelectShoppingCard> selectShoppingCards = new SortData<ShoppingCard, SelectShoppingCard>();
        private SortData<cn.dalrerio.peltalin.checkout.domain.PassProduct, SelectPassProduct> selectPassProducts = new SortData<cn.dalrerio.peltalin.checkout.domain.PassProduct, SelectPassProduct>();
        /// <summary>
        /// 层叠的多种优惠活动
        /// </summary>
        private IList<SelectPromotion> subItems = new List<SelectPromotion>();

        /// <summary>
        /// The total use count starts at 0 until addUseCount or the UseCount setter changes it.
        /// </summary>
        public SelectPromotion(object promotion)
        {
            this.promotion = promotion;
        }

        public SelectPromotion(object promotion, int useCount)
        {
            this.promotion = promotion;
            this.useCount = useCount;
        }

        /// <summary>
        /// Lists only this object's own entries; sub-item entries are reached only through the
        /// aggregate query methods below.
        /// </summary>
        public virtual IList<SelectBasketItem> SelectBasketItems
        {
            get
            {
                return selectBasketItems.getDatas();
            }
        }

        public virtual IList<SelectShoppingCard> SelectShoppingCards
        {
            get
            {
                return selectShoppingCards.getDatas();
            }
        }

        public virtual IList<SelectPassProduct> SelectPassProducts
        {
            get
            {
                return selectPassProducts.getDatas();
            }
        }

        /// <summary>
        /// 使用次数（总的）
        /// @return
        /// </summary>
        public virtual int UseCount
        {
            get
            {
                return useCount;
            }
            // Overwrites the total outright, whereas addUseCount adds to it.
            set
            {
                useCount = value;
            }
        }

        public virtual object Promotion
        {
            get
            {
                return promotion;
            }
            set
            {
                promotion = value;
            }
        }

        /// <summary>
        /// 层叠的多种优惠活动
        /// </summary>
        public virtual IList<SelectPromotion> SubItems
        {
            get
            {
                return subItems;
            }
            // Replaces the whole sub-item list; every aggregate query iterates it, so it needs to
            // hold a list rather than null.
            set
            {
                subItems = value;
            }
        }



        /// <summary>
        /// Adds to the running total without any range check, so a negative argument lowers it.
        /// </summary>
        public virtual void addUseCount(int useCount)
        {
            this.useCount += useCount;
        }

        /// <summary>
        /// Merges usage per basket item. For example, adding item A with quantity 2 and then item A
        /// again with quantity 3 leaves one entry for A with quantity 5.
        /// </summary>
        public virtual void addSelectBasketItem(SelectBasketItem tgSelectBasketItem)
        {
            SelectBasketItem selectBasketItem = selectBasketItems.getData(tgSelectBasketItem.BasketItem);
            if (selectBasketItem == null)
            {
                // The argument object itself is stored, so later merges for the same basket item
                // change this instance's UseQuantity.
                selectBasketItems.addData(tgSelectBasketItem.BasketItem, tgSelectBasketItem);
            }
            else
            {
                // For a repeat item, only the quantity is carried over; any other values on the
                // incoming object are dropped.
                selectBasketItem.addUseQuantity(tgSelectBasketItem.UseQuantity);
            }
        }

        /// <summary>
        /// Uses the same merge rule as basket items, keyed by card; repeat cards add their UseMoney
        /// to the stored entry.
        /// </summary>
        public virtual void addSelectShoppingCard(SelectShoppingCard tgSelectShoppingCard)
        {
            SelectShoppingCard selectShoppingCard = selectShoppingCards.getData(tgSelectShoppingCard.ShoppingCard);
            if (selectShoppingCard == null)
            {
                selectShoppingCards.addData(tgSelectShoppingCard.ShoppingCard, tgSelectShoppingCard);
            }
            else
            {
                selectShoppingCard.addUseMoney(tgSelectShoppingCard.UseMoney);
            }
        }

        /// <summary>
        /// Uses the same merge rule, keyed by pass product; repeat pass products add their UseTimes
        /// to the stored entry.
        /// </summary>
        public virtual void addSelectPassProduct(SelectPassProduct tgSelectPassProduct)
        {
            SelectPassProduct selectPassProduct = selectPassProducts.getData(tgSelectPassProduct.PassProduct);
            if (selectPassProduct == null)
            {
                selectPassProducts.addData(tgSelectPassProduct.PassProduct, tgSelectPassProduct);
            }
            else
            {
                selectPassProduct.addUseTimes(tgSelectPassProduct.UseTimes);
            }
        }

        /*
        * 某一个商品使用的数量
        * @param basketItem
        * @return
        */
        public virtual decimal getUseQuantity(BasketItem basketItem)
        {
            // Starts at 0, so an item that appears nowhere gives 0. Example: own quantity 2 plus
            // sub-items holding 1 and 3 for the same item gives 6.
            decimal ret = 0;
            SelectBasketItem selectBasketItem = selectBasketItems.getData(basketItem);
            if (selectBasketItem != null)
            {
                ret += selectBasketItem.UseQuantity;
            }

            // Only direct sub-items are read; entries inside a sub-item's own SubItems are not
            // counted.
            foreach (SelectPromotion subItem in subItems)
            {
                selectBasketItem = subItem.selectBasketItems.getData(basketItem);
                if (selectBasketItem != null)
                {
                    ret += selectBasketItem.UseQuantity;
                }
            }
            return ret;
        }

        /*
        * 某一张购物卡使用的金额
        * @param shoppingCard
        * @return
        */
        public virtual decimal getUseMoneyInShoppingCard(ShoppingCard shoppingCard)
        {
            // Sums the money taken from one card across this object and its direct sub-items; 0 if
            // the card is not used.
            decimal ret = 0;
            SelectShoppingCard selectShoppingCard = selectShoppingCards.getData(shoppingCard);
            if (selectShoppingCard != null)
            {
                ret += selectShoppingCard.UseMoney;
            }
            foreach (SelectPromotion subItem in subItems)
            {
                selectShoppingCard = subItem.selectShoppingCards.getData(shoppingCard);
                if (selectShoppingCard != null)
                {
                    ret += selectShoppingCard.UseMoney;
                }
            }
            return ret;
        }

        /*
        * 某一个体验卡使用的次数
        * @param passProduct
        * @return
        */
        public virtual int getUseTimesInPassProduct(cn.dalrerio.peltalin.checkout.domain.PassProduct passProduct)
        {
            // Adds up the times one pass product is used across this object and its direct
            // sub-items; 0 if it is not used.
            int ret = 0;
            SelectPassProduct selectPassProduct = selectPassProducts.getData(passProduct);
            if (selectPassProduct != null)
            {
                ret += selectPassProduct.UseTimes;
            }
            foreach (SelectPromotion subItem in subItems)
            {
                selectPassProduct = subItem.selectPassProducts.getData(passProduct);
                if (selectPassProduct != null)
                {
                    ret += selectPassProduct.UseTimes;
                }
            }
            return ret;
        }
        /*
        * 参与会员卡权益卡券使用规则的数量
        * @param customerPrivilegeCardItemId
        * @return
        */
        public virtual decimal getUseTimesInPrivilegeCardItem(long customerPrivilegeCardItemId)
        {
            // Matches on the privilege card item id stored on each basket entry, not on the basket
            // item key, so several different items sharing one id all count toward the total.
            decimal ret = 0;
            foreach (SelectBasketItem selectBasketItem in SelectBasketItems)
            {
                // The comparison is exact, so entries whose id differs are skipped.
                if (selectBasketItem.CustomerPrivilegeCardItemId == customerPrivilegeCardItemId)
                {
                    ret += selectBasketItem.UseQuantity;
                }
            }
            foreach (SelectPromotion subItem in subItems)
            {
                foreach (SelectBasketItem selectBasketItem in subItem.SelectBasketItems)
                {
                    if (selectBasketItem.CustomerPrivilegeCardItemId == customerPrivilegeCardItemId)
                    {
                        ret += selectBasketItem.UseQuantity;
                    }
                }
            }
            return ret;
        }

        /*
        * 总共使用了多少商品数量
        * @return
        */
        public virtual decimal getTotalUseQuantity()
        {
            // Sums quantities over every basket entry here and in direct sub-items; 0 when nothing
            // has been added.
            decimal ret = 0;
            foreach (SelectBasketItem selectBasketItem in selectBasketItems.getDatas())
            {
                ret += selectBasketItem.UseQuantity;
            }
            foreach (SelectPromotion subItem in subItems)
            {
                foreach (SelectBasketItem selectBasketItem in subItem.selectBasketItems.getDatas())
                {
                    ret += selectBasketItem.UseQuantity;
                }
            }
            return ret;
        }

        /*
        * 总共在购物卡中使用了多少金额
        * @return
        */
        public virtual decimal getTotalUseMoneyInShoppingCard()
        {
            // Adds up UseMoney over all card entries here and in direct sub-items.
            decimal ret = 0;
            foreach (SelectShoppingCard selectShoppingCard in selectShoppingCards.getDatas())
            {
                ret += selectShoppingCard.UseMoney;
            }
            foreach (SelectPromotion subItem in subItems)
            {
                foreach (SelectShoppingCard selectShoppingCard in subItem.selectShoppingCards.getDatas())
                {
                    ret += selectShoppingCard.UseMoney;
                }
            }
            return ret;
        }

        /*
        * 总共在体验卡中使用了多少次
        * @return
        */
        public virtual int getTotalUseTimesInPassProduct()
        {
            // Adds up UseTimes over all pass product entries here and in direct sub-items.
            int ret = 0;
            foreach (SelectPassProduct selectPassProduct in selectPassProducts.getDatas())
            {
                ret += selectPassProduct.UseTimes;
            }
            foreach (SelectPromotion subItem in subItems)
            {
                foreach (SelectPassProduct selectPassProduct in subItem.selectPassProducts.getDatas())
                {
                    ret += selectPassProduct.UseTimes;
                }
            }
            return ret;
        }

        /*
        * 获取所有商品优惠前原价的总和
        * @return
        */
        public virtual decimal getTotalOriginalMoney(DiscountModel discountModel, DiscountMode? discountMode, SubjectType? subjectType)
        {
            // The discount model, mode and subject type are passed unchanged to each basket entry,
            // which works out its own original price; this method only sums the results.
            decimal ret = 0;
            foreach (SelectBasketItem selectBasketItem in selectBasketItems.getDatas())
            {
                ret += selectBasketItem.getTotalOriginalMoney(discountModel, discountMode, subjectType);
            }
            foreach (SelectPromotion subItem in subItems)
            {
                foreach (SelectBasketItem selectBasketItem in subItem.selectBasketItems.getDatas())
                {
                    ret += selectBasketItem.getTotalOriginalMoney(discountModel, discountMode, subjectType); ;
                }
            }
            return ret;
        }
        /*
        * 获取所有商品折后金额的总和
        * @return
        */
        public virtual decimal getTotalMoney(DiscountModel discountModel, DiscountMode? discountMode, SubjectType? subjectType)
        {
            // Passes the same three arguments to each entry's getTotalMoney and sums the results,
            // following the same one-level traversal as the other totals.
            decimal ret = 0;
            foreach (SelectBasketItem selectBasketItem in selectBasketItems.getDatas())
            {
                ret += selectBasketItem.getTotalMoney(discountModel, discountMode, subjectType);
            }
            foreach (SelectPromotion subItem in subItems)
            {
                foreach (SelectBasketItem selectBasketItem in subItem.selectBasketItems.getDatas())
                {
                    ret += selectBasketItem.getTotalMoney(discountModel, discountMode, subjectType);
                }
            }
            return ret;
        }
        /*
        * 获取所有商品优惠的总和
        * @return
        */
        public virtual decimal getTotalDiscountMoney()
        {
            // Reads each entry's stored DiscountMoney directly and takes no discount parameters,
            // unlike the two totals above.
            decimal ret = 0;
            foreach (SelectBasketItem selectBasketItem in selectBasketItems.getDatas())
            {
                ret += selectBasketItem.DiscountMoney;
            }
            foreach (SelectPromotion subItem in subItems)
            {
                foreach (SelectBasketItem selectBasketItem in subItem.selectBasketItems.getDatas())
                {
                    ret += selectBasketItem.DiscountMoney;
                }
            }
            return ret;
        }
        /*
        * 获取所有商品代金券金额的总和
        * @return
        */
        public virtual decimal getTotalCredentialMoney()
        {
            // Sums each entry's stored CredentialMoney over this object and its direct sub-items.
            decimal ret = 0;
            foreach (SelectBasketItem selectBasketItem in selectBasketItems.getDatas())
            {
                ret += selectBasketItem.CredentialMoney;
            }
            foreach (SelectPromotion subItem in subItems)
            {
                foreach (SelectBasketItem selectBasketItem in subItem.selectBasketItems.getDatas())
                {
                    ret += selectBasketItem.CredentialMoney;
                }
            }
            return ret;
        }
    }
}
