using System.Collections.Generic;
using System.Linq;
using cn.dalrerio.peltalin.checkout.vo;

namespace cn.dalrerio.peltalin.checkout.discount.rule.promotion.galtebex
{
    /// <summary>
    /// 满件换购(套餐): the redemption groups required by quantity (RequireType 2): the selected
    /// products must reach RequireTotalAmount units; the redemption itself works as in
    /// promotion.impl.
    /// </summary>
    public class PromotionProductRedemptionWithOptionPackageRule : impl.PromotionProductRedemptionWithOptionPackageRule
    {
        protected override bool isOwnRequireType(int? requireType)
        {
            return requireType.GetValueOrDefault() == REQUIRE_TYPE_QUANTITY;
        }

        protected override decimal getRequireValue(DiscountModel discountModel, List<BasketItem> basketItems)
        {
            return basketItems.Sum(i => i.UsableQuantity);
        }
    }
}
