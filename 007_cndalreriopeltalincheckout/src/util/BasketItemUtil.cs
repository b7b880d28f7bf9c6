using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using cn.dalrerio.peltalin.checkout.discount;
using cn.dalrerio.peltalin.checkout.discount.rule.promotion;
using cn.dalrerio.peltalin.checkout.vo;

namespace cn.dalrerio.peltalin.checkout.util
{
    /// <summary>
    /// 购物篮商品工具: splitting and copying lines, grouping, totals, tax and the recalculation of
    /// a discount detail from its money, price or rate.
    /// </summary>
    public static class BasketItemUtil
    {
        #region 拆分、复制

        /// <summary>
        /// Splits quantity off the line into a new line placed after it in the result's basket
        /// and returns the new line; the whole line when the quantity covers it.
        /// </summary>
        public static BasketItem splitBasketItem(DiscountResult result, BasketItem basketItem, decimal quantity, bool splitWithHighPrice = false)
        {
            if (quantity >= basketItem.Quantity || quantity <= 0)
            {
                return basketItem;
            }
            BasketItem splitBasketItem = basketItem.splitByQuantity(quantity, splitWithHighPrice);
            List<BasketItem> basketItems = result.DiscountBasketItems;
            int index = basketItems.IndexOf(basketItem);
            if (index < 0)
            {
                basketItems.Add(splitBasketItem);
            }
            else
            {
                basketItems.Insert(index + 1, splitBasketItem);
            }
            return splitBasketItem;
        }

        /// <summary>
        /// Copies the lines with their discount details and the groups those belong to, so that a
        /// trial can change the copies and leave the originals.
        /// </summary>
        public static BasketCompositeGroup deepcopy(List<BasketItem> basketItems)
        {
            Dictionary<DiscountCompositeGroup, DiscountCompositeGroup> groups = new Dictionary<DiscountCompositeGroup, DiscountCompositeGroup>();
            List<DiscountCompositeGroup> groupList = new List<DiscountCompositeGroup>();
            List<BasketItem> items = new List<BasketItem>();
            foreach (BasketItem basketItem in basketItems)
            {
                BasketItem item = basketItem.Clone();
                item.DiscountComposites = new List<DiscountComposite>();
                foreach (DiscountComposite composite in basketItem.DiscountComposites)
                {
                    DiscountCompositeGroup group;
                    if (!groups.TryGetValue(composite.DiscountCompositeGroup, out group))
                    {
                        group = (DiscountCompositeGroup)composite.DiscountCompositeGroup.Clone();
                        group.DiscountComposites = new List<DiscountComposite>();
                        group.ExpectedRuleItems = new List<ExpectedMatchedRuleItem>(group.ExpectedRuleItems);
                        groups[composite.DiscountCompositeGroup] = group;
                        groupList.Add(group);
                    }
                    DiscountComposite copy = (DiscountComposite)composite.Clone();
                    copy.BasketItem = item;
                    copy.DiscountCompositeGroup = group;
                    copy.bind();
                }
                items.Add(item);
            }
            return new BasketCompositeGroup(items, groupList);
        }

        #endregion

        #region 分组、查找

        public static Dictionary<long, List<BasketItem>> groupItemsByProductUid(List<BasketItem> basketItems)
        {
            return groupItemsBy(basketItems, i => i.ProductUid);
        }

        public static Dictionary<long, List<BasketItem>> groupItemsByBatchUid(List<BasketItem> basketItems)
        {
            return groupItemsBy(basketItems, i => i.BatchUid);
        }

        private static Dictionary<long, List<BasketItem>> groupItemsBy(IEnumerable<BasketItem> basketItems, Func<BasketItem, long> key)
        {
            Dictionary<long, List<BasketItem>> dict = new Dictionary<long, List<BasketItem>>();
            foreach (BasketItem basketItem in basketItems)
            {
                List<BasketItem> list;
                if (!dict.TryGetValue(key(basketItem), out list))
                {
                    list = new List<BasketItem>();
                    dict[key(basketItem)] = list;
                }
                list.Add(basketItem);
            }
            return dict;
        }

        public static Dictionary<long, decimal> groupQuantityByProductUid(IEnumerable<BasketItem> basketItems)
        {
            return groupQuantityBy(basketItems, i => i.ProductUid);
        }

        public static Dictionary<long, decimal> groupQuantityByBatchUid(IEnumerable<BasketItem> basketItems)
        {
            return groupQuantityBy(basketItems, i => i.BatchUid);
        }

        private static Dictionary<long, decimal> groupQuantityBy(IEnumerable<BasketItem> basketItems, Func<BasketItem, long> key)
        {
            Dictionary<long, decimal> dict = new Dictionary<long, decimal>();
            foreach (BasketItem basketItem in basketItems)
            {
                decimal quantity;
                dict.TryGetValue(key(basketItem), out quantity);
                dict[key(basketItem)] = quantity + basketItem.Quantity;
            }
            return dict;
        }

        public static List<BasketItem> getItemsByProductUid(List<BasketItem> basketItems, long productUid)
        {
            return basketItems.Where(i => i.ProductUid == productUid).ToList();
        }

        public static List<BasketItem> getItemsByCategoryUid(List<BasketItem> basketItems, long categoryUid)
        {
            return basketItems.Where(i => i.CategoryUid == categoryUid).ToList();
        }

        public static IList<long> getProductUids(IEnumerable<BasketItem> basketItems)
        {
            return basketItems.Select(i => i.ProductUid).Distinct().ToList();
        }

        /// <summary>
        /// The lines the shopping card may pay for, by its product selection rule.
        /// </summary>
        public static List<BasketItem> filterByShoppingCard(List<BasketItem> basketItems, ShoppingCard shoppingCard)
        {
            if (shoppingCard.SelectionRule == null)
            {
                return basketItems;
            }
            return ShoppingCardProductSelectionFilter.filter(basketItems, shoppingCard.SelectionRule);
        }

        public static bool isMatchDiscountModel(IEnumerable<DiscountModel> discountModels, DiscountModel discountModel)
        {
            foreach (DiscountModel model in discountModels)
            {
                if (model.isMatch(discountModel))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region 解析

        /// <summary>
        /// "uid:count,uid:count" into uid → count (counts of one uid are added).
        /// </summary>
        public static IDictionary<long, decimal> parseProductAndCount(string productsAndCount)
        {
            IDictionary<long, decimal> dict = new Dictionary<long, decimal>();
            if (string.IsNullOrWhiteSpace(productsAndCount))
            {
                return dict;
            }
            foreach (string pair in productsAndCount.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = pair.Split(':');
                long uid;
                decimal count;
                if (parts.Length != 2 || !long.TryParse(parts[0].Trim(), out uid)
                    || !decimal.TryParse(parts[1].Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out count))
                {
                    continue;
                }
                decimal existing;
                dict.TryGetValue(uid, out existing);
                dict[uid] = existing + count;
            }
            return dict;
        }

        /// <summary>
        /// "uid:count,uid:count" into lines of those products and quantities.
        /// </summary>
        public static List<BasketItem> parseBasketItems(string productsAndCount)
        {
            List<BasketItem> basketItems = new List<BasketItem>();
            foreach (KeyValuePair<long, decimal> pair in parseProductAndCount(productsAndCount))
            {
                NormalBasketItem basketItem = new NormalBasketItem();
                basketItem.ProductUid = pair.Key;
                basketItem.Quantity = pair.Value;
                basketItem.UsableQuantity = pair.Value;
                basketItems.Add(basketItem);
            }
            return basketItems;
        }

        #endregion

        #region 合计

        public static decimal totalBasketAmount(IEnumerable<BasketItem> basketItems)
        {
            return basketItems.Sum(i => i.TotalBasketAmount);
        }

        public static decimal totalMoney(DiscountModel model, DiscountMode? discountMode, SubjectType? subjectType, IEnumerable<BasketItem> basketItems)
        {
            return basketItems.Sum(i => i.getTotalMoney(model, discountMode, subjectType));
        }

        public static decimal totalOriginalMoney(DiscountModel model, DiscountMode? discountMode, SubjectType? subjectType, IEnumerable<BasketItem> basketItems)
        {
            return basketItems.Sum(i => i.getTotalOriginalMoney(model, discountMode, subjectType));
        }

        public static decimal totalUsableMoney(DiscountModel model, DiscountMode? discountMode, SubjectType? subjectType, IEnumerable<BasketItem> basketItems)
        {
            return basketItems.Sum(i => i.getTotalUsableMoney(model, discountMode, subjectType));
        }

        public static decimal totalOriginalUsableMoney(DiscountModel model, DiscountMode? discountMode, SubjectType? subjectType, IEnumerable<BasketItem> basketItems)
        {
            return basketItems.Sum(i => i.getTotalOriginalUsableMoney(model, discountMode, subjectType));
        }

        /// <summary>
        /// 税额: the tax inside money (price contains tax) or on top of it, at rate percent.
        /// </summary>
        public static decimal getTax(bool containsTaxFee, decimal money, decimal taxRate)
        {
            if (containsTaxFee)
            {
                return NumberUtil.getMoneyAfterRound(money - money / (1 + taxRate / 100));
            }
            return NumberUtil.getMoneyAfterRound(money * taxRate / 100);
        }

        #endregion

        #region 优惠明细重算

        /// <summary>
        /// From the discount money: the unit price taken off and the rate left.
        /// </summary>
        public static void calByMoney(DiscountComposite discountComposite)
        {
            discountComposite.DiscountPrice = discountComposite.Quantity == 0 ? 0 : NumberUtil.getPriceAfterRound(discountComposite.DiscountMoney / discountComposite.Quantity);
            discountComposite.Discount = discountComposite.CredentialMoney == 0 ? 100
                : NumberUtil.getRateAfterRound((discountComposite.CredentialMoney - discountComposite.DiscountMoney) / discountComposite.CredentialMoney * 100);
        }

        /// <summary>
        /// From the unit price taken off: the money taken off and the rate left.
        /// </summary>
        public static void calByPrice(DiscountComposite discountComposite)
        {
            decimal price = discountComposite.CredentialPrice - discountComposite.DiscountPrice;
            discountComposite.DiscountMoney = discountComposite.CredentialMoney - NumberUtil.getMoneyAfterRound(price * discountComposite.Quantity);
            discountComposite.Discount = discountComposite.CredentialPrice == 0 ? 100 : NumberUtil.getRateAfterRound(price / discountComposite.CredentialPrice * 100);
        }

        /// <summary>
        /// From the rate left: the unit price and money taken off.
        /// </summary>
        public static void calByDiscount(DiscountComposite discountComposite)
        {
            decimal price = NumberUtil.getPriceAfterRound(discountComposite.CredentialPrice * discountComposite.Discount / 100);
            discountComposite.DiscountPrice = discountComposite.CredentialPrice - price;
            discountComposite.DiscountMoney = discountComposite.CredentialMoney - NumberUtil.getMoneyAfterRound(price * discountComposite.Quantity);
        }

        #endregion
    }
}
