/*
 * Selects the basket items a product-selection rule applies to, keeping their input order. filter
 * walks the list once and asks retainBasketItem about each item. That check runs the exclusion
 * criteria first and the inclusion criteria second, so an exclusion always wins over an inclusion.
 * A rule without a positive Uid lets every item through.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using cn.dalrerio.peltalin.checkout.domain;
using cn.dalrerio.peltalin.checkout.vo;

namespace cn.dalrerio.peltalin.checkout.discount.rule.promotion
{
    public class ProductSelectFilter
    {
        public static List<BasketItem> filter(List<BasketItem> basketItems, ProductSelectRule rule)
        {
            // A Uid of zero or less means no rule is set, so every item passes; a new list is
            // returned so callers can change it without touching the input.
            if (!(rule.Uid > 0))
            {
                return new List<BasketItem>(basketItems);
            }
            List<BasketItem> filteredBasketItems = new List<BasketItem>();
            foreach (BasketItem basketItem in basketItems)
            {
                if (retainBasketItem(basketItem, rule))
                {
                    filteredBasketItems.Add(basketItem);
                }
            }
            return filteredBasketItems;
        }

        /// <summary>
        /// Example: an item whose category is in IncludeCategoryUids but whose brand is in
        /// ExceptBrandUids is dropped, because the exclusion check runs first.
        /// </summary>
        private static bool retainBasketItem(BasketItem basketItem, ProductSelectRule rule)
        {
            // 先判断不参与
            if (exceptBasketItem(basketItem, rule))
            {
                return false;
            }
            if (!includeBasketItem(basketItem, rule))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// One matching criterion is enough. IncludeAll skips the rest, and an item matches on tags
        /// if any one of its tags is listed.
        /// </summary>
        private static bool includeBasketItem(BasketItem basketItem, ProductSelectRule rule)
        {
            if (rule.IncludeAll)
            {
                return true;
            }
            if (rule.IncludeProductUids.Contains(basketItem.ProductUid))
            {
                return true;
            }
            if (rule.IncludeCategoryUids.Contains(basketItem.CategoryUid))
            {
                return true;
            }
            for (int i = basketItem.ProductTagUids.Count - 1; i >= 0; i--)
            {
                if (rule.IncludeTagUids.Contains(basketItem.ProductTagUids[i]))
                {
                    return true;
                }
            }
            if (rule.IncludeBrandUids.Contains(basketItem.ProductBrandUid))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Mirrors includeBasketItem without an "all" flag: a hit on the product, the category, any
        /// one tag or the brand excludes the item.
        /// </summary>
        private static bool exceptBasketItem(BasketItem basketItem, ProductSelectRule rule)
        {
            if (rule.ExceptProductUids.Contains(basketItem.ProductUid))
            {
                return true;
            }
            if (rule.ExceptCategoryUids.Contains(basketItem.CategoryUid))
            {
                return true;
            }
            for (int i = basketItem.ProductTagUids.Count - 1; i >= 0; i--)
            {
                if (rule.ExceptTagUids.Contains(basketItem.ProductTagUids[i]))
                {
                    return true;
                }
            }
            if (rule.ExceptBrandUids.Contains(basketItem.ProductBrandUid))
            {
                return true;
            }
            return false;
        }
    }
}
