/*
 * Carries the inputs of one basket filtering pass: context, result, candidate items, discount
 * rule, promotion and expected matching item. It also holds settable progress state: a position,
 * per-item quantities to match, and whether to filter first.
 */
using cn.dalrerio.peltalin.checkout.discount;
using cn.dalrerio.peltalin.checkout.discount.rule;
using cn.dalrerio.peltalin.checkout.domain;
using System.Collections.Generic;

namespace cn.dalrerio.peltalin.checkout.vo
{
    public class BasketFilterContext
    {
        /// <summary>
        /// Sets only the six references passed in; none is checked for null. CurPosition starts at
        /// 0, CurQtyDict at null and FilterBefore at false.
        /// </summary>
        public BasketFilterContext(DiscountContext context, DiscountResult result, List<BasketItem> basketItems, DiscountRule discountRule, PromotionRuleConfiguration promotion, ExpectedMatchingRuleItem expectedRuleItem)
        {
            Context = context;
            Result = result;
            BasketItems = basketItems;
            DiscountRule = discountRule;
            Promotion = promotion;
            ExpectedRuleItem = expectedRuleItem;
        }


        /// <summary>
        /// 当前的位置
        /// </summary>
        public int CurPosition { get; set; } = 0;

        /// <summary>
        /// 当前需匹配的数量
        /// </summary>
        /// @since 1.35.6
        public Dictionary<BasketItem, decimal> CurQtyDict { get; set; } = null;


        /// <summary>
        /// 折扣上下文
        /// </summary>
        public DiscountContext Context { get; set; }

        /// <summary>
        /// 折扣结果
        /// </summary>
        public DiscountResult Result { get; set; }

        /// <summary>
        /// 筛选的篮子商品
        /// </summary>
        public List<BasketItem> BasketItems { get; set; } = null;

        /// <summary>
        /// 折扣规则
        /// </summary>
        public DiscountRule DiscountRule { get; set; } = null;

        /// <summary>
        /// 营销规则
        /// </summary>
        public PromotionRuleConfiguration Promotion { get; set; } = null;

        /// <summary>
        /// 营销期望匹配的商品
        /// </summary>
        public ExpectedMatchingRuleItem ExpectedRuleItem { get; set; } = null;

        /// <summary>
        /// 商品是否先筛选,停止筛选后,将可优惠的商品，先过滤加入到组中
        /// </summary>
        public bool FilterBefore { get; set; } = false;
    }
}
