using System.Collections.Generic;
using System.Linq;
using cn.dalrerio.peltalin.checkout.domain;
using cn.dalrerio.peltalin.checkout.vo;

namespace cn.dalrerio.peltalin.checkout.discount.rule.promotion
{
    /// <summary>
    /// Selects the basket items of a promotion's product selection rule by product, category,
    /// tag and brand; exclusions win over inclusions. Tags given in groups must be met in every
    /// group. A rule given by no uid (history) takes every item.
    /// </summary>
    public class PromotionProductSelectionFilter
    {
        public static List<BasketItem> filter(List<BasketItem> basketItems, PromotionProductSelectionRule rule, PromotionRuleConfiguration promotion)
        {
            if (rule == null || rule.IsHistory)
            {
                return new List<BasketItem>(basketItems);
            }
            return basketItems.Where(i => isSelected(i, rule)).ToList();
        }

        public static bool isSelected(BasketItem basketItem, PromotionProductSelectionRule rule)
        {
            if (isExcepted(basketItem, rule))
            {
                return false;
            }
            if (rule.IncludeAll)
            {
                return true;
            }
            if (rule.IncludeProductUids.Contains(basketItem.ProductUid)
                || rule.IncludeCategoryUids.Contains(basketItem.CategoryUid)
                || rule.IncludeBrandUids.Contains(basketItem.ProductBrandUid))
            {
                return true;
            }
            if (rule.IncludeTagGroup.Count > 1)
            {
                return rule.IncludeTagGroup.Values.All(tags => basketItem.ProductTagUids.Any(tags.Contains));
            }
            return basketItem.ProductTagUids.Any(rule.IncludeTagUids.Contains);
        }

        private static bool isExcepted(BasketItem basketItem, PromotionProductSelectionRule rule)
        {
            if (rule.ExceptProductUids.Contains(basketItem.ProductUid)
                || rule.ExceptCategoryUids.Contains(basketItem.CategoryUid)
                || rule.ExceptBrandUids.Contains(basketItem.ProductBrandUid))
            {
                return true;
            }
            if (rule.ExceptTagGroup.Count > 1)
            {
                return rule.ExceptTagGroup.Values.All(tags => basketItem.ProductTagUids.Any(tags.Contains));
            }
            return basketItem.ProductTagUids.Any(rule.ExceptTagUids.Contains);
        }

        /// <summary>
        /// Adds what the rule selects to the promotion's product scope.
        /// </summary>
        public static void buildProductScope(PromotionProductScope scope, PromotionProductSelectionRule rule)
        {
            if (rule == null || rule.IsHistory || rule.IncludeAll)
            {
                scope.IncludeAll = true;
            }
            if (rule == null)
            {
                return;
            }
            scope.IncludeProductUids.AddRange(rule.IncludeProductUids);
            scope.IncludeCategoryUids.AddRange(rule.IncludeCategoryUids);
            scope.IncludeTagUids.AddRange(rule.IncludeTagUids);
            scope.IncludeBrandUids.AddRange(rule.IncludeBrandUids);
            scope.ExceptProductUids.AddRange(rule.ExceptProductUids);
            scope.ExceptCategoryUids.AddRange(rule.ExceptCategoryUids);
            scope.ExceptTagUids.AddRange(rule.ExceptTagUids);
            scope.ExceptBrandUids.AddRange(rule.ExceptBrandUids);
        }
    }
}
