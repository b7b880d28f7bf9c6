/*
 * Extends the base rule with three operations on a context: calculating into a supplied
 * DiscountResult with a boolean outcome, filtering a basket-item list against a handler context,
 * and building a DiscountCompositeGroup.
 */
using System.Collections.Generic;
using cn.dalrerio.peltalin.checkout.discount.handler;
using cn.dalrerio.peltalin.checkout.vo;

namespace cn.dalrerio.peltalin.checkout.discount.rule
{
    public interface SingleDiscountRule : DiscountRule
    {
        bool calculate(DiscountContext context, DiscountResult result);

        List<BasketItem> filterBasketItems(DiscountContext context, DiscountHandlerContext handlerContext, List<BasketItem> basketItems);

        DiscountCompositeGroup initDiscountCompositeGroup(DiscountContext context);
    }
}
