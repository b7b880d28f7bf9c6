using System.Collections.Generic;
using cn.dalrerio.peltalin.checkout.discount.rule.promotion;
using cn.dalrerio.peltalin.checkout.vo;

namespace cn.dalrerio.peltalin.checkout.discount.rule
{
    /// <summary>
    /// 会员优惠预处理: gives the member discount to the items a promotion may use before the
    /// promotion is applied, so that the promotion works on the member's prices.
    /// </summary>
    public class CustomerPromotionPretreator : DiscountPretreator
    {
        public bool invoke(DiscountPretreatorContext context, PromotionDSLRule promotionCalculator)
        {
            DiscountContext discountContext = context.DiscountContext;
            DiscountResult result = context.DiscountResult;
            CustomerDiscountRule customerRule = new CustomerDiscountRule();
            if (!context.DoPromotion || !customerRule.isOpenCustomerDiscount(discountContext, result))
            {
                return true;
            }
            DiscountCompositeGroup group = customerRule.initDiscountCompositeGroup(discountContext);
            foreach (BasketItem basketItem in context.BasketItems)
            {
                if (basketItem.hasDiscountType(DiscountType.CUSTOMER_DISCOUNT))
                {
                    continue;
                }
                if (!customerRule.enableCustomerDiscount(discountContext, result.HandlerContext, basketItem))
                {
                    continue;
                }
                customerRule.doDiscount(result, basketItem, group);
            }
            if (group.DiscountComposites.Count > 0)
            {
                group.addUseCount(1);
                result.addDiscountCompositeGroup(group);
            }
            return true;
        }
    }
}
